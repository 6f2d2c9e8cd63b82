// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraEditors forms, BaseControl, LabelControl, SimpleButton, panels, split container,
// message and input boxes, file and folder dialogs. Only the members the project calls, doing
// their work with plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public class FormIconOptions
    {
        private readonly Form _form;
        private Image _image;

        internal FormIconOptions(Form form)
        {
            _form = form;
        }

        /// <summary>
        /// Stored only in this stub: the form's icon is set only through Image, while DevExpress
        /// also builds the icon from this SVG.
        /// </summary>
        public SvgImage SvgImage { get; set; }

        /// <summary>The form's icon, as an image.</summary>
        public Image Image
        {
            get => _image;
            set
            {
                _image = value;
                if (value != null)
                {
                    _form.Icon = Icon.FromHandle(new Bitmap(value, 32, 32).GetHicon());
                }
            }
        }
    }

    public class XtraForm : Form
    {
        public XtraForm()
        {
            IconOptions = new FormIconOptions(this);
        }

        public FormIconOptions IconOptions { get; }
    }

    public class XtraUserControl : UserControl
    {
    }

    public class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }

    /// <summary>A control with a plain tooltip or a super tip, shown for it and its inner controls.</summary>
    public class BaseControl : Control
    {
        private string _toolTip;
        private SuperToolTip _superTip;

        public string ToolTip
        {
            get => _toolTip;
            set
            {
                _toolTip = value;
                ApplyTip();
            }
        }

        public SuperToolTip SuperTip
        {
            get => _superTip;
            set
            {
                _superTip = value;
                ApplyTip();
            }
        }

        private static IEnumerable<Control> WithChildren(Control control)
        {
            return new[] { control }.Concat(control.Controls.Cast<Control>().SelectMany(WithChildren));
        }

        private void ApplyTip()
        {
            foreach (Control control in WithChildren(this))
            {
                if (_superTip != null)
                {
                    ToolTipController.Shared.SetSuperTip(control, _superTip);
                }
                else
                {
                    ToolTipController.Shared.SetToolTip(control, _toolTip);
                }
            }
        }
    }

    public enum LabelAutoSizeMode
    {
        Default,
        None,
        Horizontal,
        Vertical
    }

    public class LabelImageOptions
    {
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleLeft;
        /// <summary>
        /// Stored only in this stub: OnPaint draws only Image, while DevExpress draws the SVG image
        /// on the label.
        /// </summary>
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>
    /// A label drawn by itself: plain text laid out by Appearance.TextOptions, or, with
    /// AllowHtmlString, text with &lt;b&gt;, &lt;i&gt;, &lt;u&gt;, &lt;br&gt; and &lt;href=...&gt; links that raise HyperlinkClick.
    /// </summary>
    public class LabelControl : BaseControl
    {
        /// <summary>
        /// Only these five tags are recognised, so other DevExpress tags such as color or size
        /// match nothing and are drawn as literal text.
        /// </summary>
        private static readonly Regex HtmlTag = new Regex(@"<(/?)(b|i|u|br|href)(?:=([^>]*))?>", RegexOptions.IgnoreCase);
        private readonly List<KeyValuePair<Rectangle, string>> _links = new List<KeyValuePair<Rectangle, string>>();
        private LabelAutoSizeMode _autoSizeMode;
        private bool _allowHtmlString;

        public LabelControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.Selectable, false);
            TabStop = false;
            BackColor = Color.Transparent;
            Appearance.Changed += (s, e) =>
            {
                Appearance.ApplyTo(this);
                FitSize();
                Invalidate();
            };
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public LabelImageOptions ImageOptions { get; } = new LabelImageOptions();

        public LabelAutoSizeMode AutoSizeMode
        {
            get => _autoSizeMode;
            set
            {
                _autoSizeMode = value;
                FitSize();
            }
        }

        public bool AllowHtmlString
        {
            get => _allowHtmlString;
            set
            {
                _allowHtmlString = value;
                FitSize();
                Invalidate();
            }
        }

        public event HyperlinkClickEventHandler HyperlinkClick;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            FitSize();
            Invalidate();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            FitSize();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            if (_autoSizeMode == LabelAutoSizeMode.Vertical)
            {
                FitSize();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Image image = ImageOptions.Image;
            Rectangle bounds = TextBounds(ClientRectangle.Width - Padding.Horizontal);
            bounds.Height = ClientRectangle.Height - Padding.Vertical;
            if (image != null)
            {
                var imageBox = new Rectangle(Padding.Left, Padding.Top, ClientSize.Width - Padding.Horizontal, bounds.Height);
                e.Graphics.DrawImage(image, Align(imageBox, image.Size, ImageOptions.Alignment));
            }
            if (_allowHtmlString)
            {
                LayoutHtml(e.Graphics, bounds, true);
            }
            else
            {
                TextRenderer.DrawText(e.Graphics, Text, Font, bounds, ForeColor, PlainFlags());
            }
            base.OnPaint(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_links.Count > 0)
            {
                Cursor = _links.Any(l => l.Key.Contains(e.Location)) ? Cursors.Hand : Cursors.Default;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            foreach (var link in _links.Where(l => l.Key.Contains(e.Location)).Take(1))
            {
                HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs { Link = link.Value });
            }
        }

        /// <summary>Where the text goes: the client area less the padding and the width of a side image.</summary>
        private Rectangle TextBounds(int width)
        {
            var bounds = new Rectangle(Padding.Left, Padding.Top, width - SideImageWidth, int.MaxValue / 2);
            if ((ImageOptions.Alignment & (ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft)) != 0)
            {
                bounds.X += SideImageWidth;
            }
            return bounds;
        }

        /// <summary>The room an image beside the text takes (none for an image above or below it).</summary>
        private int SideImageWidth
        {
            get
            {
                bool centred = (ImageOptions.Alignment & (ContentAlignment.TopCenter | ContentAlignment.MiddleCenter | ContentAlignment.BottomCenter)) != 0;
                return ImageOptions.Image == null || centred ? 0 : ImageOptions.Image.Width + 4;
            }
        }

        private static Rectangle Align(Rectangle box, Size size, ContentAlignment alignment)
        {
            int bit = (int)Math.Log((int)alignment, 2);
            int column = bit % 4;
            int row = bit / 4;
            return new Rectangle(box.X + (box.Width - size.Width) * column / 2, box.Y + (box.Height - size.Height) * row / 2, size.Width, size.Height);
        }

        private bool Wraps => Appearance.TextOptions.WordWrap == WordWrap.Wrap || _autoSizeMode == LabelAutoSizeMode.Vertical;

        private TextFormatFlags PlainFlags()
        {
            var options = Appearance.TextOptions;
            var flags = TextFormatFlags.NoPrefix | (Wraps ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            flags |= options.HAlignment == HorzAlignment.Center ? TextFormatFlags.HorizontalCenter : options.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.Left;
            flags |= options.VAlignment == VertAlignment.Center ? TextFormatFlags.VerticalCenter : options.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.Top;
            if (options.Trimming == Trimming.EllipsisCharacter)
            {
                flags |= TextFormatFlags.EndEllipsis;
            }
            return flags;
        }

        /// <summary>Sizes the label to its text: its width and height (Default, Horizontal) or its height (Vertical).</summary>
        private void FitSize()
        {
            if (_autoSizeMode == LabelAutoSizeMode.None)
            {
                return;
            }
            bool vertical = _autoSizeMode == LabelAutoSizeMode.Vertical;
            Rectangle bounds = TextBounds(vertical ? Width - Padding.Horizontal : int.MaxValue / 2);
            Size text;
            if (_allowHtmlString)
            {
                using (var bitmap = new Bitmap(1, 1))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    text = LayoutHtml(g, bounds, false);
                }
            }
            else
            {
                text = TextRenderer.MeasureText(Text.Length == 0 ? " " : Text, Font, new Size(bounds.Width, int.MaxValue), PlainFlags() & ~TextFormatFlags.VerticalCenter & ~TextFormatFlags.Bottom);
            }
            int imageHeight = ImageOptions.Image?.Height ?? 0;
            int height = Math.Max(text.Height, imageHeight) + Padding.Vertical;
            Size = vertical ? new Size(Width, height) : new Size(text.Width + SideImageWidth + Padding.Horizontal, height);
        }

        /// <summary>Lays the HTML text out word by word in the bounds (wrapping when the label wraps); draws it when asked.</summary>
        private Size LayoutHtml(Graphics g, Rectangle bounds, bool draw)
        {
            if (draw)
            {
                _links.Clear();
            }
            bool bold = false, italic = false, underline = false;
            string link = null;
            int x = 0, y = 0, right = 0, lineHeight = Font.Height;
            string text = Text ?? string.Empty;
            int position = 0;
            foreach (Match tag in HtmlTag.Matches(text).Cast<Match>().Concat(new Match[] { null }))
            {
                string chunk = text.Substring(position, (tag?.Index ?? text.Length) - position);
                var style = (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0) | (underline || link != null ? FontStyle.Underline : 0);
                using (var font = new Font(Font, style))
                {
                    int space = TextRenderer.MeasureText(g, "a a", font, Size.Empty, TextFormatFlags.NoPadding).Width
                        - TextRenderer.MeasureText(g, "aa", font, Size.Empty, TextFormatFlags.NoPadding).Width;
                    string[] words = chunk.Replace("\r\n", "\n").Replace("\n", " \n ").Split(' ');
                    for (int i = 0; i < words.Length; i++)
                    {
                        if (words[i] == "\n")
                        {
                            x = 0;
                            y += lineHeight;
                            continue;
                        }
                        Size size = words[i].Length == 0 ? Size.Empty : TextRenderer.MeasureText(g, words[i], font, Size.Empty, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        if (Wraps && x > 0 && x + size.Width > bounds.Width)
                        {
                            x = 0;
                            y += lineHeight;
                        }
                        var box = new Rectangle(bounds.X + x, bounds.Y + y, size.Width, lineHeight);
                        if (draw && size.Width > 0)
                        {
                            TextRenderer.DrawText(g, words[i], font, box.Location, link != null ? Color.RoyalBlue : ForeColor, TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            if (link != null)
                            {
                                _links.Add(new KeyValuePair<Rectangle, string>(box, link));
                            }
                        }
                        x += size.Width + (i < words.Length - 1 ? space : 0);
                        right = Math.Max(right, x);
                    }
                }
                if (tag == null)
                {
                    break;
                }
                position = tag.Index + tag.Length;
                bool open = tag.Groups[1].Length == 0;
                switch (tag.Groups[2].Value.ToLowerInvariant())
                {
                    case "b":
                        bold = open;
                        break;
                    case "i":
                        italic = open;
                        break;
                    case "u":
                        underline = open;
                        break;
                    case "href":
                        link = open ? tag.Groups[3].Value.Trim('"', '\'') : null;
                        break;
                    default:
                        x = 0;
                        y += lineHeight;
                        break;
                }
            }
            return new Size(right, y + lineHeight);
        }
    }

    public enum ImageLocation
    {
        Default,
        TopLeft,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public class SimpleButtonImageOptions
    {
        public ImageLocation Location { get; set; }
        /// <summary>
        /// Stored only in this stub: OnPaint draws only Image, while DevExpress draws the SVG image
        /// on the button.
        /// </summary>
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public Image Image { get; set; }
    }

    /// <summary>A push button drawn by itself (ButtonRenderer, or its Appearance colours); usable as AcceptButton/CancelButton.</summary>
    public class SimpleButton : BaseControl, IButtonControl
    {
        private bool _isDefault;
        private bool _hot;
        private bool _pressed;

        public SimpleButton()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            Appearance.Changed += (s, e) =>
            {
                Appearance.ApplyTo(this);
                Invalidate();
            };
        }

        public DialogResult DialogResult { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        public DefaultBoolean AllowHtmlDraw { get; set; } = DefaultBoolean.Default;
        public SimpleButtonImageOptions ImageOptions { get; } = new SimpleButtonImageOptions();

        protected override Size DefaultSize => new Size(75, 23);

        public void NotifyDefault(bool value)
        {
            _isDefault = value;
            Invalidate();
        }

        public void PerformClick()
        {
            if (Enabled && Visible)
            {
                OnClick(EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            Form form = FindForm();
            if (form != null && DialogResult != DialogResult.None)
            {
                form.DialogResult = DialogResult;
            }
            base.OnClick(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            if (e.KeyCode == Keys.Space)
            {
                PerformClick();
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _hot = true;
            Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _hot = false;
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            _pressed = e.Button == MouseButtons.Left;
            Focus();
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            _pressed = false;
            Invalidate();
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Invalidate();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = ClientRectangle;
            if (Appearance.Options.UseBackColor)
            {
                using (var brush = new SolidBrush(_pressed ? ControlPaint.Dark(BackColor) : _hot ? ControlPaint.Light(BackColor) : BackColor))
                {
                    e.Graphics.FillRectangle(brush, rect);
                }
                ControlPaint.DrawBorder(e.Graphics, rect, ControlPaint.Dark(BackColor), ButtonBorderStyle.Solid);
            }
            else
            {
                var state = !Enabled ? System.Windows.Forms.VisualStyles.PushButtonState.Disabled
                    : _pressed ? System.Windows.Forms.VisualStyles.PushButtonState.Pressed
                    : _hot ? System.Windows.Forms.VisualStyles.PushButtonState.Hot
                    : _isDefault ? System.Windows.Forms.VisualStyles.PushButtonState.Default
                    : System.Windows.Forms.VisualStyles.PushButtonState.Normal;
                ButtonRenderer.DrawButton(e.Graphics, rect, state);
            }
            Rectangle content = Rectangle.Inflate(rect, -4, -3);
            content = new Rectangle(content.X + Padding.Left, content.Y + Padding.Top, content.Width - Padding.Horizontal, content.Height - Padding.Vertical);
            Image image = ImageOptions.Image;
            if (image != null)
            {
                bool top = ImageOptions.Location == ImageLocation.TopCenter || ImageOptions.Location == ImageLocation.TopLeft;
                var place = ImageOptions.Location == ImageLocation.TopCenter
                    ? new Point(content.X + (content.Width - image.Width) / 2, content.Y)
                    : top ? content.Location : new Point(content.X, content.Y + (content.Height - image.Height) / 2);
                e.Graphics.DrawImage(image, new Rectangle(place, image.Size));
                content = ImageOptions.Location == ImageLocation.TopCenter
                    ? new Rectangle(content.X, content.Y + image.Height + 2, content.Width, content.Height - image.Height - 2)
                    : new Rectangle(content.X + image.Width + 4, content.Y, content.Width - image.Width - 4, content.Height);
            }
            var options = Appearance.TextOptions;
            var flags = TextFormatFlags.EndEllipsis | (options.WordWrap == WordWrap.Wrap ? TextFormatFlags.WordBreak : TextFormatFlags.SingleLine);
            flags |= options.HAlignment == HorzAlignment.Near ? TextFormatFlags.Left : options.HAlignment == HorzAlignment.Far ? TextFormatFlags.Right : TextFormatFlags.HorizontalCenter;
            flags |= options.VAlignment == VertAlignment.Top ? TextFormatFlags.Top : options.VAlignment == VertAlignment.Bottom ? TextFormatFlags.Bottom : TextFormatFlags.VerticalCenter;
            string text = AllowHtmlDraw == DefaultBoolean.True ? Html.Strip(Text) : Text;
            TextRenderer.DrawText(e.Graphics, text, Font, content, Enabled ? ForeColor : SystemColors.GrayText, flags);
            if (Focused && ShowFocusCues)
            {
                ControlPaint.DrawFocusRectangle(e.Graphics, Rectangle.Inflate(rect, -3, -3));
            }
            base.OnPaint(e);
        }
    }

    /// <summary>A panel with a DevExpress border style (Simple = a single line, NoBorder = none).</summary>
    public class PanelControl : Panel, ISupportInitialize
    {
        private BorderStyles _borderStyle;

        public PanelControl()
        {
            BorderStyle = BorderStyles.Default;
        }

        public new BorderStyles BorderStyle
        {
            get => _borderStyle;
            set
            {
                _borderStyle = value;
                base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A panel with a caption bar showing its Text; children lay out below the caption.</summary>
    public class GroupControl : PanelControl
    {
        public GroupControl()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            AppearanceCaption.Changed += (s, e) =>
            {
                PerformLayout();
                Invalidate();
            };
        }

        public AppearanceObject AppearanceCaption { get; } = new AppearanceObject();

        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle rect = base.DisplayRectangle;
                return new Rectangle(rect.X, rect.Y + CaptionHeight, rect.Width, Math.Max(0, rect.Height - CaptionHeight));
            }
        }

        private Font CaptionFont => AppearanceCaption.Font ?? Font;

        private int CaptionHeight => CaptionFont.Height + 8;

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var caption = new Rectangle(0, 0, ClientSize.Width, CaptionHeight);
            using (var brush = new SolidBrush(ControlPaint.Light(SystemColors.ControlDark)))
            {
                e.Graphics.FillRectangle(brush, caption);
            }
            TextRenderer.DrawText(e.Graphics, Text, CaptionFont, Rectangle.Inflate(caption, -6, 0), AppearanceCaption.ForeColor.IsEmpty ? ForeColor : AppearanceCaption.ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            base.OnPaint(e);
        }
    }

    /// <summary>One side of a SplitContainerControl.</summary>
    public class SplitGroupPanel : PanelControl
    {
        public SplitGroupPanel()
        {
            BorderStyle = BorderStyles.NoBorder;
        }
    }

    /// <summary>Two panels with a splitter between them: side by side when Horizontal, else one above the other.</summary>
    public class SplitContainerControl : Control, ISupportInitialize
    {
        private readonly Splitter _splitter = new Splitter();
        private bool _horizontal = true;

        public SplitContainerControl()
        {
            Panel2.Dock = DockStyle.Fill;
            Controls.Add(Panel2);
            Controls.Add(_splitter);
            Controls.Add(Panel1);
            Horizontal = true;
            SplitterPosition = 150;
        }

        public SplitGroupPanel Panel1 { get; } = new SplitGroupPanel();
        public SplitGroupPanel Panel2 { get; } = new SplitGroupPanel();

        public bool Horizontal
        {
            get => _horizontal;
            set
            {
                int position = SplitterPosition;
                _horizontal = value;
                Panel1.Dock = _splitter.Dock = value ? DockStyle.Left : DockStyle.Top;
                SplitterPosition = position;
            }
        }

        /// <summary>The width (Horizontal) or height of Panel1.</summary>
        public int SplitterPosition
        {
            get => _horizontal ? Panel1.Width : Panel1.Height;
            set
            {
                if (_horizontal)
                {
                    Panel1.Width = value;
                }
                else
                {
                    Panel1.Height = value;
                }
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public enum SvgImageSizeMode
    {
        Clip,
        Stretch,
        Zoom,
        Squeeze
    }

    /// <summary>Shows a vector image (SvgImage holds no drawing here, so the box stays blank).</summary>
    public class SvgImageBox : Control
    {
        public SvgImage SvgImage { get; set; }
        public SvgImageSizeMode SizeMode { get; set; }
    }

    public static class XtraMessageBox
    {
        /// <summary>
        /// Every overload shows the standard Windows message box, while DevExpress shows its own
        /// skinned dialog.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption)
        {
            return MessageBox.Show(owner, text, caption);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon);
        }

        public static DialogResult Show(IWin32Window owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            return MessageBox.Show(owner, text, caption, buttons, icon, defaultButton);
        }
    }

    public static class XtraInputBox
    {
        /// <summary>Asks for one line of text in a small dialog; null when cancelled.</summary>
        public static string Show(IWin32Window owner, string caption, string prompt, string defaultResponse)
        {
            using (var form = new Form { Text = caption, FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(360, 110) })
            {
                var label = new Label { Text = prompt, Location = new Point(12, 12), AutoSize = true };
                var box = new TextBox { Text = defaultResponse ?? string.Empty, Location = new Point(12, 36), Width = 336 };
                var ok = new Button { Text = Localizer.Active.GetLocalizedString(StringId.OK), DialogResult = DialogResult.OK, Location = new Point(192, 72) };
                var cancel = new Button { Text = Localizer.Active.GetLocalizedString(StringId.Cancel), DialogResult = DialogResult.Cancel, Location = new Point(273, 72) };
                form.Controls.AddRange(new Control[] { label, box, ok, cancel });
                form.AcceptButton = ok;
                form.CancelButton = cancel;
                return form.ShowDialog(owner) == DialogResult.OK ? box.Text : null;
            }
        }
    }

    /// <summary>A WinForms common dialog behind a DevExpress dialog's name.</summary>
    public abstract class XtraCommonDialog<TDialog> : Component where TDialog : CommonDialog, new()
    {
        protected TDialog Dialog { get; } = new TDialog();

        public DialogResult ShowDialog(IWin32Window owner) => Dialog.ShowDialog(owner);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Dialog.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class XtraOpenFileDialog : XtraCommonDialog<OpenFileDialog>
    {
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value; }
    }

    public class XtraSaveFileDialog : XtraCommonDialog<SaveFileDialog>
    {
        public string Filter { get => Dialog.Filter; set => Dialog.Filter = value; }
        public string FileName { get => Dialog.FileName; set => Dialog.FileName = value; }
        public string DefaultExt { get => Dialog.DefaultExt; set => Dialog.DefaultExt = value; }
    }

    public class XtraFolderBrowserDialog : XtraCommonDialog<FolderBrowserDialog>
    {
        public string SelectedPath { get => Dialog.SelectedPath; set => Dialog.SelectedPath = value; }
    }
}
