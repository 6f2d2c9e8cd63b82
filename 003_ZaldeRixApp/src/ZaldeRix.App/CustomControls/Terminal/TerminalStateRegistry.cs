/*
 * Tracks a status per terminal ID and updates it from JSON messages that arrive over a named pipe
 * tied to this process. A background thread started in the constructor accepts one pipe client at
 * a time, reads its whole payload and passes it to HandleMessage. HandleMessage maps the "hook"
 * field to a TerminalStatus and calls SetStatus. SetStatus records each real change as a history
 * transition and raises StatusChanged, marshalling onto the UI thread when an ISynchronizeInvoke
 * was supplied. All entry state is guarded by _entriesLock, and updates for an ID that was never
 * registered are dropped, so Register must run before that terminal's messages count.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Text;
using System.Threading;
using ZaldeRix.Core.Terminal;
using Localization;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.App.CustomControls.Terminal
{
    /// <summary>Implementation of <see cref="ITerminalStateRegistry"/>. Named-pipe receiver thread + per-terminal state map.</summary>
    public sealed class TerminalStateRegistry : ITerminalStateRegistry, IDisposable
    {
        /// <summary>
        /// The name is unique per process; for example, process ID 4120 gives "cc4120". Clients
        /// read it from PipeName to connect.
        /// </summary>
        private readonly string _pipeName = "cc" + Process.GetCurrentProcess().Id;
        private readonly Dictionary<Guid, TerminalStateEntry> _entries = new Dictionary<Guid, TerminalStateEntry>();
        private readonly object _entriesLock = new object();
        /// <summary>
        /// Volatile because the receive thread reads it while Dispose writes it from another
        /// thread.
        /// </summary>
        private volatile bool _disposed;
        /// <summary>
        /// Holds the server the receive loop is currently waiting on, so Dispose can close it and
        /// unblock WaitForConnection.
        /// </summary>
        private NamedPipeServerStream _server;
        /// <summary>
        /// When null, events fire on the calling thread (for pipe messages, the receive thread) and
        /// Diag writes nothing.
        /// </summary>
        private readonly ISynchronizeInvoke _uiThreadMarshal;

        public TerminalStateRegistry(ISynchronizeInvoke uiThreadMarshal = null)
        {
            _uiThreadMarshal = uiThreadMarshal;
            // A background thread, so a blocked WaitForConnection does not keep the process alive.
            var thread = new Thread(ReceiveLoop) { IsBackground = true, Name = "TerminalStateRegistry.ReceiveLoop" };
            thread.Start();
        }
        public string PipeName { get { return _pipeName; } }

        public void Register(Guid terminalId, string label)
        {
            Diag("Register tid=" + terminalId + " label=" + label + " caller=" + Caller() + " thread=" + Thread.CurrentThread.ManagedThreadId);
            lock (_entriesLock)
            {
                // Indexer assignment means registering an existing ID again replaces its entry,
                // resetting it to Idle and discarding its history and last reply text.
                _entries[terminalId] = new TerminalStateEntry
                {
                    TerminalId = terminalId,
                    Label = label,
                    Status = TerminalStatus.Idle,
                    EnteredAtUtc = DateTime.UtcNow,
                    RegisteredAtUtc = DateTime.UtcNow
                };
            }
        }

        public void Unregister(Guid terminalId)
        {
            Diag("Unregister tid=" + terminalId + " caller=" + Caller() + " thread=" + Thread.CurrentThread.ManagedThreadId);
            lock (_entriesLock)
            {
                _entries.Remove(terminalId);
            }
        }

        private static string Caller()
        {
            try
            {
                // Skipping two frames drops Caller and the method that called it (Register or
                // Unregister), so frame 0 is whoever called that method; any failure yields "?".
                var st = new StackTrace(2, false);
                var f = st.GetFrame(0);
                var m = f?.GetMethod();
                return m?.ToString() ?? "?";
            }
            catch { return "?"; }
        }

        public event EventHandler<TerminalStateChangedEventArgs> StatusChanged;

        public void SetStatus(Guid terminalId, TerminalStatus status, string replyText = null)
        {
            bool changed;
            TerminalStateEntry entry;
            TerminalStateChangedEventArgs args;
            lock (_entriesLock)
            {
                if (!_entries.TryGetValue(terminalId, out entry))
                {
                    // Log updates that target a terminal that isn't in the registry.
                    var keys = string.Join(",", _entries.Keys);
                    Diag("SetStatus DROP unregistered tid=" + terminalId + " status=" + status + " thread=" + Thread.CurrentThread.ManagedThreadId + " regCount=" + _entries.Count + " regKeys=" + keys + StringTable.GetString26());
                    return;
                }
                // A reply text is stored even when the status does not change; null keeps the
                // previous one.
                if (replyText != null) entry.LastReplyText = replyText;
                changed = entry.Status != status;
                if (changed)
                {
                    var now = DateTime.UtcNow;
                    // History records the state being left and how long it lasted: Idle entered at
                    // T and left at T+1500 ms adds {Idle, T, 1500}.
                    entry.History.Add(new TerminalTransition
                    {
                        Status = entry.Status,
                        EnteredAtUtc = entry.EnteredAtUtc,
                        DurationMs = (now - entry.EnteredAtUtc).TotalMilliseconds
                    });
                    entry.Status = status;
                    entry.EnteredAtUtc = now;
                }
            }
            // Repeating the current status raises no event.
            if (!changed) return;
            // The event is raised after the lock is released, so subscribers never run while
            // _entriesLock is held.
            args = new TerminalStateChangedEventArgs(terminalId, status);
            Diag("SetStatus FIRE tid=" + terminalId + " status=" + status + " uiMarshal=" + (_uiThreadMarshal != null && _uiThreadMarshal.InvokeRequired));
            // BeginInvoke queues the handlers without waiting, so the receive thread goes straight
            // back to the pipe. StatusChanged is read when the queued action runs, not at this
            // point.
            if (_uiThreadMarshal != null && _uiThreadMarshal.InvokeRequired)
            {
                // Marshal onto the UI thread.
                _uiThreadMarshal.BeginInvoke(new Action(() =>
                {
                    Diag("SetStatus FIRE-subs tid=" + terminalId + " status=" + status);
                    StatusChanged?.Invoke(this, args);
                }), null);
            }
            else
            {
                StatusChanged?.Invoke(this, args);
            }
        }

        public TerminalStatus GetStatus(Guid terminalId)
        {
            lock (_entriesLock)
            {
                TerminalStateEntry entry;
                // Unknown IDs read as Idle, the same as a freshly registered terminal.
                return _entries.TryGetValue(terminalId, out entry) ? entry.Status : TerminalStatus.Idle;
            }
        }

        public string GetLastReplyText(Guid terminalId)
        {
            lock (_entriesLock) { TerminalStateEntry entry; return _entries.TryGetValue(terminalId, out entry) ? entry.LastReplyText : null; }
        }

        public DateTime GetStatusSince(Guid terminalId)
        {
            // Unknown IDs return the current time, so a duration measured from it comes out near
            // zero.
            lock (_entriesLock) { TerminalStateEntry entry; return _entries.TryGetValue(terminalId, out entry) ? entry.EnteredAtUtc : DateTime.UtcNow; }
        }

        public IReadOnlyList<TerminalTransition> GetHistory(Guid terminalId)
        {
            lock (_entriesLock)
            {
                TerminalStateEntry entry;
                // ToList returns a copy, so callers can enumerate it while later transitions are
                // appended under the lock.
                return _entries.TryGetValue(terminalId, out entry) ? entry.History.ToList() : new List<TerminalTransition>();
            }
        }

        public IReadOnlyList<TerminalStateEntry> GetAll()
        {
            // A snapshot list of the entries, taken under the lock.
            lock (_entriesLock) { return _entries.Values.ToList(); }
        }

        public void Dispose()
        {
            _disposed = true;
            // Closing the pipe ends the wait for the next message, so a later registry gets the name.
            _server?.Dispose();
        }

        /// <summary>
        /// Runs the same parsing and status mapping as a pipe message, but on the caller's thread.
        /// </summary>
        internal void DispatchMessage(string json)
        {
            HandleMessage(json);
        }

        private void Diag(string msg)
        {
            // Diagnostics are written only when a UI marshal was given.
            if (_uiThreadMarshal == null) return;
            try
            {
                // Appends a time-stamped line to a file in the temp folder; any IO error is
                // swallowed.
                File.AppendAllText(DiagLog, System.DateTime.Now.ToString("HH:mm:ss.fff") + " " + msg + System.Environment.NewLine);
            }
            catch { /* never let diag kill the registry */ }
        }
        private static readonly string DiagLog = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cidclaude-state-diag.txt");

        private void ReceiveLoop()
        {
            while (!_disposed)
            {
                try
                {
                    // One server instance, disconnected after each message rather than disposed: under
                    // Mono a disposed server drops the clients already queued on its socket.
                    using (var server = new NamedPipeServerStream(_pipeName, PipeDirection.In))
                    {
                        // Published so Dispose can close this instance.
                        _server = server;
                        while (!_disposed)
                        {
                            // Blocks until a client connects. Once Dispose closes the server this
                            // throws; the catch below absorbs it, and the outer loop then sees
                            // _disposed and exits.
                            server.WaitForConnection();
                            // Passing leaveOpen as true keeps the server stream open when the
                            // reader is disposed, so Disconnect and the next wait can reuse it.
                            using (var reader = new StreamReader(server, Encoding.UTF8, false, 1024, true))
                            {
                                // Reads until the client closes its end, so each connection
                                // carries one message.
                                string json = reader.ReadToEnd();
                                HandleMessage(json);
                            }
                            server.Disconnect();
                        }
                    }
                }
                catch
                {
                    // Client may disconnect mid-read; ignore and continue.
                }
            }
        }

        private void HandleMessage(string json)
        {
            // An empty payload, such as from a client that connects and closes without writing, is
            // ignored.
            if (string.IsNullOrEmpty(json)) return;
            Guid tid;
            string hook;
            string createdAt;
            string transcriptPath;
            try
            {
                var root = JObject.Parse(json);
                // Messages without a parsable tid are dropped. Malformed JSON, or a field that
                // cannot be cast to string, throws and is dropped by the catch.
                if (!Guid.TryParse((string)root["tid"], out tid)) return;
                // A missing hook is treated as Stop, which sets Idle.
                hook = (string)root["hook"] ?? "Stop";
                createdAt = (string)root["createdAt"] ?? "Stop";
                // transcript_path becomes the entry's LastReplyText for PostToolUse and Stop.
                transcriptPath = (string)root["transcript_path"];
            }
            catch { return; }

            Diag("HookMsg hook=" + hook + " createdAt=" + createdAt + " tid=" + tid + " thread=" + Thread.CurrentThread.ManagedThreadId);

            // Hook names map to statuses: UserPromptSubmit and PreToolUse mean Working,
            // PostToolUse means WaitingForUser, and Stop means Idle.
            switch (hook)
            {
                case "UserPromptSubmit":
                case "PreToolUse":
                    SetStatus(tid, TerminalStatus.Working);
                    break;
                case "PostToolUse":
                    SetStatus(tid, TerminalStatus.WaitingForUser, transcriptPath);
                    break;
                case "Stop":
                    SetStatus(tid, TerminalStatus.Idle, transcriptPath);
                    break;
                // These two hooks are accepted but leave the status unchanged.
                case "PermissionRequest":
                case "SessionEnd":
                    break;
                default:
                    // One further hook value is split by createdAt: one value sets WaitingForUser,
                    // another sets Idle unless the terminal is Completed, and anything else is
                    // ignored.
                    if (hook == StringTable.GetString146())
                    {
                        if (createdAt == StringTable.GetString150())
                        {
                            SetStatus(tid, TerminalStatus.WaitingForUser);
                        }
                        else if (createdAt == StringTable.GetString151() && GetStatus(tid) != TerminalStatus.Completed)
                        {
                            // Completed ("green") stays sticky.
                            SetStatus(tid, TerminalStatus.Idle);
                        }
                    }
                    break;
            }
        }
    }
}
