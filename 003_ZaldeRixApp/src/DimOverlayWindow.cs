/*
 * Covers a screen rectangle with one solid colour at a fixed opacity, and takes no focus when
 * shown or clicked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Tours;

namespace TourOverlayWindows
{
    // Frameless, non-activating solid window used for the dim fill and border pieces.
    internal sealed class DimOverlayWindow : Form, ITourWindow
    {
        /// <summary>
        /// Tool window keeps it out of the taskbar and task switcher; no-activate keeps showing it
        /// from taking focus.
        /// </summary>
        private const int WsExToolWindow = 0x80;
        private const int WsExNoActivate = 0x8000000;
        private const int WmMouseActivate = 0x21;
        private const int MaNoActivate = 3;

        public DimOverlayWindow(Color color, double opacity)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            AutoScaleMode = AutoScaleMode.None;
            MinimumSize = Size.Empty;
            BackColor = color;
            // The caller picks the opacity, for example 0.45 for the dim fill.
            Opacity = opacity;
            Text = string.Empty;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= WsExNoActivate | WsExToolWindow;
                return createParams;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Answering MA_NOACTIVATE without calling the base handler stops a click on the
            // overlay from activating it, so the host window keeps focus.
            if (m.Msg == WmMouseActivate)
            {
                m.Result = new IntPtr(MaNoActivate);
                return;
            }
            base.WndProc(ref m);
        }
    }
}
