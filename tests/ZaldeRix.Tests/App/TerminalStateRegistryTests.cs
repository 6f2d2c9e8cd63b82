/*
 * Sends hook messages straight into the registry's named pipe and waits for a registered
 * terminal's status to change. Each message is JSON with the terminal id ("tid"), the hook name,
 * createdAt and transcript_path. The tests cover UserPromptSubmit leading to Working, and Stop
 * leading to Idle with the transcript path kept. They also cover Notification messages leading to
 * WaitingForUser or Idle, except that a Completed status is left alone. Malformed JSON, a non-Guid
 * id and an unregistered terminal must not add entries. Waiting goes through Ui.WaitUntil and its
 * 20-second limit.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Text;
using Xunit;
using ZaldeRix.App.CustomControls.Terminal;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.Tests.App
{
    public class TerminalStateRegistryTests : IDisposable
    {
        // One registry at a time, as the program has one: its pipe name is the process's.
        private readonly TerminalStateRegistry Registry = new TerminalStateRegistry();

        public void Dispose()
        {
            Registry.Dispose();
        }

        private void Send(string json)
        {
            // UTF8Encoding(false) writes no byte-order mark, so the pipe receives the JSON text
            // starting at '{'.
            byte[] bytes = new UTF8Encoding(false).GetBytes(json);
            // Each message uses its own connection, which is closed after flushing. Connecting
            // waits up to 5 seconds for the server.
            using (var client = new NamedPipeClientStream(".", Registry.PipeName, PipeDirection.Out))
            {
                client.Connect(5000);
                client.Write(bytes, 0, bytes.Length);
                client.Flush();
            }
        }

        /// <summary>
        /// The JSON is built by concatenation with no escaping, so only values without quotes or
        /// backslashes produce valid JSON.
        /// </summary>
        private void Hook(Guid tid, string hook, string createdAt = "2025-01-01T10:00:00Z", string transcript = null)
        {
            Send("{\"tid\":\"" + tid + "\",\"hook\":\"" + hook + "\",\"createdAt\":\"" + createdAt + "\",\"transcript_path\":"
                + (transcript == null ? "null" : "\"" + transcript + "\"") + "}");
        }

        private void WaitFor(Guid tid, TerminalStatus status)
        {
            Ui.WaitUntil(() => Registry.GetStatus(tid) == status);
        }

        private Guid NewTerminal()
        {
            Guid tid = Guid.NewGuid();
            Registry.Register(tid, "terminal");
            return tid;
        }

        [Fact]
        public void PromptAndStopMoveTheTerminalBetweenWorkingAndIdle()
        {
            Guid tid = NewTerminal();
            var changes = new List<TerminalStatus>();
            // Changes for other terminals are ignored. The list is locked because the wait below
            // reads it while events are recorded.
            EventHandler<TerminalStateChangedEventArgs> record = (s, e) =>
            {
                if (e.TerminalId == tid)
                    lock (changes)
                        changes.Add(e.Status);
            };
            Registry.StatusChanged += record;

            Hook(tid, "UserPromptSubmit");
            WaitFor(tid, TerminalStatus.Working);
            Hook(tid, "Stop", transcript: "/home/u/.claude/projects/p/session.jsonl");
            Ui.WaitUntil(() =>
            {
                lock (changes)
                    return changes.Count == 2;
            });
            // Unsubscribing before the asserts stops later events from changing the list being
            // checked.
            Registry.StatusChanged -= record;

            Assert.Equal(new[] { TerminalStatus.Working, TerminalStatus.Idle }, changes.ToArray());
            Assert.Equal("/home/u/.claude/projects/p/session.jsonl", Registry.GetLastReplyText(tid));
        }

        [Fact]
        public void NotificationWaitsOnAPermissionPromptAndIdlesUnlessCompleted()
        {
            Guid tid = NewTerminal();
            // An ignored message causes no change to wait for. So a prompt for this second
            // terminal is sent afterwards, and once it reaches Working, the earlier message for
            // tid is taken as handled.
            Guid marker = NewTerminal();

            Hook(tid, "Notification", "permission_prompt");
            WaitFor(tid, TerminalStatus.WaitingForUser);
            Hook(tid, "Notification", "idle_prompt");
            WaitFor(tid, TerminalStatus.Idle);

            // Completed is set directly. A later idle_prompt must not move the terminal back to
            // Idle.
            Registry.SetStatus(tid, TerminalStatus.Completed);
            Hook(tid, "Notification", "idle_prompt");
            Hook(marker, "UserPromptSubmit");
            WaitFor(marker, TerminalStatus.Working);
            Assert.Equal(TerminalStatus.Completed, Registry.GetStatus(tid));
        }

        [Fact]
        public void UnknownTerminalsAndBrokenMessagesAreIgnored()
        {
            Guid tid = NewTerminal();
            Guid stranger = Guid.NewGuid();
            // The count is taken before the bad messages. Waiting for the valid prompt on tid,
            // sent last, marks the point by which the earlier ones are taken as handled.
            int count = Registry.GetAll().Count;

            Send("{ not json");
            Send("{\"tid\":\"not-a-guid\",\"hook\":\"UserPromptSubmit\"}");
            Hook(stranger, "UserPromptSubmit");
            Hook(tid, "UserPromptSubmit");
            WaitFor(tid, TerminalStatus.Working);

            Assert.Equal(count, Registry.GetAll().Count);
        }
    }
}
