using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Newtonsoft.Json;
using Xunit;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZidUtilities.CommonCode;

namespace ZaldeRix.Tests.App
{
    /// <summary>The pieces Program.Main starts with: the single-instance pipe and the settings file.</summary>
    public class StartPiecesTests
    {
        [Fact]
        public void ASecondInstanceForwardsItsLaunchToThePrimary()
        {
            var primary = new SingleInstanceCoordinator();
            Assert.True(primary.TryBecomePrimary());
            var received = new List<string>();
            var arrived = new ManualResetEventSlim();
            primary.StartPipeServer(message =>
            {
                lock (received)
                    received.Add(message + "@" + Thread.CurrentThread.ManagedThreadId);
                arrived.Set();
            });

            var second = new SingleInstanceCoordinator();
            Assert.False(second.TryBecomePrimary());
            second.ForwardToPrimaryAndExit("--run-scheduled 42");

            Assert.True(arrived.Wait(10000));
            string[] parts = received[0].Split('@');
            Assert.Equal("--run-scheduled 42", parts[0]);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId.ToString(), parts[1]);
        }

        [Fact]
        public void EverySettingSurvivesTheSettingsFile()
        {
            var settings = new AppSettings
            {
                Style = "Office 2019 Black", Palette = "Dark", Language = "it", WatchFolderPath = "/tmp/watch",
                PromptHistoryFileCopyMode = (PromptHistoryFileCopyMode)1, DefaultSkipPermissions = true, EnableTerminalContextMenu = true,
                CustomCommandsDirectoryPath = null, AlertOnTaskCompletion = true, AlertOnError = true, AlertOnWaitingForUser = true,
                RecentProjectIds = new List<Guid> { Guid.NewGuid(), Guid.NewGuid() }, SingleInstanceEnabled = false,
                AgentModels = new List<AgentModelEntry> { new AgentModelEntry { Label = "Opus \"big\"", Command = "/model opus" } },
                BufferToFileThresholdChars = 500, HideAppWhileCapturingScreenshot = false,
                TerminalShortcuts = new List<ShortcutBinding> { new ShortcutBinding { Action = "Send", Keys = "" } },
                TerminalShortcutsInTerminalPane = false, CompletedTours = new List<string> { "notes-basics" },
                WeatherApiKey = "k<&>", WeatherLocation = "Zürich\r\nCH", UseMetricSystem = false,
                FileExplorerColumns = new List<string> { "Size" }, AlertThresholdSeconds = 5,
            };
            string path = Path.Combine(Path.GetTempPath(), "zx-settings-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                settings.SerializeToXmlFile(path, "AppSettings", 1);
                var read = (AppSettings)Extensions.DeserializeFromXmlFile(path, 1);

                Assert.Equal(JsonConvert.SerializeObject(settings), JsonConvert.SerializeObject(read));
                new AppSettings().SerializeToXmlFile(path, "AppSettings", 1);
                Assert.Equal(JsonConvert.SerializeObject(new AppSettings()), JsonConvert.SerializeObject(Extensions.DeserializeFromXmlFile(path, 1)));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
