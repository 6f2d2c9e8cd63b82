/*
 * Keeps the location-time baseline from the last weather fetch, which the clock tick extrapolates
 * from; it is set only when that time parses.
 */
using System;
using System.Windows.Forms;
using ZaldeRix.Core.Helpers;
using ZaldeRix.Core.Weather;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.SpeedDial
{
    public partial class SpeedDialDocument
    {
        private DateTime _weatherLocalTimeAtFetch;
        private DateTime _weatherFetchedAtUtc;
        private bool _hasWeatherTimeBaseline;
    }
}
