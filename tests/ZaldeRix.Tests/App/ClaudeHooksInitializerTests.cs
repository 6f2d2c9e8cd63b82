/*
 * Checks that ClaudeHooksInitializer.EnsureInstalled writes Claude Code's user settings file with
 * the relay command registered under each of eight hook events. A second call must return false
 * and leave the file byte for byte as it was. Settings and hooks already in the file must survive,
 * and a relay entry that is already there must not be added again. ClaudeSettingsFile deletes the
 * .claude folder both when it is built and when it is disposed. Each test gets a new instance, so
 * each test starts without a settings file and leaves none.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;
using ZaldeRix.App.ClaudeHooks;

namespace ZaldeRix.Tests.App
{
    /// <summary>Claude Code's user settings under the test run's throwaway HOME, removed before and after each test.</summary>
    internal sealed class ClaudeSettingsFile : IDisposable
    {
        public ClaudeSettingsFile()
        {
            Folder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".claude");
            FilePath = System.IO.Path.Combine(Folder, "settings.json");
            // Clears any folder left over from an earlier run, so EnsureInstalled always starts
            // from a missing file unless the test writes one.
            Dispose();
        }

        public string Folder { get; }

        public string FilePath { get; }

        public JObject Read()
        {
            return JObject.Parse(File.ReadAllText(FilePath));
        }

        public void Write(string json)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(FilePath, json);
        }

        public void Dispose()
        {
            // Deletes recursively, and only if the folder exists, so disposing twice or disposing
            // before anything was written does not throw.
            if (Directory.Exists(Folder))
                Directory.Delete(Folder, true);
        }
    }

    public class ClaudeHooksInitializerTests : IDisposable
    {
        private const string Relay = "/opt/zalderix/ZaldeRix.HookRelay.exe";
        /// <summary>
        /// These are exactly the keys the hooks object must hold after installation, no more and no
        /// fewer.
        /// </summary>
        private static readonly string[] Events =
            { "SessionStart", "UserPromptSubmit", "PreToolUse", "Notification", "PermissionRequest", "PostToolUse", "Stop", "SessionEnd" };

        private readonly ClaudeSettingsFile settings = new ClaudeSettingsFile();

        public void Dispose()
        {
            settings.Dispose();
        }

        /// <summary>
        /// Flattens every entry of the event in file order. For example, a user's own Stop entry
        /// followed by an added relay entry gives { "notify-send done", Relay }.
        /// </summary>
        private static string[] Commands(JObject root, string hookEvent)
        {
            return root["hooks"][hookEvent].SelectMany(entry => entry["hooks"]).Select(hook => (string)hook["command"]).ToArray();
        }

        [Fact]
        public void RegistersTheRelayForEveryEventOnce()
        {
            var initializer = new ClaudeHooksInitializer(Relay);

            // True means the file was created or changed.
            Assert.True(initializer.EnsureInstalled(settings.FilePath));
            JObject written = settings.Read();
            // Both sides are sorted, so the order of the keys in the file does not matter, but a
            // missing or extra event fails the test.
            Assert.Equal(Events.OrderBy(e => e), ((JObject)written["hooks"]).Properties().Select(p => p.Name).OrderBy(e => e));
            foreach (string hookEvent in Events)
            {
                Assert.Equal(new[] { Relay }, Commands(written, hookEvent));
                Assert.Equal("command", (string)written["hooks"][hookEvent][0]["hooks"][0]["type"]);
            }

            string before = File.ReadAllText(settings.FilePath);
            // The second run finds everything in place, reports no change and must not rewrite the
            // file.
            Assert.False(initializer.EnsureInstalled(settings.FilePath));
            Assert.Equal(before, File.ReadAllText(settings.FilePath));
        }

        [Fact]
        public void KeepsTheUserSettingsAndHooksAlreadyThere()
        {
            // The file is seeded with an unrelated setting, a user's Stop hook and a PreToolUse
            // entry that already runs the relay under a Bash matcher.
            settings.Write(@"{ ""model"": ""opus"", ""hooks"": {
                ""Stop"": [ { ""hooks"": [ { ""type"": ""command"", ""command"": ""notify-send done"" } ] } ],
                ""PreToolUse"": [ { ""matcher"": ""Bash"", ""hooks"": [ { ""type"": ""command"", ""command"": """ + Relay + @""" } ] } ] } }");

            Assert.True(new ClaudeHooksInitializer(Relay).EnsureInstalled(settings.FilePath));

            JObject written = settings.Read();
            Assert.Equal("opus", (string)written["model"]);
            // The user's command stays first and the relay comes after it.
            Assert.Equal(new[] { "notify-send done", Relay }, Commands(written, "Stop"));
            // The existing relay entry counts as installed even though it has a matcher, so
            // exactly one relay command remains.
            Assert.Equal(new[] { Relay }, Commands(written, "PreToolUse"));
            // Events that were absent from the file still get the relay.
            Assert.Equal(new[] { Relay }, Commands(written, "SessionEnd"));
        }
    }
}
