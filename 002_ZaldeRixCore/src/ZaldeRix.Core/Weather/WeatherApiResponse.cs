/*
 * Plain data classes shaped like a nested weather response: the root holds location, current
 * conditions and forecast, and Current nests a Condition. Property names keep the lowercase
 * snake_case form of the payload keys, so a name-based deserializer can fill them without mapping
 * attributes; renaming a property would break that match.
 */
using System.Net.Http;

namespace ZaldeRix.Core.Weather
{
    public class WeatherApiResponse
    {
        public Location location { get; set; }
        public Current current { get; set; }
        public Forecast forecast { get; set; }
    }

    public class Location
    {
        public string name { get; set; }
        public string country { get; set; }
        public string tz_id { get; set; }
        public string localtime { get; set; }
    }

    public class Condition
    {
        public string text { get; set; }
        public int code { get; set; }
    }

    public class Current
    {
        public double temp_c { get; set; }
        public double temp_f { get; set; }
        public double feelslike_c { get; set; }
        public double feelslike_f { get; set; }
        public Condition condition { get; set; }
        public int humidity { get; set; }
        public double wind_kph { get; set; }
        public double wind_mph { get; set; }
        public string wind_dir { get; set; }
        public double uv { get; set; }
        /// <summary>
        /// Typed as int, so it binds a numeric value rather than a JSON boolean.
        /// </summary>
        public int is_day { get; set; }
    }

    public class Astro
    {
        /// <summary>
        /// Sun and moon times stay raw strings, not parsed time values.
        /// </summary>
        public string sunrise { get; set; }
        public string sunset { get; set; }
        public string moonrise { get; set; }
        public string moonset { get; set; }
    }
}
