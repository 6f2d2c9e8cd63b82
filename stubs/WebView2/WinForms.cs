// Stand-in for Microsoft.Web.WebView2.WinForms (the WebView2 control), written from the project's
// callers: XtermTerminalControl, MarkdownViewControl and MarkdownViewerDocument. The browser engine
// is missing here, so the control is a read-only text box: CoreWebView2 shows in it the HTML it is
// given as readable text, or plays the terminal page (see CoreWebView2).
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    /// <summary>Settings for the creation of the browser; the project only assigns null.</summary>
    public class CoreWebView2CreationProperties
    {
    }

    public class WebView2 : Control, ISupportInitialize
    {
        private readonly TextBox _view;

        public WebView2()
        {
            _view = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                BorderStyle = BorderStyle.None,
                BackColor = Color.White
            };
            Controls.Add(_view);
        }

        /// <summary>Null until <see cref="EnsureCoreWebView2Async"/> has run, as with the real control.</summary>
        [Browsable(false)]
        public CoreWebView2 CoreWebView2 { get; private set; }

        public bool AllowExternalDrop { get; set; } = true;

        public CoreWebView2CreationProperties CreationProperties { get; set; }

        public Color DefaultBackgroundColor
        {
            get { return _view.BackColor; }
            set { _view.BackColor = value; }
        }

        public double ZoomFactor { get; set; } = 1.0;

        /// <summary>The text box that shows the page.</summary>
        internal TextBox View
        {
            get { return _view; }
        }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null)
            {
                CoreWebView2 = new CoreWebView2(this);
            }
            return Task.CompletedTask;
        }

        protected override void OnGotFocus(System.EventArgs e)
        {
            base.OnGotFocus(e);
            _view.Focus();
        }

        /// <summary>Places the text box by hand: Mono keeps a docked multi-line TextBox at one line's height inside a plain Control.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            _view.Bounds = ClientRectangle;
        }

        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            CoreWebView2?.OnViewResized();
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
