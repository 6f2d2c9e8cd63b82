/*
 * Draws a click hint around a tour target in a click-through, non-activating layered window, and
 * sends each frame to the screen as one per-pixel-alpha bitmap. ShowAt grows the target by
 * HaloMargin on every side to get the window bounds, and sets the mode. It starts or stops a timer
 * of about 30 ticks per second, and each tick and each ShowAt call Render. Render rebuilds the
 * target rectangle inside the window by taking the margin back off, paints either the pointer
 * animation or the info badge into a new bitmap, and Present copies that bitmap to the window.
 * Animation timing depends on animationStart, which is reset only when animation turns on.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZaldeRix.App.Tours;
using ZaldeRix.App.Windowing;
using Localization;

namespace TourOverlayWindows
{
    // Click-through layered window around the tour target: an animated click pointer with
    // pulsing rings, or a small info badge when not animating.
    internal sealed class CalloutHintWindow : Form, ITourWindow
    {
        /// <summary>
        /// Extra space on each side of the target. It is also the farthest a pulse ring grows, so
        /// each ring reaches the window edge just as it fades out.
        /// </summary>
        private const int HaloMargin = 30;
        /// <summary>
        /// Length of one animation cycle; AnimationPhase maps elapsed time onto 0..1 over this
        /// period.
        /// </summary>
        private const double PulsePeriodSeconds = 1.8;
        /// <summary>
        /// Extended window styles. Layered means the pixels come from UpdateLayeredWindow.
        /// Transparent lets mouse input pass to the windows below. Tool window keeps it out of the
        /// taskbar and task switcher. No-activate means showing it never takes focus.
        /// </summary>
        private const int WsExLayered = 0x80000;
        private const int WsExTransparent = 0x20;
        private const int WsExToolWindow = 0x80;
        private const int WsExNoActivate = 0x8000000;
        /// <summary>
        /// UpdateLayeredWindow flag and blend values: the source is drawn over what lies behind it,
        /// using each pixel's own alpha.
        /// </summary>
        private const int UlwAlpha = 2;
        private const byte AcSrcOver = 0;
        private const byte AcSrcAlpha = 1;

        private static readonly Color PointerColor = Color.FromArgb(240, 160, 32);
        private static readonly Color BadgeColor = Color.FromArgb(107, 140, 174);
        /// <summary>
        /// Arrow pointer outline in unscaled pixels, with its tip at the origin. DrawClickAnimation
        /// scales it by 1.25, so it spans about 15.6 by 25 pixels.
        /// </summary>
        private static readonly PointF[] CursorShape = new PointF[]
        {
            new PointF(0f, 0f),
            new PointF(0f, 17f),
            new PointF(4.5f, 13f),
            new PointF(7.5f, 20f),
            new PointF(10f, 19f),
            new PointF(7f, 12.5f),
            new PointF(12.5f, 12.5f)
        };

        /// <summary>
        /// A WinForms timer raises Tick on the UI thread that owns the form, so Render can touch
        /// the window directly.
        /// </summary>
        private readonly System.Windows.Forms.Timer animationTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Start of the current animation cycle. AnimationPhase reads it and ShowAt resets it.
        /// </summary>
        private DateTime animationStart = DateTime.UtcNow;
        /// <summary>
        /// Mode from the last ShowAt call: true draws the click animation, false the static badge.
        /// </summary>
        private bool animating;

        /// <summary>
        /// Native calls Present uses to hand the bitmap to the layered window.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "UpdateLayeredWindow", SetLastError = true)]
        private static extern bool UpdateLayeredWindow(IntPtr hwnd, IntPtr hdcDst, ref NativePoint pptDst, ref NativeSize psize, IntPtr hdcSrc, ref NativePoint pptSrc, int crKey, ref NativeBlend pblend, int dwFlags);

        [DllImport("user32.dll", EntryPoint = "GetDC")]
        private static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll", EntryPoint = "ReleaseDC")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("gdi32.dll", EntryPoint = "CreateCompatibleDC")]
        private static extern IntPtr CreateCompatibleDC(IntPtr hdc);

        [DllImport("gdi32.dll", EntryPoint = "DeleteDC")]
        private static extern bool DeleteDC(IntPtr hdc);

        [DllImport("gdi32.dll", EntryPoint = "SelectObject")]
        private static extern IntPtr SelectObject(IntPtr hdc, IntPtr obj);

        [DllImport("gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr obj);

        public CalloutHintWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            AutoScaleMode = AutoScaleMode.None;
            MinimumSize = Size.Empty;
            Text = string.Empty;
            // 33 ms gives about 30 renders per second while the timer runs.
            animationTimer.Interval = 33;
            animationTimer.Tick += OnAnimationTick;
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
                createParams.ExStyle |= WsExNoActivate | WsExLayered | WsExTransparent | WsExToolWindow;
                return createParams;
            }
        }

        public void ShowAt(Form owner, Rectangle target, bool animate)
        {
            // Example: a target at (100, 200) sized 80 by 24 gives bounds at (70, 170) sized 140
            // by 84.
            Rectangle bounds = Rectangle.Inflate(target, HaloMargin, HaloMargin);
            // The window is hidden before its owner changes, so the Show(owner) further down shows
            // it again under the new owner.
            if (Owner != owner)
            {
                if (Visible)
                {
                    Hide();
                }
                Owner = owner;
            }
            // The clock restarts only when animation goes from off to on, so repeated ShowAt calls
            // during an animation don't jump the pulse back to its start.
            if (animate && !animating)
            {
                animationStart = DateTime.UtcNow;
            }
            animating = animate;
            if (Bounds != bounds)
            {
                Bounds = bounds;
            }
            if (!Visible)
            {
                Show(owner);
            }
            WindowEnabler.EnsureEnabled(this);
            // The timer runs only in animated mode; the static badge is drawn once, by the Render
            // call below.
            if (animate)
            {
                if (!animationTimer.Enabled)
                {
                    animationTimer.Start();
                }
            }
            else
            {
                animationTimer.Stop();
            }
            // Draws at once, so the new position and mode appear without waiting for a tick.
            Render();
        }

        public void HideOverlay()
        {
            // The timer stops first so no later tick renders; Render would also return early once
            // the window is hidden.
            animationTimer.Stop();
            if (!IsDisposed && Visible)
            {
                Hide();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                animationTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void OnAnimationTick(object sender, EventArgs e)
        {
            Render();
        }

        private void Render()
        {
            // Present needs the window handle, and a Bitmap cannot be built with zero width or
            // height. So nothing is drawn until the window is created, shown and sized.
            if (IsDisposed || !IsHandleCreated || !Visible || Width <= 0 || Height <= 0)
            {
                return;
            }
            using (Bitmap bitmap = new Bitmap(Width, Height, PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.SmoothingMode = SmoothingMode.AntiAlias;
                    // The transparent clear leaves zero alpha wherever nothing is painted, so
                    // those pixels show what lies behind the window.
                    graphics.Clear(Color.Transparent);
                    // Reverses the inflate in ShowAt. A 140 by 84 window gives a target at (30,
                    // 30) sized 80 by 24, in window coordinates.
                    Rectangle target = new Rectangle(HaloMargin, HaloMargin, Width - 2 * HaloMargin, Height - 2 * HaloMargin);
                    if (animating)
                    {
                        DrawClickAnimation(graphics, target, AnimationPhase());
                    }
                    else
                    {
                        DrawInfoBadge(graphics, target);
                    }
                }
                Present(bitmap);
            }
        }

        private double AnimationPhase()
        {
            // Fraction of the current cycle. Example: 4.5 s after animationStart, 4.5 % 1.8 = 0.9,
            // and 0.9 / 1.8 = 0.5.
            return (DateTime.UtcNow - animationStart).TotalSeconds % PulsePeriodSeconds / PulsePeriodSeconds;
        }

        private static void DrawClickAnimation(Graphics graphics, Rectangle target, double phase)
        {
            // Two rings run half a cycle apart, so one is always partway through its growth.
            foreach (double offset in new double[] { 0d, 0.5 })
            {
                // Example at phase 0.3: the rings sit at 0.3 and 0.8. They grow by 9 and 24 pixels
                // with alpha 147 and 42, so each ring fades as it widens.
                double ringPhase = (phase + offset) % 1d;
                int grow = (int)Math.Round(ringPhase * HaloMargin);
                int ringAlpha = (int)Math.Round(210d * (1d - ringPhase));
                Rectangle ring = Rectangle.Inflate(target, grow, grow);
                using (Pen pen = new Pen(Color.FromArgb(ringAlpha, PointerColor), 3f))
                {
                    graphics.DrawRectangle(pen, ring);
                }
            }

            // The tip sits at the target's vertical middle. Horizontally it sits at the centre,
            // but no more than 160 px from the left edge. A 400-wide target puts it 160 px in; an
            // 80-wide target puts it 40 px in.
            PointF tip = new PointF(target.Left + Math.Min(target.Width / 2f, 160f), target.Top + target.Height / 2f);
            // The pointer slides in from 26 by 30 pixels down-right over the first 35% of the
            // cycle, with a cubic ease-out. Example: phase 0.175 gives approach 0.5, eased 0.875
            // and offsets 3.25 and 3.75.
            double approach = Math.Min(1d, phase / 0.35);
            double eased = 1d - Math.Pow(1d - approach, 3d);
            float offsetX = (float)((1d - eased) * 26d);
            float offsetY = (float)((1d - eased) * 30d);
            // Between phases 0.55 and 0.7 the pointer shrinks to 88% to show a press.
            float press = phase > 0.55 && phase < 0.7 ? 0.88f : 1f;
            // Fades in over the first 8% of the cycle and out over the last 8%. Phase 0.02 gives
            // fade 0.25 and alpha 64; the clamp keeps alpha in 0..255.
            double fade = phase < 0.08 ? phase / 0.08 : phase > 0.92 ? (1d - phase) / 0.08 : 1d;
            int alpha = (int)Math.Round(255d * Math.Max(0d, Math.Min(1d, fade)));

            // After the press starts, a ring spreads from the tip over the rest of the cycle. At
            // phase 0.79, ripple is 0.5, giving radius 13 and alpha 110.
            if (phase > 0.58)
            {
                double ripple = (phase - 0.58) / 0.42;
                float radius = (float)(4d + ripple * 18d);
                using (Pen pen = new Pen(Color.FromArgb((int)Math.Round(220d * (1d - ripple)), PointerColor), 2.5f))
                {
                    graphics.DrawEllipse(pen, tip.X - radius, tip.Y - radius, radius * 2f, radius * 2f);
                }
            }

            using (GraphicsPath cursor = new GraphicsPath())
            {
                PointF[] points = new PointF[CursorShape.Length];
                for (int i = 0; i < CursorShape.Length; i++)
                {
                    // Each vertex is scaled about the tip, then shifted by the slide-in offset.
                    points[i] = new PointF(tip.X + offsetX + CursorShape[i].X * 1.25f * press, tip.Y + offsetY + CursorShape[i].Y * 1.25f * press);
                }
                cursor.AddPolygon(points);

                // The shadow is the same outline moved 1.8 px down-right at a quarter of the
                // pointer's alpha. It is painted before the fill so the pointer covers it.
                using (Matrix shift = new Matrix())
                {
                    shift.Translate(1.8f, 1.8f);
                    using (GraphicsPath shadow = (GraphicsPath)cursor.Clone())
                    {
                        shadow.Transform(shift);
                        using (SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(alpha / 4, Color.Black)))
                        {
                            graphics.FillPath(shadowBrush, shadow);
                        }
                    }
                }

                using (SolidBrush fill = new SolidBrush(Color.FromArgb(alpha, Color.White)))
                {
                    graphics.FillPath(fill, cursor);
                }
                using (Pen outline = new Pen(Color.FromArgb(alpha, Color.FromArgb(30, 30, 30)), 1.3f))
                {
                    outline.LineJoin = LineJoin.Round;
                    graphics.DrawPath(outline, cursor);
                }
            }
        }

        private static void DrawInfoBadge(Graphics graphics, Rectangle target)
        {
            // An 18 px circle centred on the target's top-right corner, so part of it lies in the
            // margin.
            Rectangle badge = new Rectangle(target.Right - 9, target.Top - 9, 18, 18);
            using (SolidBrush brush = new SolidBrush(BadgeColor))
            {
                graphics.FillEllipse(brush, badge);
            }
            using (Pen pen = new Pen(Color.White, 1.5f))
            {
                graphics.DrawEllipse(pen, badge);
            }
            graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // Font and text come from the string table. The text box is raised half a pixel inside
            // the circle.
            using (Font font = new Font(StringTable.GetString476(), 10.5f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                graphics.DrawString(StringTable.GetString477(), font, Brushes.White, new RectangleF(badge.Left, badge.Top - 0.5f, badge.Width, badge.Height), format);
            }
        }

        private void Present(Bitmap bitmap)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                // No layered windows outside Windows: the picture is the window's background,
                // its transparent pixels keyed out.
                BackColor = TransparencyKey = Color.Magenta;
                BackgroundImage?.Dispose();
                BackgroundImage = new Bitmap(bitmap);
                return;
            }
            // A memory DC compatible with the screen holds the bitmap while UpdateLayeredWindow
            // copies it. The destination is the form's current Left and Top.
            IntPtr screenDc = GetDC(IntPtr.Zero);
            IntPtr memoryDc = CreateCompatibleDC(screenDc);
            IntPtr hBitmap = IntPtr.Zero;
            IntPtr previousBitmap = IntPtr.Zero;
            try
            {
                // A GDI bitmap copy of the ARGB image, made with a fully transparent background
                // colour; the finally block deletes it.
                hBitmap = bitmap.GetHbitmap(Color.FromArgb(0));
                previousBitmap = SelectObject(memoryDc, hBitmap);
                NativeSize size = new NativeSize { Width = bitmap.Width, Height = bitmap.Height };
                NativePoint source = new NativePoint { X = 0, Y = 0 };
                NativePoint destination = new NativePoint { X = Left, Y = Top };
                // Constant alpha 255 leaves each pixel's own alpha in control.
                NativeBlend blend = new NativeBlend { BlendOp = AcSrcOver, BlendFlags = 0, SourceConstantAlpha = 255, AlphaFormat = AcSrcAlpha };
                UpdateLayeredWindow(Handle, screenDc, ref destination, ref size, memoryDc, ref source, 0, ref blend, UlwAlpha);
            }
            finally
            {
                // The previous bitmap is selected back before the GDI bitmap is deleted. Then the
                // memory DC is deleted and the screen DC released, even when an earlier step
                // throws.
                if (previousBitmap != IntPtr.Zero)
                {
                    SelectObject(memoryDc, previousBitmap);
                }
                if (hBitmap != IntPtr.Zero)
                {
                    DeleteObject(hBitmap);
                }
                DeleteDC(memoryDc);
                ReleaseDC(IntPtr.Zero, screenDc);
            }
        }

        /// <summary>
        /// Same layout as the native POINT and SIZE: two 32-bit integers in order, the default
        /// layout for C# structs.
        /// </summary>
        private struct NativePoint
        {
            public int X;
            public int Y;
        }

        private struct NativeSize
        {
            public int Width;
            public int Height;
        }

        /// <summary>
        /// Four single bytes, matching the native blend-function structure passed to
        /// UpdateLayeredWindow.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        private struct NativeBlend
        {
            public byte BlendOp;
            public byte BlendFlags;
            public byte SourceConstantAlpha;
            public byte AlphaFormat;
        }
    }
}
