// Stand-in for Microsoft.Web.WebView2.Core (CoreWebView2 and its environment, settings, events and
// enums), written from the project's callers: XtermTerminalControl, MarkdownViewControl,
// MarkdownViewerDocument and Program. The browser engine is missing here, so CoreWebView2 runs no
// page scripts; it does what the pages the project shows would do:
// - NavigateToString(html) shows the HTML as readable text (HtmlText);
// - Navigate(uri) is the terminal page (the only page the callers navigate to, the xterm page of the
//   folder mapped with SetVirtualHostNameToFolderMapping): it speaks the messages XtermTerminalControl
//   defines and reads, and shows the terminal's text (TerminalScreen);
// - ExecuteScriptAsync answers the scripts the callers run, from the shown text;
// - PrintToPdfAsync writes the shown text as a plain PDF (PlainPdf).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2HostResourceAccessKind
    {
        Allow = 1
    }

    public enum CoreWebView2WebErrorStatus
    {
        Unknown = 0
    }

    public enum CoreWebView2ProcessFailedKind
    {
        BrowserProcessExited = 0
    }

    public enum CoreWebView2ProcessFailedReason
    {
        Unexpected = 0
    }

    public class CoreWebView2EnvironmentOptions
    {
    }

    /// <summary>The browser environment; here there is nothing to start, so it is ready at once.</summary>
    public class CoreWebView2Environment
    {
        private CoreWebView2Environment()
        {
        }

        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder = null, string userDataFolder = null, CoreWebView2EnvironmentOptions options = null)
        {
            // The arguments are ignored and this never fails; WebView2 starts its runtime here and
            // fails when that runtime is not installed.
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2Settings
    {
        private readonly TextBox _view;

        internal CoreWebView2Settings(TextBox view)
        {
            _view = view;
        }

        /// <summary>False leaves the page without a context menu.</summary>
        public bool AreDefaultContextMenusEnabled
        {
            get { return _view.ContextMenu == null; }
            set { _view.ContextMenu = value ? null : new ContextMenu(); }
        }
    }

    public class CoreWebView2WebMessageReceivedEventArgs : EventArgs
    {
        internal CoreWebView2WebMessageReceivedEventArgs(string json)
        {
            WebMessageAsJson = json;
        }

        public string WebMessageAsJson { get; }
    }

    public class CoreWebView2NavigationCompletedEventArgs : EventArgs
    {
        internal CoreWebView2NavigationCompletedEventArgs()
        {
        }

        /// <summary>
        /// Always a success with status 200 here; WebView2 reports failed navigations and their
        /// HTTP status.
        /// </summary>
        public bool IsSuccess { get { return true; } }

        public CoreWebView2WebErrorStatus WebErrorStatus { get { return CoreWebView2WebErrorStatus.Unknown; } }

        public int HttpStatusCode { get { return 200; } }
    }

    public class CoreWebView2DOMContentLoadedEventArgs : EventArgs
    {
        internal CoreWebView2DOMContentLoadedEventArgs()
        {
        }
    }

    /// <summary>Never raised here: there is no browser process to fail.</summary>
    public class CoreWebView2ProcessFailedEventArgs : EventArgs
    {
        internal CoreWebView2ProcessFailedEventArgs()
        {
        }

        public CoreWebView2ProcessFailedKind ProcessFailedKind { get; }

        public int ExitCode { get; }

        public CoreWebView2ProcessFailedReason Reason { get; }
    }

    public class CoreWebView2
    {
        private readonly WinForms.WebView2 _owner;
        private readonly TextBox _view;
        private readonly Dictionary<string, int> _anchors = new Dictionary<string, int>();
        private TerminalScreen _terminal;
        private bool _showPending;

        // The text the terminal's box holds.
        private string _shown = string.Empty;

        internal CoreWebView2(WinForms.WebView2 owner)
        {
            _owner = owner;
            _view = owner.View;
            Settings = new CoreWebView2Settings(_view);
            _view.KeyPress += View_KeyPress;
            _view.GotFocus += (sender, e) => PostTerminalMessage("terminal.focused");
            _view.LostFocus += (sender, e) => PostTerminalMessage("terminal.blurred");
        }

        public CoreWebView2Settings Settings { get; }

        public event EventHandler<CoreWebView2ProcessFailedEventArgs> ProcessFailed;

        public event EventHandler<CoreWebView2NavigationCompletedEventArgs> NavigationCompleted;

        public event EventHandler<CoreWebView2DOMContentLoadedEventArgs> DOMContentLoaded;

        public event EventHandler<CoreWebView2WebMessageReceivedEventArgs> WebMessageReceived;

        /// <summary>
        /// The stand-in plays the mapped page itself and reads no file from the folder.
        /// </summary>
        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind accessKind)
        {
        }

        /// <summary>
        /// Opens the terminal page: a blank screen sized to the control, which reports
        /// "terminal.ready" with the columns and rows that fit once it has loaded.
        /// </summary>
        public void Navigate(string uri)
        {
            // The uri is ignored: any address opens the terminal page, where WebView2 would load
            // that address.
            _anchors.Clear();
            _view.Font = new Font(FontFamily.GenericMonospace, 10f);
            _view.BackColor = Color.Black;
            _view.ForeColor = Color.Gainsboro;
            _view.WordWrap = false;
            _view.AcceptsTab = true;
            Size grid = FittingGrid();
            _terminal = new TerminalScreen(grid.Width, grid.Height);
            _view.Text = _shown = string.Empty;
            Later(() =>
            {
                DOMContentLoaded?.Invoke(this, new CoreWebView2DOMContentLoadedEventArgs());
                PostToHost(new JObject { ["type"] = "terminal.ready", ["cols"] = _terminal.Cols, ["rows"] = _terminal.Rows });
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
            });
        }

        /// <summary>Shows the HTML as readable text.</summary>
        public void NavigateToString(string htmlContent)
        {
            _terminal = null;
            _view.WordWrap = true;
            _view.Lines = HtmlText.ToLines(htmlContent, _anchors);
            _view.SelectionStart = 0;
            _view.ScrollToCaret();
            Later(() =>
            {
                DOMContentLoaded?.Invoke(this, new CoreWebView2DOMContentLoadedEventArgs());
                NavigationCompleted?.Invoke(this, new CoreWebView2NavigationCompletedEventArgs());
            });
        }

        /// <summary>
        /// A message to the page. The terminal page takes "terminal.output" (text to show),
        /// "terminal.focus" (focus the terminal) and "terminal.clear" (a new session: clear the
        /// screen); it has nothing to do for the others.
        /// </summary>
        public void PostWebMessageAsJson(string webMessageAsJson)
        {
            if (_terminal == null)
            {
                return;
            }

            JObject message = JObject.Parse(webMessageAsJson);
            switch ((string)message["type"])
            {
                case "terminal.output":
                    _terminal.Write((string)message["data"] ?? string.Empty);
                    ShowTerminal();
                    break;
                case "terminal.focus":
                    _view.Focus();
                    break;
                case "terminal.clear":
                    _terminal = new TerminalScreen(_terminal.Cols, _terminal.Rows);
                    ShowTerminal();
                    break;
            }
        }

        /// <summary>
        /// Answers the scripts the callers run, as the page would: the terminal's screen reader
        /// (the rows of xterm's buffer from its top, or from the viewport's where the script adds
        /// viewportY, joined with '\n', and JSON.stringify'd where the script says so) and
        /// scrollIntoView of an element by id. Any other script is taken as returning nothing ("null").
        /// </summary>
        public Task<string> ExecuteScriptAsync(string javaScript)
        {
            if (javaScript.Contains("translateToString"))
            {
                string screen = _terminal == null ? string.Empty : string.Join("\n", _terminal.ReadRows(javaScript.Contains("viewportY") ? _terminal.ViewportY : 0));
                return Task.FromResult(JsonConvert.ToString(javaScript.Contains("JSON.stringify") ? JsonConvert.ToString(screen) : screen));
            }

            Match scroll = Regex.Match(javaScript, @"getElementById\('((?:[^'\\]|\\.)*)'\)\.scrollIntoView");
            int line;
            if (scroll.Success && _anchors.TryGetValue(Regex.Replace(scroll.Groups[1].Value, @"\\(.)", "$1"), out line))
            {
                // The start of the element's line: the character after the line-th line break.
                string text = _view.Text;
                int start = 0;
                for (int i = 0; i < line && start >= 0; i++)
                {
                    start = text.IndexOf('\n', start);
                    start = start < 0 ? -1 : start + 1;
                }
                if (start >= 0)
                {
                    _view.SelectionStart = start;
                    _view.SelectionLength = 0;
                    _view.ScrollToCaret();
                }
            }
            return Task.FromResult("null");
        }

        /// <summary>Writes the shown text to a PDF file.</summary>
        public Task<bool> PrintToPdfAsync(string resultFilePath)
        {
            // The result is fixed at true; in WebView2 a failed print gives false.
            PlainPdf.Write(resultFilePath, _view.Lines);
            return Task.FromResult(true);
        }

        internal void OnViewResized()
        {
            if (_terminal == null)
            {
                return;
            }

            Size grid = FittingGrid();
            if (grid.Width != _terminal.Cols || grid.Height != _terminal.Rows)
            {
                _terminal.Resize(grid.Width, grid.Height);
                ShowTerminal();
                PostToHost(new JObject { ["type"] = "terminal.resize", ["cols"] = grid.Width, ["rows"] = grid.Height });
            }
        }

        // What the user types goes to the session as the terminal would send it.
        private void View_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (_terminal == null)
            {
                return;
            }

            e.Handled = true;
            PostToHost(new JObject { ["type"] = "terminal.input", ["data"] = e.KeyChar == '\b' ? "\x7f" : e.KeyChar.ToString() });
        }

        private void PostTerminalMessage(string type)
        {
            if (_terminal != null)
            {
                PostToHost(new JObject { ["type"] = type });
            }
        }

        private void PostToHost(JObject message)
        {
            string json = message.ToString(Formatting.None);
            Later(() => WebMessageReceived?.Invoke(this, new CoreWebView2WebMessageReceivedEventArgs(json)));
        }

        // The page's messages and the navigation events reach the host later, on the UI thread.
        private void Later(Action action)
        {
            if (_owner.IsHandleCreated)
            {
                _owner.BeginInvoke(action);
            }
            else
            {
                // Before the control has a handle, the action runs inside the calling method, so
                // events can fire before Navigate returns; WebView2 raises them only after the
                // call returns.
                action();
            }
        }

        // The text box is redrawn once for the messages that came together (as xterm.js renders once
        // a frame), not for each chunk: setting all its lines costs milliseconds, and a program may
        // write one character at a time.
        private void ShowTerminal()
        {
            if (_showPending)
            {
                return;
            }

            _showPending = true;
            Later(() =>
            {
                _showPending = false;
                if (_terminal != null)
                {
                    // As xterm.js draws only what changed, only the text that differs from what the box
                    // holds is written: the lines gone from the top of the scrollback are cut, and the
                    // rest replaced from the first character that differs. Setting all of it costs more
                    // the longer the session.
                    string text = string.Join(Environment.NewLine, _terminal.Lines());
                    int cut = 0;
                    for (int dropped = _terminal.TakeDropped(); dropped > 0 && cut < _shown.Length; dropped--)
                    {
                        int end = _shown.IndexOf(Environment.NewLine, cut, StringComparison.Ordinal);
                        cut = end < 0 ? _shown.Length : end + Environment.NewLine.Length;
                    }
                    int same = 0;
                    while (cut + same < _shown.Length && same < text.Length && _shown[cut + same] == text[same])
                    {
                        same++;
                    }
                    if (cut > 0)
                    {
                        _view.Select(0, cut);
                        _view.SelectedText = string.Empty;
                    }
                    _view.Select(same, _shown.Length - cut - same);
                    _view.SelectedText = text.Substring(same);
                    _shown = text;
                    _view.SelectionStart = _view.TextLength;
                    _view.ScrollToCaret();
                }
            });
        }

        // The columns and rows of the monospace font that fit the control.
        private Size FittingGrid()
        {
            Size cell = TextRenderer.MeasureText(new string('M', 10), _view.Font, Size.Empty, TextFormatFlags.NoPadding);
            int width = _owner.ClientSize.Width - SystemInformation.VerticalScrollBarWidth;
            int cols = (int)(width * 10.0 / Math.Max(1, cell.Width));
            int rows = _owner.ClientSize.Height / Math.Max(1, _view.Font.Height);
            return new Size(Math.Max(1, cols), Math.Max(1, rows));
        }
    }
}
