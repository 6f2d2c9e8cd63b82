/*
 * Shows Markdown, converted to HTML, or raw HTML in a WebView2 browser that fills the control. The
 * browser core is created asynchronously once the control loads outside the designer. Content set
 * before that finishes is held and shown when it does, and only the latest such content is kept.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Forms;
using ZaldeRix.Core.Markdown;
using Microsoft.Web.WebView2.WinForms;

namespace ZaldeRix.App.CustomControls.Markdown
{
    public class MarkdownViewControl : UserControl
    {
        private IContainer components;
        private WebView2 webView2;

        private bool _initialized;
        /// <summary>
        /// Content waiting for the browser core; a later call overwrites it, and null means nothing
        /// is waiting.
        /// </summary>
        private string _pendingHtml;

        public MarkdownViewControl()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (DesignMode)
                return;

            // The task is discarded so loading does not wait for the browser to start.
            _ = InitializeAsync();
        }

        public void SetMarkdown(string markdown)
        {
            string html = MarkdownRenderer.RenderToHtml(markdown ?? string.Empty);
            SetHtml(html);
        }

        public void SetHtml(string html)
        {
            html = html ?? string.Empty;

            if (_initialized && webView2.CoreWebView2 != null)
                webView2.CoreWebView2.NavigateToString(html);
            else
                _pendingHtml = html;
        }

        private async Task InitializeAsync()
        {
            try
            {
                var environment = await Windowing.Program.GetWebViewEnvironmentAsync();

                await webView2.EnsureCoreWebView2Async(environment);
            }
            catch
            {
                // On failure _initialized stays false, so later content is only stored, never
                // shown.
                return;
            }

            _initialized = true;

            // Shows whatever arrived before initialization finished, then clears it so it is not
            // shown twice.
            if (_pendingHtml != null)
            {
                webView2.CoreWebView2.NavigateToString(_pendingHtml);
                _pendingHtml = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.webView2 = new WebView2();
            ((System.ComponentModel.ISupportInitialize)(this.webView2)).BeginInit();
            this.SuspendLayout();

            this.webView2.Dock = DockStyle.Fill;
            this.webView2.Location = new System.Drawing.Point(0, 0);
            this.webView2.Name = global::Localization.StringTable.GetString220();
            this.webView2.Size = new System.Drawing.Size(400, 300);
            this.webView2.TabIndex = 0;

            this.Controls.Add(this.webView2);
            this.Name = global::Localization.StringTable.GetString222();
            this.Size = new System.Drawing.Size(400, 300);

            ((System.ComponentModel.ISupportInitialize)(this.webView2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
