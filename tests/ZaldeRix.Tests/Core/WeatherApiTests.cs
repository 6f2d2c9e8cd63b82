/*
 * Runs WeatherApi against a local stub server process. It checks that the forecast matches the one
 * computed from the trimmed location and today's UTC date, and that an empty or blank key gives
 * null. The server is killed and the address variable cleared in finally, so a failed assertion
 * leaves neither behind.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using Xunit;
using ZaldeRix.Core.Weather;

namespace ZaldeRix.Tests.Core
{
    public class WeatherApiTests
    {
        [Fact]
        public void TheForecastIsTheOneComputedForTheLocationAskedAndAKeyIsNeeded()
        {
            using (Process server = Stubs.StartWeather(out string baseAddress))
            {
                Environment.SetEnvironmentVariable("ZALDERIX_WEATHER_URL", baseAddress);
                try
                {
                    WeatherApiResponse weather = WeatherApi.GetForecastTomorrowAsync("key", " Lisbon ", "pt").Result;

                    Assert.Equal("Lisbon", weather.location.name);
                    Forecastday today = weather.forecast.forecastday[0];
                    // The expected maximum is SHA-256 over the lower-cased trimmed location, "|"
                    // and the date. The first four bytes are read as an unsigned hex number, then
                    // taken mod 36 minus 5, so the value falls between -5 and 30.
                    byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("lisbon|" + today.date));
                    long n = long.Parse(BitConverter.ToString(hash, 0, 4).Replace("-", ""), NumberStyles.HexNumber);
                    Assert.Equal(n % 36 - 5, today.day.maxtemp_c);
                    Assert.Equal(DateTime.UtcNow.Date.ToString("yyyy-MM-dd"), today.date);
                    Assert.Equal(2, weather.forecast.forecastday.Count);

                    Assert.Null(WeatherApi.GetForecastTomorrowAsync("", "Lisbon").Result);
                    Assert.Null(WeatherApi.GetForecastTomorrowAsync(" ", "Lisbon").Result);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("ZALDERIX_WEATHER_URL", null);
                    server.Kill();
                }
            }
        }
    }
}
