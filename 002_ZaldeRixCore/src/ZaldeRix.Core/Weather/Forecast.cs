/*
 * Nested shapes for a forecast response: Forecast holds a list of Forecastday entries, each
 * pairing a date string with a Day summary and an Astro value.
 */
using System.Collections.Generic;
namespace ZaldeRix.Core.Weather
{
    public class Forecastday
    {
        private string dateText;

        private Day dayData;

        private Astro astroData;

        /// <summary>
        /// The date stays the raw string; nothing here parses it.
        /// </summary>
        public string date
        {
            get { return dateText; }
            set { dateText = value; }
        }

        public Day day
        {
            get { return dayData; }
            set { dayData = value; }
        }

        public Astro astro
        {
            get { return astroData; }
            set { astroData = value; }
        }
    }
    public class Forecast
    {
        private List<Forecastday> days;

        /// <summary>
        /// With no value set the list stays null, not empty.
        /// </summary>
        public List<Forecastday> forecastday
        {
            get { return days; }
            set { days = value; }
        }
    }
}
