/*
 * Holds one forecast day's summary as Newtonsoft.Json fills it: its lower-case, underscored
 * property names are what JSON field names are matched against, and each property only reads or
 * writes a private field.
 */
using System.Net.Http;
using Newtonsoft.Json;
namespace ZaldeRix.Core.Weather
{
    public class Day
    {
        /// <summary>
        /// Celsius and Fahrenheit values are kept as received; neither is computed from the other,
        /// so they can disagree.
        /// </summary>
        private double maxTempC;

        private double maxTempF;

        private double minTempC;

        private double minTempF;

        private Condition dayCondition;

        /// <summary>
        /// Rain and snow chances are stored without any range check or clamping.
        /// </summary>
        private int chanceOfRain;

        private int chanceOfSnow;

        public double maxtemp_c
        {
            get { return maxTempC; }
            set { maxTempC = value; }
        }

        public double maxtemp_f
        {
            get { return maxTempF; }
            set { maxTempF = value; }
        }

        public double mintemp_c
        {
            get { return minTempC; }
            set { minTempC = value; }
        }

        public double mintemp_f
        {
            get { return minTempF; }
            set { minTempF = value; }
        }

        public Condition condition
        {
            get { return dayCondition; }
            set { dayCondition = value; }
        }

        public int daily_chance_of_rain
        {
            get { return chanceOfRain; }
            set { chanceOfRain = value; }
        }

        public int daily_chance_of_snow
        {
            get { return chanceOfSnow; }
            set { chanceOfSnow = value; }
        }
    }
}
