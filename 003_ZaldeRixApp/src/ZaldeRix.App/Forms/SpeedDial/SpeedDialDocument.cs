/*
 * Hosts the speed dial page and keeps its parts current. Project tiles load in the constructor,
 * quick tools and the first weather fetch wait for the Load event, and RefreshAll reloads
 * everything and then starts both timers. Each weather fetch fills the side panel and stores a
 * baseline of the location's local time. The one-minute clock tick advances that baseline by
 * elapsed UTC time instead of showing this machine's local time, and the fifteen-minute weather
 * tick refetches and resets it. Icons are chosen by fixed thresholds on Celsius values and by
 * lists of condition codes.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Media;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaldeRix.Core.Helpers;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Weather;
using ZaldeRix.Core.Models;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.Utils;
using DevExpress.XtraEditors;

using ZaldeRix.App;
using ZaldeRix.App.Windowing;

namespace ZaldeRix.App.Forms.SpeedDial
{
    /// <summary>
    /// The Speed Dial page: welcome banner, recent/favorite project tile lists, a quick module
    /// (tool) launcher, and a live weather/clock panel.
    ///
    /// Project tile clicks make the project the current one (<see cref="Program.SetCurrentProject"/>).
    /// Tool tiles are built from the tools that the hosting <see cref="MainForm"/> provides.
    /// </summary>
    public partial class SpeedDialDocument : UserControl
    {
        /// <summary>
        /// Shared by the tile loaders in the Projects part. It is created once in the constructor
        /// over the default SQLite connection factory.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Edge length in pixels passed to the thumbnail builder for project tile icons.
        /// </summary>
        private const int TileIconSize = 64;

        public SpeedDialDocument()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it needs the designer-created child controls
            // to exist.
            ControlLocalizer.LocalizeControl(this);

            var connectionFactory = SqliteConnectionFactory.CreateDefault();
            _projectRepository = new ProjectRepository(connectionFactory);

            // Project tiles need only the repository and the settings, so they can load here,
            // before the control has a parent form.
            LoadRecentProjects();
            LoadFavoriteProjects();

            // Quick tools wait for Load because LoadQuickTools finds the hosting MainForm through
            // FindForm, which returns null while the control is still unparented.
            Load += SpeedDialDocument_Load;

            SuppressHorizontalScroll(flowRecents);
            SuppressHorizontalScroll(flowFavorites);
            SuppressHorizontalScroll(flowTools);
        }

        /// <summary>
        /// Declared async void because it is an event handler. The weather call is awaited, so the
        /// panel fills without blocking the UI thread. Timers are not started here; StartTimers or
        /// RefreshAll must run before the clock and the periodic weather refresh begin.
        /// </summary>
        private async void SpeedDialDocument_Load(object sender, EventArgs e)
        {
            LoadQuickTools();
            await LoadWeatherAsync();
        }

        /// <summary>
        /// Reloads every section in order and awaits the weather fetch before starting the timers,
        /// so the first clock tick usually finds a fresh baseline. Because it is async void,
        /// callers cannot await it or tell when it has finished.
        /// </summary>
        public async void RefreshAll()
        {
            LoadRecentProjects();
            LoadFavoriteProjects();
            LoadQuickTools();
            await LoadWeatherAsync();
            StartTimers();
            RefreshLayout();
        }

        /// <summary>
        /// Forces a layout pass. Re-loading the tile lists clears + re-adds children, but a
        /// LayoutControl that is already docked/sized doesn't always reflow its inner controls
        /// on its own - manually laying out the host panels makes the tile list show up
        /// immediately on tab switch instead of only after the window is resized.
        /// </summary>
        private void RefreshLayout()
        {
            // BeginInvoke needs a window handle and throws without one, so the layout pass is
            // skipped until the control has been created.
            if (!IsHandleCreated) return;

            // Queued rather than run inline, so it executes after the current message finishes and
            // the reloaded children are in place.
            BeginInvoke(new Action(() =>
            {
                layoutControl.PerformLayout();
                flowRecents.PerformLayout();
                flowFavorites.PerformLayout();
                flowTools.PerformLayout();
            }));
        }

        /// <summary>
        /// The designer sets the clock to 60,000 ms (one minute) and the weather refresh to 900,000
        /// ms (fifteen minutes). Neither runs until this is called.
        /// </summary>
        public void StartTimers()
        {
            clockTimer.Start();
            weatherTimer.Start();
        }

        /// <summary>
        /// Pauses both refresh loops. The stored weather baseline is kept, so the next clock tick
        /// still extrapolates from the last fetch.
        /// </summary>
        public void StopTimers()
        {
            clockTimer.Stop();
            weatherTimer.Stop();
        }

        private void clockTimer_Tick(object sender, EventArgs e)
        {
            // Until a fetch has parsed a location time there is nothing to extrapolate from, so
            // the labels keep whatever they already show.
            if (!_hasWeatherTimeBaseline)
                return;

            // Example: if the location reported 14:05 at fetch time and 20 minutes of UTC time
            // have passed since, the label shows 14:25. Measuring the elapsed time in UTC keeps
            // local clock adjustments on this machine out of the result.
            var elapsed = DateTime.UtcNow - _weatherFetchedAtUtc;
            var adjustedTime = _weatherLocalTimeAtFetch.Add(elapsed);

            // Metric selects a 24-hour clock, otherwise a 12-hour clock with AM/PM. The setting is
            // reread on each tick, so a change shows within a minute.
            var useMetric = Program.CurrentSettings().UseMetricSystem;
            lblDate.Text = adjustedTime.ToString(Localizer2.GetString("SpeedDialDocument.fmt.Date", "dddd, MMMM dd, yyyy"), CultureInfo.CurrentUICulture);
            lblTime.Text = useMetric
                ? adjustedTime.ToString("HH:mm")
                : adjustedTime.ToString("h:mm tt");
        }

        /// <summary>
        /// Refetches every fifteen minutes, which also resets the clock baseline to the location's
        /// fresh local time.
        /// </summary>
        private async void weatherTimer_Tick(object sender, EventArgs e)
        {
            await LoadWeatherAsync();
        }

        /// <summary>
        /// Clears and hides the horizontal bar, then turns AutoScroll back on so the panel can
        /// still scroll when its tiles overflow.
        /// </summary>
        private static void SuppressHorizontalScroll(FlowLayoutPanel panel)
        {
            panel.HorizontalScroll.Maximum = 0;
            panel.HorizontalScroll.Enabled = false;
            panel.HorizontalScroll.Visible = false;
            panel.AutoScroll = true;
        }

        #region Weather

        /// <summary>
        /// Fetches weather for the configured key and location in the current UI language, then
        /// fills the side panel labels. If the response lacks current conditions or has no forecast
        /// days, every panel child is hidden and the unavailable message is shown instead.
        /// </summary>
        private async Task LoadWeatherAsync()
        {
            var settings = Program.CurrentSettings();
            var weather = await WeatherApi.GetForecastTomorrowAsync(settings.WeatherApiKey, settings.WeatherLocation, Localizer2.GetCurrentLanguageCode());

            if (weather?.current == null || weather.forecast?.forecastday == null || weather.forecast.forecastday.Count == 0)
            {
                SetWeatherControlsVisible(false);
                return;
            }

            // Also restores the children that an earlier failed fetch hid.
            SetWeatherControlsVisible(true);

            var useMetric = Program.CurrentSettings().UseMetricSystem;
            // The first forecast day supplies the high/low, precipitation and sunrise/sunset
            // lines.
            var today = weather.forecast.forecastday[0];

            // If the location time does not parse, the date and time labels keep their previous
            // text and any earlier baseline stays in use.
            if (DateTime.TryParse(weather.location?.localtime, out var localTime))
            {
                lblDate.Text = localTime.ToString(Localizer2.GetString("SpeedDialDocument.fmt.Date", "dddd, MMMM dd, yyyy"), CultureInfo.CurrentUICulture);
                lblTime.Text = useMetric
                    ? localTime.ToString("HH:mm")
                    : localTime.ToString("h:mm tt");
                _weatherLocalTimeAtFetch = localTime;
                _weatherFetchedAtUtc = DateTime.UtcNow;
                _hasWeatherTimeBaseline = true;
            }

            var astro = today.astro;
            if (astro != null)
            {
                UpdateTimeOfDayImage(astro);
            }

            // Builds "name, country". With no country it is just the name, and with no location at
            // all it is an empty string.
            var location = weather.location?.name ?? "";
            if (!string.IsNullOrEmpty(weather.location?.country))
                location += ", " + weather.location.country;
            lblLocation.Text = location;
            lblTimeZone.Text = weather.location?.tz_id ?? "";

            var current = weather.current;
            // Math.Round rounds halves to even, so 21.5 shows as 22 and 22.5 also shows as 22.
            var temp = useMetric ? current.temp_c : current.temp_f;
            var unit = useMetric ? "°C" : "°F";
            lblCurrentTemp.Text = $"{Math.Round(temp)}{unit}";
            lblCurrentWeather.Text = current.condition?.text ?? "";
            // Icons always use the Celsius values, so their thresholds do not depend on the unit
            // setting.
            picTemperature.EditValue = ResolveTemperatureImage(current.temp_c);
            // A missing condition maps to code 0, which matches no list and gets the fallback
            // icon.
            picWeatherCondition.EditValue = ResolveConditionImage(current.condition?.code ?? 0);

            var feelsLike = useMetric ? current.feelslike_c : current.feelslike_f;
            lblFeelsLike.Text = Localizer2.GetString("SpeedDialDocument.weather.FeelsLike", "Feels like {0}{1}", Math.Round(feelsLike), unit);
            picFeelsLike.EditValue = ResolveTemperatureImage(current.feelslike_c);
            lblHumidity.Text = Localizer2.GetString("SpeedDialDocument.weather.Humidity", "Humidity: {0}%", current.humidity);
            lblWind.Text = useMetric
                ? Localizer2.GetString("SpeedDialDocument.weather.WindKph", "Wind: {0} km/h {1}", Math.Round(current.wind_kph), current.wind_dir)
                : Localizer2.GetString("SpeedDialDocument.weather.WindMph", "Wind: {0} mph {1}", Math.Round(current.wind_mph), current.wind_dir);
            lblUV.Text = Localizer2.GetString("SpeedDialDocument.weather.UvIndex", "UV Index: {0} ({1})", Math.Round(current.uv), DescribeUv(current.uv));

            var day = today.day;
            // Without a day block the forecast labels keep their text from the previous fetch.
            if (day != null)
            {
                lblForecastTemp.Text = useMetric
                    ? Localizer2.GetString("SpeedDialDocument.weather.HighLowC", "High: {0}°C  |  Low: {1}°C", Math.Round(day.maxtemp_c), Math.Round(day.mintemp_c))
                    : Localizer2.GetString("SpeedDialDocument.weather.HighLowF", "High: {0}°F  |  Low: {1}°F", Math.Round(day.maxtemp_f), Math.Round(day.mintemp_f));
                lblForecastWeather.Text = day.condition?.text ?? "";

                // Snow takes precedence: 20% snow with 60% rain shows only the snow line, and when
                // both are 0 the no-precipitation text is shown.
                if (day.daily_chance_of_snow > 0)
                {
                    lblChanceOfRain.Text = Localizer2.GetString("SpeedDialDocument.weather.ChanceSnow", "Chance of Snow: {0}%", day.daily_chance_of_snow);
                }
                else if (day.daily_chance_of_rain > 0)
                {
                    lblChanceOfRain.Text = Localizer2.GetString("SpeedDialDocument.weather.ChanceRain", "Chance of Rain: {0}%", day.daily_chance_of_rain);
                }
                else
                {
                    lblChanceOfRain.Text = Localizer2.GetString("SpeedDialDocument.weather.NoPrecipitation", "No precipitation expected");
                }
            }

            if (astro != null)
            {
                lblSunriseSunset.Text = Localizer2.GetString("SpeedDialDocument.weather.SunriseSunset", "Sunrise: {0}  |  Sunset: {1}", astro.sunrise, astro.sunset);
            }
        }

        /// <summary>
        /// The unavailable label sits in the same panel and is always set opposite to every other
        /// child, so only one of the two states shows at a time.
        /// </summary>
        private void SetWeatherControlsVisible(bool visible)
        {
            lblWeatherUnavailable.Visible = !visible;

            foreach (Control c in pnlWeatherInfo.Controls)
            {
                if (!ReferenceEquals(c, lblWeatherUnavailable))
                    c.Visible = visible;
            }
        }

        /// <summary>
        /// Picks one of four icons from where the current time falls against sunrise and sunset,
        /// using one-hour windows around each. With sunrise at 06:00 and sunset at 18:00: 05:30 and
        /// 06:40 give ResourceIcon22, 12:00 gives ResourceIcon23, 17:15 and 18:30 give
        /// ResourceIcon25, and 04:00 or 21:00 give ResourceIcon24.
        /// </summary>
        private void UpdateTimeOfDayImage(Astro astro)
        {
            // Unparsable times fall back to 06:00 and 18:00 today. The current time comes from
            // this machine's clock, not from the location baseline.
            var sunrise = ParseTimeOrDefault(astro.sunrise, DateTime.Today.AddHours(6));
            var sunset = ParseTimeOrDefault(astro.sunset, DateTime.Today.AddHours(18));
            var now = DateTime.Now;

            if (now < sunrise)
            {
                picTimeOfDay.EditValue = sunrise.Subtract(now).TotalHours <= 1 ? ImageResources.ResourceIcon22() : ImageResources.ResourceIcon24();
                return;
            }
            if (now >= sunrise && now <= sunset)
            {
                if (now.Subtract(sunrise).TotalHours <= 1)
                {
                    picTimeOfDay.EditValue = ImageResources.ResourceIcon22();
                    return;
                }
                if (sunset.Subtract(now).TotalHours <= 1)
                {
                    picTimeOfDay.EditValue = ImageResources.ResourceIcon25();
                    return;
                }
                picTimeOfDay.EditValue = ImageResources.ResourceIcon23();
                return;
            }
            picTimeOfDay.EditValue = now.Subtract(sunset).TotalHours <= 1 ? ImageResources.ResourceIcon25() : ImageResources.ResourceIcon24();
        }

        private static DateTime ParseTimeOrDefault(string text, DateTime fallback)
        {
            // A time-only string parses to that time on today's date. The invariant culture keeps
            // AM/PM parsing independent of the user's locale.
            if (!DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsed))
                return fallback;
            return parsed;
        }

        /// <summary>
        /// Each band excludes its upper bound: 2.9 is Low, 3 is Moderate, 7.9 is High, 10.9 is Very
        /// High, and 11 or more is Extreme.
        /// </summary>
        private static string DescribeUv(double uvIndex)
        {
            if (uvIndex < 3) return Localizer2.GetString("SpeedDialDocument.uv.Low", "Low");
            if (uvIndex < 6) return Localizer2.GetString("SpeedDialDocument.uv.Moderate", "Moderate");
            if (uvIndex < 8) return Localizer2.GetString("SpeedDialDocument.uv.High", "High");
            if (uvIndex < 11) return Localizer2.GetString("SpeedDialDocument.uv.VeryHigh", "Very High");
            return Localizer2.GetString("SpeedDialDocument.uv.Extreme", "Extreme");
        }

        #region Condition / temperature icon resolution

        /// <summary>
        /// Condition codes grouped per icon. ResolveConditionImage checks these arrays in the order
        /// declared here, and the first match wins.
        /// </summary>
        private static readonly int[] SunnyCodes = { 1000 };
        private static readonly int[] PartlyCloudyCodes = { 1003 };
        private static readonly int[] CloudyCodes = { 1006 };
        private static readonly int[] OvercastCodes = { 1009 };
        private static readonly int[] MistCodes = { 1030, 1135, 1147 };
        private static readonly int[] RainCodes = { 1063, 1072, 1150, 1153, 1168, 1171, 1180, 1183, 1186, 1189, 1198, 1240 };
        private static readonly int[] HeavyRainCodes = { 1192, 1195, 1201, 1243, 1246 };
        private static readonly int[] SnowCodes = { 1066, 1114, 1117, 1210, 1213, 1216, 1219, 1222, 1225, 1255, 1258 };
        private static readonly int[] SleetCodes = { 1069, 1204, 1207, 1237, 1249, 1252, 1261, 1264 };
        private static readonly int[] ThunderCodes = { 1087, 1273, 1276, 1279, 1282 };

        /// <summary>
        /// Upper bounds are exclusive: 4.9 gives ResourceIcon52, 5 gives ResourceIcon53, 20 gives
        /// ResourceIcon54, and 38 or higher gives ResourceIcon59.
        /// </summary>
        private static Image ResolveTemperatureImage(double celsius)
        {
            if (celsius < 5) return ImageResources.ResourceIcon52();
            if (celsius < 17) return ImageResources.ResourceIcon53();
            if (celsius < 21) return ImageResources.ResourceIcon54();
            if (celsius < 24) return ImageResources.ResourceIcon55();
            if (celsius < 28) return ImageResources.ResourceIcon56();
            if (celsius < 32) return ImageResources.ResourceIcon57();
            if (celsius < 38) return ImageResources.ResourceIcon58();
            return ImageResources.ResourceIcon59();
        }

        /// <summary>
        /// Runs a linear Contains over each small array in turn; an unlisted code falls through to
        /// ResourceIcon72.
        /// </summary>
        private static Image ResolveConditionImage(int code)
        {
            if (SunnyCodes.Contains(code)) return ImageResources.ResourceIcon61();
            if (PartlyCloudyCodes.Contains(code)) return ImageResources.ResourceIcon62();
            if (CloudyCodes.Contains(code)) return ImageResources.ResourceIcon63();
            if (OvercastCodes.Contains(code)) return ImageResources.ResourceIcon64();
            if (MistCodes.Contains(code)) return ImageResources.ResourceIcon65();
            if (RainCodes.Contains(code)) return ImageResources.ResourceIcon66();
            if (HeavyRainCodes.Contains(code)) return ImageResources.ResourceIcon67();
            if (SnowCodes.Contains(code)) return ImageResources.ResourceIcon68();
            if (SleetCodes.Contains(code)) return ImageResources.ResourceIcon69();
            if (ThunderCodes.Contains(code)) return ImageResources.ResourceIcon70();
            return ImageResources.ResourceIcon72();
        }

        #endregion

        #endregion

        #region Quick tools

        /// <summary>
        /// Clears first, so repeated calls from Load and RefreshAll do not stack tiles. If the
        /// control is not hosted in a MainForm, the list stays empty.
        /// </summary>
        private void LoadQuickTools()
        {
            flowTools.Controls.Clear();
            var mainForm = FindForm() as MainForm;
            if (mainForm == null)
                return;

            foreach (var tool in mainForm.GetQuickTools())
                flowTools.Controls.Add(CreateToolTile(tool));
        }

        /// <summary>
        /// Each tile is a 110×104 panel: a 56-pixel button centred horizontally (27 + 56 + 27 =
        /// 110) above a wrapping name label 44 pixels high.
        /// </summary>
        private static Control CreateToolTile(QuickToolInfo tool)
        {
            var tile = new Panel { Size = new Size(110, 104), Margin = new Padding(6) };

            var btn = new SimpleButton { Size = new Size(56, 56), Location = new Point(27, 0), ToolTip = tool.Hint };
            // Without an SVG image the button shows no image, but the hint still appears as its
            // tooltip.
            if (tool.SvgImage != null)
            {
                btn.ImageOptions.SvgImage = tool.SvgImage;
                btn.ImageOptions.SvgImageSize = new Size(32, 32);
                btn.ImageOptions.Location = ImageLocation.MiddleLeft;
            }
            // A null ClickAction makes the click do nothing.
            btn.Click += (s, e) => tool.ClickAction?.Invoke();

            var lbl = new LabelControl
            {
                Text = tool.Name,
                Location = new Point(0, 60),
                Size = new Size(110, 44),
                AutoSizeMode = LabelAutoSizeMode.None
            };
            lbl.Appearance.Font = new Font("Segoe UI", 8f);
            lbl.Appearance.Options.UseFont = true;
            lbl.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
            lbl.Appearance.TextOptions.WordWrap = WordWrap.Wrap;
            lbl.Appearance.Options.UseTextOptions = true;

            tile.Controls.Add(btn);
            tile.Controls.Add(lbl);
            return tile;
        }

        #endregion
    }
}
