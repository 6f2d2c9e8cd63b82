/*
 * Drives the Speed Dial document, the first tab of the main window, through its flow panels of
 * recent projects, favourites and quick tools. Tiles are the child controls of a named
 * FlowLayoutPanel; they are read by their Text, or for tools by the label beneath the button, and
 * clicked with PerformClick followed by a pump. The tests cover opening projects and tools from
 * tiles, the handling of a project whose folder has been deleted, and the weather panel. The
 * weather tests use a local server process whose address reaches the app through
 * ZALDERIX_WEATHER_URL.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.Forms.SpeedDial;
using ZaldeRix.App.Forms.Searcher;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class SpeedDialTests
    {
        /// <summary>
        /// The Speed Dial is taken as the first control on the first tab page, so it has to stay
        /// the first document.
        /// </summary>
        private static SpeedDialDocument SpeedDial(MainWindow window) =>
            (SpeedDialDocument)MainFormTests.Documents(window.Form).TabPages[0].Controls[0];

        private static Control[] Tiles(MainWindow window, string flow) => Ui.Field<FlowLayoutPanel>(SpeedDial(window), flow).Controls.Cast<Control>().ToArray();

        private static string[] Shown(MainWindow window, string flow) => Tiles(window, flow).Select(t => t.Text).ToArray();

        private static void Click(Control tile)
        {
            ((SimpleButton)tile).PerformClick();
            Ui.Pump();
        }

        /// <summary>A quick tool's button, found by the name under it.</summary>
        private static Control Tool(MainWindow window, string name) => Tiles(window, "flowTools")
            .Single(t => t.Controls.OfType<LabelControl>().Single().Text == name).Controls.OfType<SimpleButton>().Single();

        private static string Label(MainWindow window, string name) => Ui.Field<LabelControl>(SpeedDial(window), name).Text;

        [Fact]
        public void ShowsRecentsFavoritesAndQuickToolsThatOpenTheirScreens()
        {
            Project alpha = null, beta = null;
            using (var window = new MainWindow((db, settings) =>
            {
                Group work = Seed.Group(db, "Work");
                alpha = Seed.Project(db, work, "Alpha", favorite: true);
                beta = Seed.Project(db, work, "Beta");
                Seed.Project(db, work, "Gamma");
                settings.RecentProjectIds.AddRange(new[] { beta.Id, alpha.Id });
            }))
            {
                // Recents appear in the stored order, Beta then Alpha, and only the favourite
                // Alpha appears among favourites; Gamma is in neither.
                Assert.Equal(new[] { "Beta", "Alpha" }, Shown(window, "flowRecents"));
                Assert.Equal(new[] { "Alpha" }, Shown(window, "flowFavorites"));
                Assert.Equal(new[] { "Project Manager", "Project Explorer", "Enhanced Terminal", "Project Notes", "Prompts Historic", "Searcher", "Markdown Viewer" },
                    Tiles(window, "flowTools").Select(t => t.Controls.OfType<LabelControl>().Single().Text));

                // Opening Alpha sets the window caption and makes it the project that Project
                // Notes opens for.
                Click(Tiles(window, "flowFavorites")[0]);
                Assert.Equal("ZaldeRix: Alpha", window.Form.Text);
                Click(Tool(window, "Project Notes"));
                Assert.Contains("Project Notes: Alpha", Ui.Field<DockManager>(window.Form, "dockManager1").Panels.Select(p => p.Text));
                Click(Tool(window, "Searcher"));
                Assert.IsType<SearcherDocument>(MainFormTests.Documents(window.Form).SelectedTab.Controls[0]);

                Menus.Click(window.Form, "Speed Dial");
                Assert.Same(SpeedDial(window), MainFormTests.Documents(window.Form).SelectedTab.Controls[0]);
                // After coming back to the Speed Dial, Alpha leads the recents because it was
                // opened last.
                Assert.Equal(new[] { "Alpha", "Beta" }, Shown(window, "flowRecents"));
            }
        }

        [Fact]
        public void AProjectWhoseFolderIsGoneIsMarkedAndRemovedFromRecentsAndFavoritesOnRequest()
        {
            Project lost = null;
            using (var window = new MainWindow((db, settings) =>
            {
                lost = Seed.Project(db, Seed.Group(db, "Work"), "Lost", favorite: true);
                // With its folder deleted, the project's tiles carry the trailing " !!!" marker.
                Directory.Delete(lost.Path);
                settings.RecentProjectIds.Add(lost.Id);
            }))
            {
                Assert.Equal(new[] { "Lost !!!" }, Shown(window, "flowRecents"));

                // The first click is answered No and the project stays listed. The second is
                // answered Yes, which removes it from recents and favourites, clears its favourite
                // flag and leaves no current project.
                using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No), ModalAnswers.Reply(DialogResult.Yes)))
                {
                    Click(Tiles(window, "flowRecents")[0]);
                    Assert.Equal(new[] { "Lost !!!" }, Shown(window, "flowFavorites"));
                    Click(Tiles(window, "flowRecents")[0]);
                    Assert.Equal(new[] { "Project Not Found", "Project Not Found" }, answers.Captions);
                }
                Assert.Empty(Shown(window, "flowRecents"));
                Assert.Empty(Shown(window, "flowFavorites"));
                Assert.Empty(Program.CurrentSettings().RecentProjectIds);
                Assert.False(new ProjectRepository(window.Database.Factory).GetById(lost.Id).IsFavorite);
                Assert.Null(Program.CurrentProject());
            }
        }

        [Fact]
        public void TheWeatherIsTheForecastOfTheLocationSetAndIsHiddenWithoutAKey()
        {
            using (Process server = Stubs.StartWeather(out string baseAddress))
            {
                Environment.SetEnvironmentVariable("ZALDERIX_WEATHER_URL", baseAddress);
                try
                {
                    using (var window = new MainWindow((db, settings) =>
                    {
                        settings.WeatherApiKey = "key";
                        settings.WeatherLocation = "Lisbon";
                    }))
                    {
                        Ui.WaitUntil(() => Label(window, "lblLocation") == "Lisbon, Standin");
                        // The expected forecast is derived from a SHA256 of the lower-cased
                        // location, a bar and the UTC day as yyyy-MM-dd. The first four hash
                        // bytes, read as a hex number, give a non-negative n. The high is n mod 36
                        // minus 5, so between -5 and 30, and the low is the high minus 3 to 10.
                        // For example, n = 100 gives a high of 28 - 5 = 23, and since (100 >> 8) %
                        // 8 is 0, a low of 23 - 3 = 20.
                        byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("lisbon|" + DateTime.UtcNow.ToString("yyyy-MM-dd")));
                        long n = long.Parse(BitConverter.ToString(hash, 0, 4).Replace("-", ""), NumberStyles.HexNumber);
                        long max = n % 36 - 5, min = max - (3 + (n >> 8) % 8);
                        Assert.Equal("High: " + max + "°C  |  Low: " + min + "°C", Label(window, "lblForecastTemp"));
                        // The current temperature is the midpoint rounded by Math.Round, which
                        // rounds halves to even: the example's 21.5 gives 22, while 20.5 would
                        // give 20.
                        Assert.Equal(Math.Round((max + min) / 2.0) + "°C", Label(window, "lblCurrentTemp"));
                        Assert.False(Ui.Field<LabelControl>(SpeedDial(window), "lblWeatherUnavailable").Visible);

                        // The key is cleared in memory only; revisiting the Speed Dial then hides
                        // the location and shows the unavailable label.
                        Program.CurrentSettings().WeatherApiKey = "";
                        Menus.Click(window.Form, "Speed Dial");
                        Ui.WaitUntil(() => Ui.Field<LabelControl>(SpeedDial(window), "lblWeatherUnavailable").Visible);
                        Assert.False(Ui.Field<LabelControl>(SpeedDial(window), "lblLocation").Visible);
                    }
                }
                finally
                {
                    // Runs even when an assert fails, so the variable is cleared and the server
                    // process killed before other tests run.
                    Environment.SetEnvironmentVariable("ZALDERIX_WEATHER_URL", null);
                    server.Kill();
                }
            }
        }
    }
}
