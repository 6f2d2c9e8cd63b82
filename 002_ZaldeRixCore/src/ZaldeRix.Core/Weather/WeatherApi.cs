using System;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace ZaldeRix.Core.Weather
{
    /// <summary>
    /// Pure WeatherApi.com client: builds the forecast request for tomorrow, sends it, and
    /// deserializes the response — no UI, no secure storage, no culture. The caller supplies the
    /// API key, the query location (city name or lat,lon), and an optional weather-condition
    /// language; it decides what to show the user. Returns null when the key/location is
    /// missing or the request or parsing fails.
    /// The service's base address can be overridden by the ZALDERIX_WEATHER_URL environment
    /// variable (e.g. http://127.0.0.1:8080/v1 for a local stand-in).
    /// </summary>
    public static class WeatherApi
    {
        public static async Task<WeatherApiResponse> GetForecastTomorrowAsync(string apiKey, string location, string languageCode = null)
        {
            // Missing input returns null without a request, the same null as a failure, so callers
            // cannot tell the two apart.
            if (string.IsNullOrWhiteSpace(apiKey) || string.IsNullOrWhiteSpace(location))
                return null;
            try
            {
                // A new client per call, disposed when the call ends.
                using (var httpClient = new HttpClient())
                {
                    string baseUrl = Environment.GetEnvironmentVariable(@"ZALDERIX_WEATHER_URL");
                    // A blank variable falls back to the public service address.
                    if (string.IsNullOrWhiteSpace(baseUrl))
                        baseUrl = "https://api.weatherapi.com/v1";
                    // The trailing '/' is trimmed to avoid a double slash. Each value is escaped
                    // so spaces, or the comma in "lat,lon", survive. days=2 asks for today and
                    // tomorrow, so tomorrow is the second forecastday entry.
                    string url = baseUrl.Trim().TrimEnd('/') + "/forecast.json?key=" + Uri.EscapeDataString(apiKey.Trim()) + "&q=" + Uri.EscapeDataString(location.Trim()) + "&days=2"
                        + (string.IsNullOrWhiteSpace(languageCode) ? string.Empty : "&lang=" + Uri.EscapeDataString(languageCode.Trim()));
                    HttpRequestMessage request = new HttpRequestMessage
                    {
                        Method = HttpMethod.Get,
                        RequestUri = new Uri(url),
                        Headers = { { "x-api-key", "YOUR_WEATHERAPI_KEY" } }
                    };
                    using (HttpResponseMessage httpResponseMessage = await httpClient.SendAsync(request))
                    {
                        // A non-success status throws here and ends in the catch below. An empty
                        // body deserializes to null.
                        return JsonConvert.DeserializeObject<WeatherApiResponse>(await httpResponseMessage.EnsureSuccessStatusCode().Content.ReadAsStringAsync());
                    }
                }
            }
            catch (Exception)
            {
                // Every failure returns null: an invalid base address from the variable, a network
                // error, an error status or malformed JSON.
                return null;
            }
        }
    }
}
