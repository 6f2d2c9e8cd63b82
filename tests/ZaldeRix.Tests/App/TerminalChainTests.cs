using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xunit;
using ZaldeRix.App.ClaudeHooks;
using ZaldeRix.App.CustomControls.Terminal;
using ZaldeRix.App.Startup;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Tests.App
{
    /// <summary>The claude stand-in run in a session, its hooks through the deployed relay into the registry.</summary>
    public class TerminalChainTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "zx-term-" + Guid.NewGuid().ToString("N"));
        private readonly StringBuilder output = new StringBuilder();
        private readonly ManualResetEventSlim exited = new ManualResetEventSlim();
        private readonly ConPtySession session = new ConPtySession();
        private int exitCode = -1;

        public TerminalChainTests()
        {
            Directory.CreateDirectory(folder);
            session.OutputReceived += text =>
            {
                lock (output)
                    output.Append(text);
            };
            session.Exited += code =>
            {
                exitCode = code;
                exited.Set();
            };
        }

        public void Dispose()
        {
            session.Dispose();
            Directory.Delete(folder, true);
        }

        private void WaitForOutput(string text)
        {
            DateTime until = DateTime.Now.AddSeconds(20);
            while (true)
            {
                lock (output)
                    if (output.ToString().Contains(text))
                        return;
                Assert.True(DateTime.Now < until, "no \"" + text + "\" in: " + output);
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void APromptGetsItsReplyAndExitEndsTheSession()
        {
            session.Start("claude", folder, 80, 24, null);

            Assert.True(session.IsRunning);
            session.Write("\u001b[200~two words\nand more\u001b[201~\r");
            WaitForOutput("4 words, 18 characters and 2 lines");
            session.Write("/exit\r");
            Assert.True(exited.Wait(10000));
            Assert.Equal(0, exitCode);
            Assert.False(session.IsRunning);
        }

        [Fact]
        public void TypingWhileTheProcessEndsIsDroppedWithoutAnError()
        {
            // Two writers: one waits on the other's write, past the running check, while the
            // process ends and is released.
            for (int i = 0; i < 20; i++)
            {
                var ending = new ConPtySession();
                var ended = new ManualResetEventSlim();
                ending.Exited += code => ended.Set();
                ending.Start("sh -c true", folder, 80, 24, null);
                Parallel.For(0, 2, writer =>
                {
                    while (!ended.IsSet)
                    {
                        ending.Write("x");
                    }
                });
            }
        }

        [Fact]
        public void HooksMoveTheRegisteredTerminalThroughWorkingToIdle()
        {
            Assert.True(new StartupSelfCheck().CheckHookRelayDeployment().Succeeded);
            string relay = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZaldeRix", "HookRelay", "ZaldeRix.HookRelay.exe");
            string settings = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".claude", "settings.json");
            new ClaudeHooksInitializer(relay).EnsureInstalled(settings);

            using (var registry = new TerminalStateRegistry())
            {
                Guid terminal = Guid.NewGuid();
                registry.Register(terminal, "Site");
                var seen = new List<TerminalStatus>();
                registry.StatusChanged += (s, e) =>
                {
                    lock (seen)
                        seen.Add(e.Status);
                };
                session.Start("claude", folder, 80, 24, new Dictionary<string, string>
                {
                    { "CID_TERMINAL_ID", terminal.ToString() },
                    { "CID_BRIDGE_PIPE", registry.PipeName },
                });

                session.Write("hello there\r");
                WaitForOutput("2 words");
                DateTime until = DateTime.Now.AddSeconds(20);
                while (registry.GetStatus(terminal) != TerminalStatus.Idle || !seen.Contains(TerminalStatus.Working))
                {
                    Assert.True(DateTime.Now < until, "statuses seen: " + string.Join(", ", seen));
                    Thread.Sleep(50);
                }

                string transcript = registry.GetLastReplyText(terminal);
                Assert.True(File.Exists(transcript), transcript);
                Assert.Contains("hello there", File.ReadAllText(transcript));
            }
        }
    }
}
