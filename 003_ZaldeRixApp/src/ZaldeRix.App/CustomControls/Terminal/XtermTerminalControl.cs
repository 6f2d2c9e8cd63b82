using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Terminal;
using DevExpress.XtraEditors;
using Localization;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.App.CustomControls.Terminal
{
    /// <summary>
    /// A terminal emulator control combining ConPtySession (the Windows pseudo-console backend) and
    /// xterm.js running inside a WebView2.
    ///
    /// Output path: ConPTY → ConPtySession → C# → WebView2 postMessage → xterm.js
    /// Input path : Keyboard → xterm.js ANSI sequences → postMessage → C# → ConPtySession.Write
    ///
    /// The host decides when to call StartSession; a call made before xterm.js reports ready is
    /// deferred until the "terminal.ready" message arrives.
    /// </summary>
    public class XtermTerminalControl : UserControl
    {
        [Obfuscation(Exclude = true, ApplyToMembers = true)]
        private sealed class TerminalWebMessage
        {
            [JsonProperty("type")]
            public string Type { get; set; }

            [JsonProperty("data")]
            public string Data { get; set; }
        }

        private ConPtySession _session;
        private IContainer components;
        private WebView2 _webView;
        private bool _webViewReady;
        private string _pendingCommandLine;
        private string _pendingWorkingDirectory;
        private int _cols = 120;
        private int _rows = 30;
        private readonly System.Text.StringBuilder _pendingOutputBuffer = new System.Text.StringBuilder();

        private const int InitialCols = 120;

        // Space-separated shortcut combos pushed to xterm.js through SetTerminalShortcuts.
        private string _terminalShortcuts = string.Empty;

        private EventHandler<int> _sessionExitedHandler;
        private EventHandler<string> _linkClickedHandler;
        private EventHandler<string[]> _filesDroppedHandler;
        private EventHandler<string> _shortcutPressedHandler;
        private int _exitFlushCount;

        // Diagnostic logger. Appends a timestamped line to the temp debug log. Failures are swallowed.
        private static void Trace(string message) {
            try {
                File.AppendAllText(TempLogPath, DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
            } catch {
                // Diagnostic only. Logging must never crash the control.
            }
        }

        /// <summary>
        /// Absolute path of the temp diagnostic log.
        /// </summary>
        private static readonly string TempLogPath = Path.Combine(
            Path.GetTempPath(),
            "cid-claude-xterm-debug.txt");

        #region Events

        /// <summary>
        /// Fired on the UI thread when the shell process exits. The argument is the exit code.
        /// </summary>
        public event EventHandler<int> SessionExited
        {
            add { EventHandler<int> prev, next; do { prev = _sessionExitedHandler; next = (EventHandler<int>)Delegate.Combine(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _sessionExitedHandler, next, prev), prev)); }
            remove { EventHandler<int> prev, next; do { prev = _sessionExitedHandler; next = (EventHandler<int>)Delegate.Remove(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _sessionExitedHandler, next, prev), prev)); }
        }

        /// <summary>
        /// Fired on the UI thread when the user clicks a Markdown link. The argument is the
        /// resolved link path.
        /// </summary>
        public event EventHandler<string> MarkdownLinkClicked
        {
            add { EventHandler<string> prev, next; do { prev = _linkClickedHandler; next = (EventHandler<string>)Delegate.Combine(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _linkClickedHandler, next, prev), prev)); }
            remove { EventHandler<string> prev, next; do { prev = _linkClickedHandler; next = (EventHandler<string>)Delegate.Remove(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _linkClickedHandler, next, prev), prev)); }
        }

        /// <summary>
        /// Fired on the UI thread when the user drops one or more files onto the WebView control.
        /// The argument array contains the full local paths of every dropped file.
        /// </summary>
        public event EventHandler<string[]> FilesDropped
        {
            add { EventHandler<string[]> prev, next; do { prev = _filesDroppedHandler; next = (EventHandler<string[]>)Delegate.Combine(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _filesDroppedHandler, next, prev), prev)); }
            remove { EventHandler<string[]> prev, next; do { prev = _filesDroppedHandler; next = (EventHandler<string[]>)Delegate.Remove(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _filesDroppedHandler, next, prev), prev)); }
        }

        /// <summary>
        /// Fired on the UI thread when xterm.js reports a configured shortcut combo. The argument
        /// is the combo string sent by the frontend.
        /// </summary>
        public event EventHandler<string> ShortcutPressed
        {
            add { EventHandler<string> prev, next; do { prev = _shortcutPressedHandler; next = (EventHandler<string>)Delegate.Combine(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _shortcutPressedHandler, next, prev), prev)); }
            remove { EventHandler<string> prev, next; do { prev = _shortcutPressedHandler; next = (EventHandler<string>)Delegate.Remove(prev, value); } while (!ReferenceEquals(System.Threading.Interlocked.CompareExchange(ref _shortcutPressedHandler, next, prev), prev)); }
        }
        #endregion

        public bool IsSessionAlive
        {
            get { return _session != null && _session.IsRunning; }
        }

        // Bridge metadata assigned by the host. When TerminalId is set, it and PipeName are passed
        // to the shell as environment variables on every StartSession call.
        public Guid? TerminalId { get; set; }

        public string PipeName { get; set; }

        /// <summary>
        /// Command line and working directory of the last started session. RestartSession reuses
        /// them, and relative link paths are resolved against the working directory.
        /// </summary>
        private string _commandLine;
        private string _workingDirectory;

        #region Construction

        public XtermTerminalControl()
        {
            InitializeComponent();
        }

        #endregion

        #region UserControl Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
            {
                return;
            }

            // Initialize the WebView only. The host decides when to call StartSession.
            _ = InitializeWebViewAsync();
        }

        protected override void OnHandleDestroyed(EventArgs e)
        {
            try {
                Trace("OnHandleDestroyed: SessionAlive=" + IsSessionAlive + " Disposing=" + Disposing + " IsDisposed=" + IsDisposed);
            } catch (Exception ex) {
                Trace("OnHandleDestroyed logging failed: " + ex.GetType().Name);
            }
            base.OnHandleDestroyed(e);
        }

        #endregion

        #region Drag-Drop

        private void WebView_DragEnter(object sender, DragEventArgs e) {
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        private void WebView_DragDrop(object sender, DragEventArgs e) {
            string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (paths == null || paths.Length == 0) {
                return;
            }
            _filesDroppedHandler?.Invoke(this, paths);
        }
        #endregion

        #region WebView2 Bridge

        /// <summary>
        /// Dispatches a JSON message arriving from the xterm.js frontend. "terminal.ready" marks the
        /// frontend as ready, flushes buffered output and starts a deferred session; the other
        /// messages carry input, resizes, clicked links and shortcut presses.
        /// </summary>
        private void OnWebMessageReceived(object sender, CoreWebView2WebMessageReceivedEventArgs e)
        {
            var message = JObject.Parse(e.WebMessageAsJson);
            string type = (string)message["type"];

            if (type == "terminal.focused" || type == "terminal.blurred")
            {
                Trace("Terminal " + type.ToUpperInvariant() + ": " + ((string)message["data"] ?? string.Empty));
                return;
            }

            if (type == "terminal.ready")
            {
                // xterm.js is about to attach. Pull the actual cols/rows from the message if present;
                // otherwise fall back to the last-known sizes stored by terminal.resize messages.
                if (message["cols"] != null) {
                    _cols = (int?)message["cols"] ?? _cols;
                }
                if (message["rows"] != null) {
                    _rows = (int?)message["rows"] ?? _rows;
                }
                _webViewReady = true;
                PostMessageToWebView(new TerminalWebMessage { Type = "terminal.focus", Data = _terminalShortcuts });
                Trace("terminal.ready cols=" + _cols + " rows=" + _rows + " pendingOutputLen=" + _pendingOutputBuffer.Length + " pendingCmd=" + _pendingCommandLine + StringTable.GetString26());
                if (_pendingOutputBuffer.Length > 0) {
                    PostMessageToWebView(new TerminalWebMessage { Type = "terminal.output", Data = _pendingOutputBuffer.ToString() });

                    _pendingOutputBuffer.Clear();
                }

                if (_pendingCommandLine != null)
                {
                    // Deferred StartSession: the host previously called StartSession before the
                    // WebView was ready. Hand off to the same StartSessionCore the immediate path uses.
                    string cmd = _pendingCommandLine;
                    string wd = _pendingWorkingDirectory;
                    _pendingCommandLine = null;
                    StartSessionCore(cmd, wd);
                }
            }
            else if (type == "terminal.input")
            {
                _session?.Write((string)message["data"]);
            }
            else if (type == "terminal.resize")
            {
                // Cache cols/rows up front so a deferred StartSession still uses the freshest
                // measurements rather than the 120x30 fallback.
                if (message["cols"] != null) {
                    _cols = (int?)message["cols"] ?? _cols;
                }
                if (message["rows"] != null) {
                    _rows = (int?)message["rows"] ?? _rows;
                }
                if (_cols <= 0 || _rows <= 0) {
                    Trace("terminal.resize clamped cols=" + _cols + " rows=" + _rows);
                }
                // Apply the new grid size to the live ConPTY immediately.
                _session?.Resize(_cols, _rows);
            }
            // "terminal.shortcut" is posted by xterm.js when a configured shortcut combo is pressed;
            // the combo is forwarded to subscribers on the UI thread.
            else if (type == "terminal.shortcut")
            {
                string combo = (string)message[StringTable.GetString178()];
                if (!string.IsNullOrEmpty(combo))
                {
                    BeginInvoke(new Action(() => _shortcutPressedHandler?.Invoke(this, combo)));
                }
            }
            else if (type == StringTable.GetString176())
            {
                OpenLink((string)message["data"]);
            }
        }

        /// <summary>
        /// Stores the configured terminal shortcut combos and, once the frontend is ready, pushes
        /// them to xterm.js as a single space-separated string.
        /// </summary>
        public void SetTerminalShortcuts(IEnumerable<string> combos)
        {
            _terminalShortcuts = string.Join(" ", combos ?? Array.Empty<string>());

            if (_webViewReady && _webView.CoreWebView2 != null)
            {
                PostMessageToWebView(new TerminalWebMessage { Type = "terminal.focus", Data = _terminalShortcuts });
            }
        }

        /// <summary>
        /// Starts a ConPTY session. Safe to call before the WebView2 runtime is ready; in that case
        /// the first terminal.ready message replays the pending start through
        /// <see cref="StartSessionCore"/>. Once ready, each call replaces the running session.
        /// </summary>
        public void StartSession(string commandLine, string workingDirectory)
        {
            if (_webViewReady)
            {
                StartSessionCore(commandLine, workingDirectory);
            }
            else
            {
                _pendingCommandLine = commandLine;
                _pendingWorkingDirectory = workingDirectory;
            }
        }

        /// <summary>
        /// Restarts the current terminal with the same command line and working directory as the
        /// last launch.
        /// </summary>
        public void RestartSession()
        {
            Trace("RestartSession");
            if (_commandLine == null)
            {
                return;
            }
            StartSessionCore(_commandLine, _workingDirectory);
        }

        /// <summary>
        /// Terminates the current session. The host may start a new one by calling StartSession again.
        /// </summary>
        public void KillSession()
        {
            Trace("KillSession (host-requested)");
            _session?.Kill();
        }

        public void SendText(string text)
        {
            if (_session == null || !_session.IsRunning || string.IsNullOrEmpty(text))
            {
                return;
            }

            string normalized = text.Replace("\r\n", "\r");
            if (normalized.Contains("\r")) {
                _session.Write("\x1b[200~" + normalized + "\x1b[201~");
            } else {
                _session.Write(normalized);
            }

            RefitOnNextLayout(_session);
        }

        public void FocusTerminal()
        {
            _webView.Focus();
        }

        /// <summary>
        /// Reads the visible terminal text by executing JS in the WebView that walks
        /// xterm.js' active buffer and reads each line via getLine(y).translateToString(true).
        ///
        /// Returns null when the frontend is not ready or on any failure.
        /// </summary>
        public async Task<string> ReadScreenTextAsync()
        {
            const string script =
@"(function(){
  var term = window.terminal;
  if (!term || !term.buffer) { return ''; }
  var buffer = term.buffer.active;
  var lines = [];
  var rows = term.rows;
  for (var i = 0; i < rows; i++) {
    var line = buffer.getLine(buffer.viewportY + i);
    if (!line) break;
    lines.push(line.translateToString(true));
  }
  return lines.join('\n');
})()";

            if (!_webViewReady || _webView.CoreWebView2 == null)
            {
                return null;
            }

            try
            {
                string raw = await _webView.CoreWebView2.ExecuteScriptAsync(script);
                if (string.IsNullOrEmpty(raw) || raw == "null") return null;
                return JsonConvert.DeserializeObject<string>(raw);
            }
            catch (Exception ex)
            {
                Trace("ReadScreenTextAsync failed: " + ex.GetType().Name + ": " + ex.Message);
                return null;
            }
        }

        #endregion

        #region Private Methods

        private async Task InitializeWebViewAsync()
        {
            try
            {
                CoreWebView2Environment env = await Program.GetWebViewEnvironmentAsync();

                // EnsureCoreWebView2Async must be awaited so the handlers and folder mapping
                // below are bound to an initialized CoreWebView2.
                await _webView.EnsureCoreWebView2Async(env);
            }
            catch (Exception ex)
            {
                Trace("InitializeWebViewAsync failed: " + ex);
                XtraMessageBox.Show(
                    this,
                    Localizer2.T("claude_xterm.webview_init_failed", "Failed to initialize terminal: {0}", ex.Message),
                    Localizer2.T("claude_xterm.startup_error", "Terminal Error"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return;
            }

            Trace("WebView2 Core initialized successfully");

            _webView.CoreWebView2.Settings.AreDefaultContextMenusEnabled =
                Program.CurrentSettings().EnableTerminalContextMenu;

            _webView.AllowExternalDrop = false;
            _webView.AllowDrop = true;
            _webView.DragEnter += WebView_DragEnter;
            _webView.DragDrop += WebView_DragDrop;

            // Diagnostic: surface WebView2 process failures (renderer crash) so black-screen
            // hangs can be triaged without a debugger.
            _webView.CoreWebView2.ProcessFailed += (process, args) => Trace(
                "WebView2 ProcessFailed: FailureKind=" + args.ProcessFailedKind + " ExitCode=" + args.ExitCode + " Reason=" + args.Reason);
            _webView.CoreWebView2.NavigationCompleted += (sender, args) => Trace("WebView2 Navigation done: IsSuccess=" + args.IsSuccess + " ErrorStatus=" + args.WebErrorStatus + " HttpStatus=" + args.HttpStatusCode);
            _webView.CoreWebView2.DOMContentLoaded += (sender, args) => Trace("WebView2 DOMContentLoaded");

            string xtermFolder = Path.Combine(
                Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath),
                StringTable.GetString285(),
                StringTable.GetString442(),
                "xterm-bundle");
            Trace("WebView2 mapping cid-claude-xterm -> " + xtermFolder + " (exists=" + Directory.Exists(xtermFolder));

            _webView.CoreWebView2.SetVirtualHostNameToFolderMapping(
                "cid-claude-xterm",
                xtermFolder,
                CoreWebView2HostResourceAccessKind.Allow);

            _webView.CoreWebView2.WebMessageReceived += OnWebMessageReceived;

            _webView.CoreWebView2.Navigate("http://cid-claude-xterm/index.html");
        }

        /// <summary>
        /// Returns the link path unchanged when it exists or no working directory is known;
        /// otherwise looks for the relative link inside the working directory's subfolders.
        /// </summary>
        private string ResolveLinkPath(string path, string relativeLink)
        {
            if (File.Exists(path) || Directory.Exists(path) || string.IsNullOrEmpty(_workingDirectory))
            {
                return path;
            }

            try
            {
                foreach (string directory in Directory.GetDirectories(_workingDirectory).OrderBy(d => d, StringComparer.OrdinalIgnoreCase))
                {
                    string name = Path.GetFileName(directory);
                    if (name.StartsWith(StringTable.GetString187()) || string.Equals(name, StringTable.GetString188(), StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    string candidate = Path.Combine(directory, relativeLink);
                    if (File.Exists(candidate) || Directory.Exists(candidate))
                    {
                        if (Program.IsInitialized)
                        {
                            Trace(StringTable.GetString189() + candidate + StringTable.GetString26());
                        }
                        return candidate;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace(StringTable.GetString190() + ex.GetType().Name + ": " + ex.Message);
            }

            return path;
        }

        /// <summary>
        /// Handles a link clicked in the terminal: missing files show a warning toast, Markdown
        /// files raise <see cref="MarkdownLinkClicked"/>, and everything else is opened by the shell.
        /// </summary>
        private void OpenLink(string link)
        {
            if (string.IsNullOrEmpty(link))
            {
                return;
            }

            try
            {
                bool isUrl = link.StartsWith(StringTable.GetString191(), StringComparison.OrdinalIgnoreCase)
                    || link.StartsWith(StringTable.GetString192(), StringComparison.OrdinalIgnoreCase);
                string path = isUrl || Path.IsPathRooted(link) ? link : Path.Combine(_workingDirectory ?? string.Empty, link);
                if (!isUrl && !Path.IsPathRooted(link))
                {
                    path = ResolveLinkPath(path, link);
                }

                if (!isUrl && !File.Exists(path) && !Directory.Exists(path))
                {
                    if (Program.IsInitialized)
                    {
                        Trace(StringTable.GetString193() + path + StringTable.GetString26());
                    }
                    BeginInvoke(new Action(() =>
                        ClaudeToaster.Create(FindForm())
                            .AsWarning()
                            .AtTop()
                            .Medium()
                            .WithTitle(Localizer2.T(StringTable.GetString430(), StringTable.GetString253()))
                            .WithDescription(path)
                            .Show()));
                    return;
                }

                if (!isUrl && string.Equals(Path.GetExtension(path), StringTable.GetString194(), StringComparison.OrdinalIgnoreCase))
                {
                    if (Program.IsInitialized)
                    {
                        Trace(StringTable.GetString195() + path + StringTable.GetString26());
                    }
                    BeginInvoke(new Action(() =>
                    {
                        if (Program.IsInitialized)
                        {
                            Trace(StringTable.GetString431() + path + StringTable.GetString26());
                        }
                        _linkClickedHandler?.Invoke(this, path);
                    }));
                    return;
                }

                string extension = Path.GetExtension(path);
                if (!isUrl && File.Exists(path))
                {
                    if (string.Equals(extension, StringTable.GetString196(), StringComparison.OrdinalIgnoreCase)
                        || string.Equals(extension, StringTable.GetString197(), StringComparison.OrdinalIgnoreCase))
                    {
                        Process.Start(new ProcessStartInfo(StringTable.GetString198(), StringTable.GetString199() + path + StringTable.GetString200()) { UseShellExecute = true });
                        return;
                    }
                }

                Process.Start(new ProcessStartInfo(path) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                Trace(StringTable.GetString201() + link + StringTable.GetString202() + ex.GetType().Name + ": " + ex.Message);
            }
        }

        /// <summary>
        /// Hook the ConPtySession's output and exit events and spawn the new process.
        /// Called on the UI thread. _cols / _rows are this instance's best measurements at that moment.
        /// </summary>
        private void StartSessionCore(string commandLine, string workingDirectory)
        {
            Trace("StartSessionCore cmd=" + commandLine + " wd=" + workingDirectory + StringTable.GetString205() + (TerminalId.HasValue ? TerminalId.Value.ToString() : "<none>"));
            _exitFlushCount = 0;
            _session?.Dispose();
            _session = new ConPtySession();

            // Output and exit arrive on a background thread; the handlers marshal them to the UI thread.
            _session.OutputReceived += OnSessionOutput;
            _session.Exited += OnSessionExited;

            // Inject terminal identity as environment variables when available.
            IDictionary<string, string> environment = null;
            if (TerminalId.HasValue)
            {
                environment = new System.Collections.Generic.Dictionary<string, string>
                {
                    ["CID_TERMINAL_ID"] = TerminalId.Value.ToString()
                };
                if (!string.IsNullOrEmpty(PipeName))
                {
                    environment["CID_BRIDGE_PIPE"] = PipeName;
                }
            }

            Trace(StringTable.GetString209() + (environment == null ? "<none>" : string.Join(",", environment.Keys) + StringTable.GetString210() + string.Join(",", environment.Values)));

            _session.Start(commandLine, workingDirectory, _cols, _rows, environment);

            PostMessageToWebView(new TerminalWebMessage { Type = StringTable.GetString211() });

            _commandLine = commandLine;
            _workingDirectory = workingDirectory;

            ResizeOnStart(_session);
        }

        private void OnSessionOutput(string text)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                BeginInvoke(new Action(() => AppendOutput(text)));
            }
            catch (InvalidOperationException)
            {
                // The handle is gone; the output has nowhere to go.
            }
        }

        private void AppendOutput(string text)
        {
            bool canPost = _webViewReady && _webView.CoreWebView2 != null;
            if (_exitFlushCount < 6)
            {
                Trace(StringTable.GetString432() + _exitFlushCount + StringTable.GetString433() + text.Length + StringTable.GetString134()
                    + (canPost ? StringTable.GetString435() : StringTable.GetString434())
                    + StringTable.GetString436() + FormatTerminalOutput(text) + StringTable.GetString26());
            }
            _exitFlushCount++;

            if (canPost)
            {
                PostMessageToWebView(new TerminalWebMessage { Type = "terminal.output", Data = text });
                return;
            }

            _pendingOutputBuffer.Append(text);
        }

        private void OnSessionExited(int exitCode)
        {
            if (IsDisposed)
            {
                return;
            }

            try
            {
                BeginInvoke(new Action(() =>
                {
                    if (_webViewReady && _webView.CoreWebView2 != null)
                    {
                        PostMessageToWebView(new TerminalWebMessage { Type = StringTable.GetString437() });
                    }
                    _sessionExitedHandler?.Invoke(this, exitCode);
                }));
            }
            catch (InvalidOperationException)
            {
                // The handle is gone; nobody is left to notify.
            }
        }

        /// <summary>
        /// Posts a typed payload to the WebView2 frontend as JSON.
        /// </summary>
        private void PostMessageToWebView(object payload)
        {
            _webView.CoreWebView2.PostWebMessageAsJson(JsonConvert.SerializeObject(payload));
        }

        // Three late resize nudges after a session starts so the pseudo-console picks up the
        // current grid size.
        private async void ResizeOnStart(ConPtySession current)
        {
            try
            {
                for (int attempt = 0; attempt < 3; attempt++)
                {
                    await Task.Delay(200);
                    if (!ReferenceEquals(current, _session) || _session == null || !_session.IsRunning) return;

                    _session.Resize(_cols, Math.Max(1, _rows - 1));
                    _session.Resize(_cols, _rows);
                    Trace("RefitOnNextLayout burst #" + attempt + " cols=" + _cols + " rows=" + _rows + StringTable.GetString452());
                }
            }
            catch (Exception refitEx) { Trace("RefitOnNextLayout failed: " + refitEx.GetType().Name); }
        }

        private async void RefitOnNextLayout(ConPtySession current)
        {
            try { await Task.Delay(120); if (ReferenceEquals(current, _session) && _session != null && _session.IsRunning) _session.Write("\r"); } catch (Exception e) { Trace("RefitOnNextLayout(Write) failed: " + e.GetType().Name); }
        }

        private static string FormatTerminalOutput(string value)
        {
            if (value == null) return "<null>";
            var sb = new System.Text.StringBuilder();
            foreach (char ch in value) {
                if (ch == '\x1b') sb.Append(@"\e");
                else if (ch == '\r') sb.Append(@"\r");
                else if (ch == '\n') sb.Append(@"\n");
                else if (ch == '\t') sb.Append(@"\t");
                else if (ch < 32 || ch == 127) sb.Append(@"\x" + ((int)ch).ToString("x2"));
                else sb.Append(ch);
                if (sb.Length > 400) { sb.Append("..."); break; }
            }
            return sb.ToString();
        }
        #endregion

        #region Component Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    File.AppendAllText(TempLogPath, DateTime.Now.ToString("HH:mm:ss.fff") + StringTable.GetString219() + IsSessionAlive + Environment.NewLine + Environment.StackTrace + Environment.NewLine);
                }
                catch
                {
                    // Diagnostic only.
                }
                _session?.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            _webView = new WebView2();
            ((ISupportInitialize)_webView).BeginInit();
            SuspendLayout();
            //
            // _webView
            //
            _webView.Dock = DockStyle.Fill;
            _webView.Location = new Point(0, 0);
            _webView.Name = StringTable.GetString220();
            _webView.Size = new Size(600, 400);
            _webView.TabIndex = 0;
            //
            // XtermTerminalControl
            //
            Controls.Add(_webView);
            Name = StringTable.GetString221();
            Size = new Size(600, 400);
            ((ISupportInitialize)_webView).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
