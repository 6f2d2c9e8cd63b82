/*
 * Paints the panel's background as a top-to-bottom colour gradient instead of a flat fill.
 * Changing either end colour repaints it, and child controls draw over the gradient as usual.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ZaldeRix.App.CustomControls
{
    /// <summary>
    /// The coloured header strip of the side panels: a vertical gradient from
    /// <see cref="GradientTop"/> to <see cref="GradientBottom"/> behind its child controls.
    /// </summary>
    public class GradientHeaderPanel : Panel
    {
        private Color _gradientTop = SystemColors.ControlDark;
        private Color _gradientBottom = SystemColors.ControlDarkDark;

        public GradientHeaderPanel()
        {
            DoubleBuffered = true;
            // Repaints the whole panel on every resize, so the gradient stretches over the new
            // height instead of filling only the newly exposed strip.
            ResizeRedraw = true;
        }

        public Color GradientTop
        {
            get => _gradientTop;
            set
            {
                _gradientTop = value;
                Invalidate();
            }
        }

        public Color GradientBottom
        {
            get => _gradientBottom;
            set
            {
                _gradientBottom = value;
                Invalidate();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // A collapsed panel skips painting, because a gradient brush cannot be built over an
            // empty rectangle.
            if (Width <= 0 || Height <= 0)
            {
                return;
            }
            using (var brush = new LinearGradientBrush(ClientRectangle, _gradientTop, _gradientBottom, LinearGradientMode.Vertical))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
        }
    }
}
