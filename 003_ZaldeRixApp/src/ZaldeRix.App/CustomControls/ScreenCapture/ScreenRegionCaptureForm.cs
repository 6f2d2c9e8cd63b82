/*
 * Captures a screen rectangle that the user picks by dragging with the left mouse button.
 * CaptureRegion builds the form, whose constructor copies the whole virtual desktop into a bitmap
 * before the overlay appears. It then shows the form modally and returns the cropped bitmap. Mouse
 * events record the drag start and the pointer, and Paint redraws the frozen snapshot dimmed, with
 * a crosshair or a selection outline. Mouse-up, Escape or losing the foreground closes the form.
 * The snapshot is disposed on close, and the returned bitmap belongs to the caller.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Localization;

namespace ZaldeRix.App.CustomControls.ScreenCapture
{
    /// <summary>
    /// Fullscreen overlay that lets the user drag out a rectangle over a snapshot of the whole
    /// virtual screen and returns the selected pixels.
    /// </summary>
    public class ScreenRegionCaptureForm : Form
    {
        /// <summary>
        /// Frozen copy of the virtual screen. Its pixel 0,0 is the virtual screen's top-left, which
        /// can have negative coordinates with several monitors.
        /// </summary>
        private readonly Bitmap _screenCapture;
        /// <summary>
        /// Null until the left button goes down; Paint and MouseUp use it to tell a drag from plain
        /// pointer movement.
        /// </summary>
        private Point? _dragStart;
        private Point _mousePosition;
        private Bitmap _capturedImage;
        /// <summary>
        /// Set before every Close so a later Deactivate leaves the result alone.
        /// </summary>
        private bool _finished;
        private System.ComponentModel.IContainer components = null;

        private ScreenRegionCaptureForm()
        {
            InitializeComponent();
            DoubleBuffered = true;

            Rectangle virtualScreen = SystemInformation.VirtualScreen;
            _screenCapture = new Bitmap(virtualScreen.Width, virtualScreen.Height);
            using (Graphics graphics = Graphics.FromImage(_screenCapture))
            {
                // Taken before the form is shown, so the overlay never appears in the image.
                graphics.CopyFromScreen(virtualScreen.Location, Point.Empty, virtualScreen.Size);
            }

            // Covering exactly the virtual screen makes client coordinates index snapshot pixels
            // one to one.
            Bounds = virtualScreen;
        }

        /// <summary>
        /// Shows the fullscreen overlay and blocks until the user drags out a region (left-click) or
        /// cancels (Esc / focus loss), returning that region's pixels, or null on cancel.
        /// </summary>
        public static Bitmap CaptureRegion()
        {
            using (ScreenRegionCaptureForm form = new ScreenRegionCaptureForm())
            {
                form.ShowDialog();
                // Read after ShowDialog returns but before the using block disposes the form.
                return form._capturedImage;
            }
        }

        private void CaptureForm_MouseMove(object sender, MouseEventArgs e)
        {
            _mousePosition = e.Location;
            Invalidate();
        }

        private void CaptureForm_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                _dragStart = e.Location;
            }
        }

        private void CaptureForm_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !_dragStart.HasValue)
            {
                return;
            }

            Rectangle region = GetSelectionRect(_dragStart.Value, e.Location);
            // A click without dragging gives zero width or height, so no image is made and the
            // form closes, returning null.
            if (region.Width > 0 && region.Height > 0)
            {
                _capturedImage = new Bitmap(region.Width, region.Height);
                using (Graphics graphics = Graphics.FromImage(_capturedImage))
                {
                    // Copies from the snapshot, not the live screen, so the dimming and outline
                    // are not captured.
                    graphics.DrawImage(_screenCapture, new Rectangle(0, 0, region.Width, region.Height),
                        region, GraphicsUnit.Pixel);
                }
            }

            _finished = true;
            Close();
        }

        private void CaptureForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                _capturedImage = null;
                _finished = true;
                Close();
            }
        }

        /// <summary>
        /// On Windows NT, the real foreground window handle is compared with this form's handle; on
        /// other platforms ActiveForm is used.
        /// </summary>
        private void CaptureForm_Deactivate(object sender, EventArgs e)
        {
            // Only cancel when another window has actually become the foreground window.
            if (_finished || (Environment.OSVersion.Platform == PlatformID.Win32NT ? GetForegroundWindow() == Handle : ActiveForm == this))
            {
                return;
            }
            _capturedImage = null;
            _finished = true;
            Close();
        }

        private void CaptureForm_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.DrawImage(_screenCapture, Point.Empty);

            using (SolidBrush dimmer = new SolidBrush(Color.FromArgb(120, Color.Black)))
            {
                e.Graphics.FillRectangle(dimmer, ClientRectangle);
            }

            if (!_dragStart.HasValue)
            {
                using (Pen guidePen = new Pen(Color.White, 1))
                {
                    e.Graphics.DrawLine(guidePen, _mousePosition.X, 0, _mousePosition.X, ClientSize.Height);
                    e.Graphics.DrawLine(guidePen, 0, _mousePosition.Y, ClientSize.Width, _mousePosition.Y);
                }
            }
            else
            {
                // _mousePosition holds the last MouseMove location, so the outline follows the
                // pointer during a drag.
                Rectangle selection = GetSelectionRect(_dragStart.Value, _mousePosition);
                using (Pen selectionPen = new Pen(Color.DeepSkyBlue, 2))
                {
                    e.Graphics.DrawRectangle(selectionPen, selection);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _screenCapture?.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Normalizes any drag direction: a start of 50,80 and an end of 10,100 give x 10, y 80,
        /// width 40 and height 20.
        /// </summary>
        private static Rectangle GetSelectionRect(Point start, Point end)
        {
            int x = Math.Min(start.X, end.X);
            int y = Math.Min(start.Y, end.Y);
            int width = Math.Abs(start.X - end.X);
            int height = Math.Abs(start.Y - end.Y);
            return new Rectangle(x, y, width, height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScreenRegionCaptureForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Black;
            this.Cursor = Cursors.Cross;
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = StringTable.GetString281();
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = StringTable.GetString281();
            this.TopMost = true;
            this.KeyDown += new KeyEventHandler(this.CaptureForm_KeyDown);
            this.MouseDown += new MouseEventHandler(this.CaptureForm_MouseDown);
            this.MouseMove += new MouseEventHandler(this.CaptureForm_MouseMove);
            this.MouseUp += new MouseEventHandler(this.CaptureForm_MouseUp);
            this.Paint += new PaintEventHandler(this.CaptureForm_Paint);
            this.Deactivate += new EventHandler(this.CaptureForm_Deactivate);
            this.ResumeLayout(false);
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
    }
}
