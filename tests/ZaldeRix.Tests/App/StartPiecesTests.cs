/*
 * Round-trips an AppSettings object through the XML settings file and checks that nothing is lost.
 * Both the written and the read-back objects are serialized to JSON, and the two texts are
 * compared. The first object uses values that stress XML: quotes, angle brackets, an ampersand, a
 * CR/LF pair, a non-ASCII letter, a null and an empty string. A default AppSettings is then
 * written over the same file and compared the same way. The temporary file is removed whatever the
 * outcome.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Xunit;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZidUtilities.CommonCode;

namespace ZaldeRix.Tests.App
{
    /// <summary>The settings file Program.Main starts with (its single-instance pipe is tested with the scheduled launch).</summary>
    public class StartPiecesTests
    {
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
            // The "N" format gives 32 hex digits with no hyphens, so each run writes its own file
            // in the temp folder.
            string path = Path.Combine(Path.GetTempPath(), "zx-settings-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                settings.SerializeToXmlFile(path, "AppSettings", 1);
                var read = (AppSettings)Extensions.DeserializeFromXmlFile(path, 1);

                // Comparing JSON text checks every serialized property at once, and AppSettings
                // does not need an Equals override for it.
                Assert.Equal(JsonConvert.SerializeObject(settings), JsonConvert.SerializeObject(read));
                // Writing the defaults over the same path checks that an overwrite replaces the
                // earlier contents and that the default values survive too.
                new AppSettings().SerializeToXmlFile(path, "AppSettings", 1);
                Assert.Equal(JsonConvert.SerializeObject(new AppSettings()), JsonConvert.SerializeObject(Extensions.DeserializeFromXmlFile(path, 1)));
            }
            finally
            {
                // The file is deleted in finally, so a failed assertion still leaves no file
                // behind.
                File.Delete(path);
            }
        }
    }
}
