/*
 * Displays either one still image or a sequence of GIF frames, and steps through the frames with a
 * Windows Forms timer. SetImage stores the still picture. SetGif decodes each frame into its own
 * Bitmap with a matching delay. Animate and StopAnimation switch which of the two OnPaint draws,
 * and DrawImage places it according to Mode. The loader, the timer handler and the painter share
 * the frame list, the delay list and the current index, and the two lists must stay the same
 * length. The control owns and disposes both sources.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using DrawingImage = System.Drawing.Image;

namespace ZaldeRix.App.CustomControls
{
    /// <summary>
    /// 图片显示方式
    /// </summary>
    public enum AnimatedImageDisplayMode
    {
        /// <summary>按原始尺寸正常显示（不缩放）</summary>
        Normal,
        /// <summary>拉伸填满整个控件，不保持比例</summary>
        Stretch,
        /// <summary>按原始尺寸居中显示</summary>
        Center,
        /// <summary>等比缩放适应控件，完整显示图片</summary>
        Zoom,
        /// <summary>铺满控件（裁剪溢出部分）</summary>
        Tile
    }

    /// <summary>
    /// 自定义控件：支持 GIF 动画和普通图片的显示与动画控制。
    /// 展示控件自身行为，不依赖任何业务字段。
    /// </summary>
    public sealed class AnimatedImageControl : Control
    {
        // ── 内部动画状态 ──────────────────────────────────────────────────
        private readonly List<Bitmap> _frames    = new List<Bitmap>();
        /// <summary>
        /// Runs parallel to _frames and is filled only from GetGifDelays, so every entry is at
        /// least 20 ms.
        /// </summary>
        private readonly List<int>    _delays    = new List<int>();   // ms，每帧下一帧的延迟时间
        /// <summary>
        /// Tick runs on the UI thread. The timer runs only in the Animating state with two or more
        /// frames loaded.
        /// </summary>
        private readonly Timer        _timer;
        /// <summary>
        /// Owned by the control: SetImage disposes the previous image, and Dispose disposes the
        /// last one.
        /// </summary>
        private DrawingImage          _staticImage;                    // 非动画时的静态图片

        // ── 动画播放状态 ──────────────────────────────────────────────────
        private enum AnimationState { Static, Animating }
        /// <summary>
        /// Selects the source that OnPaint and UpdateVisibility read; only Animate and
        /// StopAnimation change it.
        /// </summary>
        private AnimationState _animState = AnimationState.Static;
        /// <summary>
        /// Index into _frames, reset to 0 by SetGif and Animate.
        /// </summary>
        private int       _currentFrame;

        // ── 对外属性 ──────────────────────────────────────────────────────

        /// <summary>图片在控件内的显示方式</summary>
        private AnimatedImageDisplayMode _mode;
        /// <summary>
        /// Setting Mode does not repaint; the new layout shows at the next paint.
        /// </summary>
        public AnimatedImageDisplayMode Mode { get => _mode; set => _mode = value; }

        /// <summary>图片在控件内的对齐位置</summary>
        private AnimatedImagePosition _position;
        public AnimatedImagePosition Position { get => _position; set => _position = value; }

        // ── 构造 ──────────────────────────────────────────────────────────
        public AnimatedImageControl()
        {
            // ResizeRedraw repaints on every size change, which Stretch, Center, Zoom and Tile
            // need because their layout depends on Width and Height. Double buffering keeps frame
            // changes from flickering.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer,
                true);

            // Stays hidden until UpdateVisibility finds an image or frames for the active state.
            Visible = false;
            _timer = new Timer();
            _timer.Tick += _timer_Tick;
        }

        /// <summary>
        /// The timer is detached and stopped before the frames are disposed, so no later Tick
        /// advances over disposed bitmaps.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Tick -= _timer_Tick;
                _timer.Stop();
                _timer.Dispose();
                _staticImage?.Dispose();
                DisposeFrames();
            }
            base.Dispose(disposing);
        }

        // ── 绘制 ──────────────────────────────────────────────────────────
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Nothing is drawn when the still image is null, or when animating with no frames.
            DrawingImage img = _animState == AnimationState.Static
                ? _staticImage
                : (_frames.Count > 0 ? _frames[_currentFrame] : null);

            if (img == null) return;

            DrawImage(e.Graphics, img);
        }

        // ── 动画 Tick ─────────────────────────────────────────────────────
        private void _timer_Tick(object sender, EventArgs e)
        {
            if (_frames.Count == 0) return;

            // Wraps to the first frame: with 3 frames, index 2 becomes (2 + 1) % 3 = 0.
            _currentFrame = (_currentFrame + 1) % _frames.Count;
            // The interval is taken from the frame just made current, so each frame stays on
            // screen for its own delay.
            _timer.Interval = _delays[_currentFrame];
            Invalidate();
        }

        // ── 公共方法 ──────────────────────────────────────────────────────

        /// <summary>
        /// 设置静态图片并显示。
        /// <code>
        /// imageControl.SetImage(myBitmap);
        /// </code>
        /// </summary>
        public void SetImage(DrawingImage staticImage)
        {
            // The control takes ownership of the passed image; passing null removes the still
            // image.
            _staticImage?.Dispose();
            _staticImage = staticImage;

            // While animating, the image is only stored and appears after StopAnimation. In the
            // Static state, a null image hides the control.
            if (_animState == AnimationState.Static)
            {
                UpdateVisibility();
                Invalidate();
            }
        }

        /// <summary>
        /// 从文件路径加载 GIF 帧；若正在播放则从第一帧重新开始。
        /// <code>
        /// imageControl.SetGif(@"C:\Temp\loading.gif");
        /// </code>
        /// </summary>
        public void SetGif(string filePath)
        {
            // Old frames are released before reading, so an exception from reading or decoding
            // leaves the control without frames.
            DisposeFrames();

            // The whole file is read into memory, so the file is not held open while the image is
            // decoded.
            using (var src = DrawingImage.FromStream(new MemoryStream(File.ReadAllBytes(filePath))))
            {
                var frameCount = src.GetFrameCount(FrameDimension.Time);
                // An image that reports no time frames is still read as one frame.
                if (frameCount < 1) frameCount = 1;

                var gifDelays = GetGifDelays(src, frameCount);

                for (var i = 0; i < frameCount; i++)
                {
                    src.SelectActiveFrame(FrameDimension.Time, i);
                    // Each frame is copied into its own Bitmap so it stays usable after the source
                    // image is disposed.
                    _frames.Add(new Bitmap(src));
                    _delays.Add(gifDelays[i]);
                }
            }

            _currentFrame = 0;

            // In the Static state, the frames are only stored for a later Animate. While
            // animating, playback restarts at frame 0, and the timer runs again only with two or
            // more frames.
            if (_animState == AnimationState.Animating)
            {
                _timer.Stop();
                if (_frames.Count > 1)
                {
                    _timer.Interval = _delays[0];
                    _timer.Start();
                }
            }

            UpdateVisibility();
            Invalidate();
        }

        /// <summary>开始播放动画</summary>
        public void Animate()
        {
            // A second call does not restart playback.
            if (_animState == AnimationState.Animating) return;

            _animState = AnimationState.Animating;
            _currentFrame = 0;
            UpdateVisibility();

            // With no frames the control was just hidden; a single frame is shown without starting
            // the timer.
            if (_frames.Count > 1)
            {
                _timer.Interval = _delays[0];
                _timer.Start();
            }

            Invalidate();
        }

        /// <summary>停止动画，回退显示静态图片（未调用 SetImage 时则隐藏控件）</summary>
        public void StopAnimation()
        {
            // Frames stay loaded, so a later Animate replays them from frame 0.
            if (_animState == AnimationState.Static) return;

            _timer.Stop();
            _animState = AnimationState.Static;
            UpdateVisibility();
            Invalidate();
        }

        // ── 私有辅助 ──────────────────────────────────────────────────────

        /// <summary>根据当前状态更新控件可见性</summary>
        private void UpdateVisibility()
        {
            // Only the source of the current state counts, so frames loaded while Static do not
            // make the control visible.
            Visible = _animState == AnimationState.Static
                ? _staticImage != null
                : _frames.Count > 0;
        }

        /// <summary>根据 Mode 属性将 img 绘制到指定 Graphics。</summary>
        private void DrawImage(Graphics g, DrawingImage img)
        {
            switch (Mode)
            {
                case AnimatedImageDisplayMode.Stretch:
                    // 拉伸填满整个控件，不保持比例
                    g.DrawImage(img, ClientRectangle);
                    break;

                // Integer division centres the image: a 100-pixel-wide control and a 40-pixel
                // image give x = 30. An image larger than the control gets a negative offset.
                case AnimatedImageDisplayMode.Center:
                    // 按原始尺寸居中，超出部分被裁剪
                    g.DrawImage(img, new Rectangle(
                        (Width  - img.Width)  / 2,
                        (Height - img.Height) / 2,
                        img.Width, img.Height));
                    break;

                case AnimatedImageDisplayMode.Zoom:
                    // 等比缩放适应控件，完整显示图片
                    var ratio = Math.Min((float)Width / img.Width, (float)Height / img.Height);
                    // Sizes are truncated to whole pixels. For example, a 200×100 control and a
                    // 400×100 image give ratio min(0.5, 1.0) = 0.5, a 200×50 rectangle, and y =
                    // (100 - 50) / 2 = 25.
                    var newW  = (int)(img.Width  * ratio);
                    var newH  = (int)(img.Height * ratio);
                    g.DrawImage(img, new Rectangle(
                        (Width  - newW) / 2,
                        (Height - newH) / 2,
                        newW, newH));
                    break;

                // The brush repeats the image starting at the control's top-left corner.
                case AnimatedImageDisplayMode.Tile:
                    // 铺满控件（裁剪溢出部分）
                    using (var brush = new TextureBrush(img, System.Drawing.Drawing2D.WrapMode.Tile))
                        g.FillRectangle(brush, ClientRectangle);
                    break;

                default:
                    // Normal 或其他：按原始尺寸从左上角显示
                    int x = 0;
                    int y = 0;
                    g.DrawImage(img, x, y);
                    break;
            }
        }

        /// <summary>
        /// Both lists are cleared together so frame and delay indices stay aligned.
        /// </summary>
        private void DisposeFrames()
        {
            foreach (var f in _frames) f.Dispose();
            _frames.Clear();
            _delays.Clear();
        }

        /// <summary>
        /// 解析 GIF PropertyTagFrameDelay(0x5100) 的原始数据，返回每帧延迟 ms。
        /// 若解析失败则返回默认 100ms。
        /// </summary>
        private static int[] GetGifDelays(DrawingImage img, int frameCount)
        {
            // One entry per frame, indexed the same way as the frame loop in SetGif.
            var delays = new int[frameCount];

            byte[] rawDelays = null;
            try
            {
                // Any failure while reading the property falls back to no raw data, so every frame
                // gets the default delay.
                foreach (var id in img.PropertyIdList)
                    if (id == 0x5100) { rawDelays = img.GetPropertyItem(0x5100).Value; break; }
            }
            catch { rawDelays = null; }

            const int minDelay     = 20;  
            const int defaultDelay = 100; 

            for (var i = 0; i < frameCount; i++)
            {
                var ms = defaultDelay;
                // Frame i's delay is a 4-byte integer at offset i * 4; frames past the end of the
                // data keep the default.
                if (rawDelays != null && rawDelays.Length >= (i + 1) * 4)
                {
                    int raw = BitConverter.ToInt32(rawDelays, i * 4);
                    // Values up to 1 become 100 ms; others are multiplied by 10, so a raw 5 gives
                    // 50 ms.
                    ms = raw <= 1 ? defaultDelay : raw * 10;  // GIF 每帧延迟单位是 1/100 秒
                }
                // Every delay ends up at least 20 ms, which is always a valid positive
                // Timer.Interval; a raw 2 gives exactly 20 ms.
                delays[i] = Math.Max(minDelay, ms);
            }
            return delays;
        }
    }
}
