// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.Utils (+ .Svg, .Localization, .Controls), DevExpress.LookAndFeel, DevExpress.Skins,
// DevExpress.UserSkins. Only the members the project calls, doing their work with plain WinForms.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Svg;

namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True,
        False,
        Default
    }

    public enum HorzAlignment
    {
        Default,
        Near,
        Center,
        Far
    }

    public enum VertAlignment
    {
        Default,
        Top,
        Center,
        Bottom
    }

    public enum WordWrap
    {
        Default,
        Wrap,
        NoWrap
    }

    public enum Trimming
    {
        Default,
        None,
        EllipsisCharacter
    }

    public enum FormatType
    {
        None,
        Numeric,
        DateTime,
        Custom
    }

    public enum ToolTipType
    {
        Default,
        Standard,
        SuperTip
    }

    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class TextOptions
    {
        private HorzAlignment _hAlignment;
        private VertAlignment _vAlignment;
        private WordWrap _wordWrap;
        private Trimming _trimming;

        internal event EventHandler Changed;

        public HorzAlignment HAlignment { get => _hAlignment; set => Set(ref _hAlignment, value); }
        public VertAlignment VAlignment { get => _vAlignment; set => Set(ref _vAlignment, value); }
        public WordWrap WordWrap { get => _wordWrap; set => Set(ref _wordWrap, value); }
        public Trimming Trimming { get => _trimming; set => Set(ref _trimming, value); }

        private void Set<T>(ref T field, T value)
        {
            field = value;
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Colours, font and text layout of a control or element; the owner applies it on Changed.</summary>
    public class AppearanceObject
    {
        private Color _backColor;
        private Color _foreColor;
        private Font _font;

        public AppearanceObject()
        {
            TextOptions.Changed += (s, e) => Changed?.Invoke(this, EventArgs.Empty);
        }

        internal event EventHandler Changed;

        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();

        public Color BackColor
        {
            get => _backColor;
            set
            {
                _backColor = value;
                Options.UseBackColor = !value.IsEmpty;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public Color ForeColor
        {
            get => _foreColor;
            set
            {
                _foreColor = value;
                Options.UseForeColor = !value.IsEmpty;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        public Font Font
        {
            get => _font;
            set
            {
                _font = value;
                Options.UseFont = value != null;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>Gives the control the colours and font that are set.</summary>
        internal void ApplyTo(Control control)
        {
            if (!_backColor.IsEmpty)
            {
                control.BackColor = _backColor;
            }
            if (!_foreColor.IsEmpty)
            {
                control.ForeColor = _foreColor;
            }
            if (_font != null)
            {
                control.Font = _font;
            }
        }
    }

    public class ToolTipItemImageOptions
    {
        public Image Image { get; set; }
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public abstract class BaseToolTipItem
    {
        /// <summary>The line this item adds to a plain-text tooltip.</summary>
        internal virtual string PlainText => string.Empty;
    }

    public class ToolTipItem : BaseToolTipItem
    {
        public string Text { get; set; }
        public DefaultBoolean AllowHtmlText { get; set; } = DefaultBoolean.Default;
        public ToolTipItemImageOptions ImageOptions { get; } = new ToolTipItemImageOptions();

        internal override string PlainText => AllowHtmlText == DefaultBoolean.True ? Html.Strip(Text) : Text ?? string.Empty;
    }

    public class ToolTipTitleItem : ToolTipItem
    {
    }

    public class ToolTipSeparatorItem : BaseToolTipItem
    {
        internal override string PlainText => "――――――――";
    }

    public class ToolTipItemCollection : List<BaseToolTipItem>
    {
    }

    public class SuperToolTip
    {
        public ToolTipItemCollection Items { get; } = new ToolTipItemCollection();
        public Padding Padding { get; set; } = new Padding(4);
        public int MaxWidth { get; set; } = 300;

        /// <summary>The title, if any, and the other items as lines, for a WinForms ToolTip.</summary>
        internal string Title => (Items.FirstOrDefault() as ToolTipTitleItem)?.PlainText ?? string.Empty;

        internal string Body => string.Join(Environment.NewLine, Items.Where(i => i != Items.FirstOrDefault() || !(i is ToolTipTitleItem))
            .Select(i => i.PlainText).Where(t => t.Length > 0));

        internal string PlainText => string.Join(Environment.NewLine, new[] { Title, Body }.Where(t => t.Length > 0));
    }

    internal static class Html
    {
        /// <summary>Text without its HTML tags, for plain WinForms controls.</summary>
        internal static string Strip(string text) => text == null ? string.Empty : Regex.Replace(text, "<[^>]*>", string.Empty);
    }

    public class ToolTipControlInfo
    {
        /// <summary>What a tooltip shows for an object: the text, or the SuperTip when set.</summary>
        public ToolTipControlInfo(object obj, string text)
        {
            // The object argument is dropped in this stub. DevExpress keeps it as the info's
            // Object, which identifies the hovered element.
            Text = text;
        }

        public string Text { get; }
        public SuperToolTip SuperTip { get; set; }
    }

    public class ToolTipControllerShowEventArgs : EventArgs
    {
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control selectedControl)
        {
            SelectedControl = selectedControl;
        }

        public Control SelectedControl { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerBeforeShowEventHandler(object sender, ToolTipControllerShowEventArgs e);

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Shows super tips in a WinForms ToolTip: the title as ToolTipTitle, the other items as lines.</summary>
    public class ToolTipController : Component
    {
        private static ToolTipController _shared;
        private readonly ToolTip _toolTip = new ToolTip { ShowAlways = true };
        private readonly Dictionary<Control, object> _tips = new Dictionary<Control, object>();

        public ToolTipController()
        {
            _toolTip.Popup += (s, e) =>
            {
                var args = new ToolTipControllerShowEventArgs();
                BeforeShow?.Invoke(this, args);
                // Of the appearance a BeforeShow handler sets, only the back colour reaches the
                // WinForms ToolTip here. DevExpress also applies the fore colour and the font.
                if (args.Appearance.Options.UseBackColor)
                {
                    _toolTip.BackColor = args.Appearance.BackColor;
                }
            };
        }

        /// <summary>The controller that BaseControl and the bar, accordion and document items use.</summary>
        internal static ToolTipController Shared => _shared ?? (_shared = new ToolTipController());

        /// <summary>
        /// In this stub these four settings are stored but nothing reads them. DevExpress uses them
        /// to choose the tooltip kind, the popup delay, the hover behaviour and the rounded
        /// corners.
        /// </summary>
        public ToolTipType ToolTipType { get; set; }
        public int AutoPopDelay { get; set; }
        public bool KeepWhileHovered { get; set; }
        public bool Rounded { get; set; }

        public event ToolTipControllerBeforeShowEventHandler BeforeShow;
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        internal void SetSuperTip(Control control, SuperToolTip tip) => SetTip(control, tip);

        internal void SetToolTip(Control control, string text) => SetTip(control, text);

        internal SuperToolTip GetSuperTip(Control control) => _tips.TryGetValue(control, out var tip) ? tip as SuperToolTip : null;

        /// <summary>
        /// Asks GetActiveObjectInfo what to show for the hovered control and shows it there
        /// (for hosts such as the dock panels, which call it on MouseHover).
        /// </summary>
        internal void ShowFor(Control control)
        {
            var args = new ToolTipControllerGetActiveObjectInfoEventArgs(control);
            GetActiveObjectInfo?.Invoke(this, args);
            var tip = args.Info?.SuperTip;
            string text = tip != null ? tip.Body : args.Info?.Text;
            if (string.IsNullOrEmpty(text) && string.IsNullOrEmpty(tip?.Title))
            {
                return;
            }
            _toolTip.ToolTipTitle = tip?.Title ?? string.Empty;
            _toolTip.Show(string.IsNullOrEmpty(text) ? " " : text, control, control.PointToClient(Cursor.Position + new Size(12, 18)));
        }

        private void SetTip(Control control, object tip)
        {
            if (!_tips.ContainsKey(control))
            {
                control.MouseEnter += (s, e) => Refresh(control);
            }
            _tips[control] = tip;
            Refresh(control);
        }

        /// <summary>Gives the ToolTip the current texts of the control's tip (items may have been translated since).</summary>
        private void Refresh(Control control)
        {
            var superTip = _tips[control] as SuperToolTip;
            _toolTip.ToolTipTitle = superTip != null && superTip.Body.Length > 0 ? superTip.Title : string.Empty;
            _toolTip.SetToolTip(control, superTip == null ? _tips[control] as string : superTip.Body.Length > 0 ? superTip.Body : superTip.Title);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    public class DefaultToolTipController : Component
    {
        public DefaultToolTipController()
        {
        }

        public DefaultToolTipController(IContainer container)
        {
            container?.Add(this);
        }

        public ToolTipController DefaultController { get; } = new ToolTipController();

        public void SetSuperTip(Control control, SuperToolTip tip) => DefaultController.SetSuperTip(control, tip);

        public SuperToolTip GetSuperTip(Control control) => DefaultController.GetSuperTip(control);

        /// <summary>
        /// This does nothing in this stub. HTML tags are stripped only for ToolTipItems whose
        /// AllowHtmlText is True, and every tooltip shows plain text. DevExpress turns on HTML
        /// formatting in the control's tooltips.
        /// </summary>
        public void SetAllowHtmlText(Control control, DefaultBoolean value)
        {
        }
    }

    public delegate void HyperlinkClickEventHandler(object sender, HyperlinkClickEventArgs e);

    public class HyperlinkClickEventArgs : EventArgs
    {
        public string Link { get; set; }
    }

    public class SvgImageCollection : Component, ISupportInitialize
    {
        private readonly List<KeyValuePair<string, SvgImage>> _images = new List<KeyValuePair<string, SvgImage>>();

        public SvgImageCollection()
        {
        }

        public SvgImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>
        /// Images are only appended here, with no indexer or lookup by key. The DevExpress
        /// collection lets images be fetched by name or index.
        /// </summary>
        public void Add(string key, SvgImage image) => _images.Add(new KeyValuePair<string, SvgImage>(key, image));

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.Utils.Svg
{
    /// <summary>A vector image from the resources; nothing of it is read, so it holds nothing.</summary>
    [System.ComponentModel.TypeConverter(typeof(SvgImageConverter))]
    public class SvgImage
    {
    }

    /// <summary>Makes an <see cref="SvgImage"/> of the bytes a resource file holds for it.</summary>
    public class SvgImageConverter : System.ComponentModel.TypeConverter
    {
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(byte[]) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return value is byte[] ? new SvgImage() : base.ConvertFrom(context, culture, value);
        }
    }
}

namespace DevExpress.Utils.Localization
{
    /// <summary>Answers the library's UI strings; the default answer is the id's name.</summary>
    public class XtraLocalizer<T> where T : struct
    {
        public virtual string GetLocalizedString(T id) => id.ToString();
    }
}

namespace DevExpress.Utils.Controls
{
    public static class ImageHelper
    {
        /// <summary>A blank image of the size asked (SvgImage holds no drawing here).</summary>
        public static Image CreateImageFromSvgImage(SvgImage svgImage, Size size, UserLookAndFeel lookAndFeel)
        {
            return new Bitmap(Math.Max(1, size.Width), Math.Max(1, size.Height));
        }
    }
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Remembers the skin and palette it is given and raises StyleChanged; WinForms draws as it does.</summary>
    public class UserLookAndFeel
    {
        public static UserLookAndFeel Default { get; } = new UserLookAndFeel();

        public string SkinName { get; private set; } = "Basic";
        public string ActiveSvgPaletteName { get; private set; } = string.Empty;

        public event EventHandler StyleChanged;

        public void SetSkinStyle(string skinName) => SetSkinStyle(skinName, string.Empty);

        public void SetSkinStyle(string skinName, string paletteName)
        {
            SkinName = skinName;
            ActiveSvgPaletteName = paletteName ?? string.Empty;
            StyleChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.Skins
{
    public static class SkinManager
    {
        /// <summary>
        /// This is empty in this stub, so WinForms draws the title bars and borders. DevExpress's
        /// EnableFormSkins turns on skin painting of form title bars and borders.
        /// </summary>
        public static void EnableFormSkins()
        {
        }
    }

    public static class CommonColors
    {
        public const string Window = "Window";
        public const string DisabledText = "DisabledText";
    }

    public class SkinColors
    {
        /// <summary>The system colour of that name (Window, DisabledText...).</summary>
        public Color GetColor(string name)
        {
            return name == CommonColors.DisabledText ? SystemColors.GrayText : Color.FromName(name);
        }
    }

    public class Skin
    {
        public SkinColors Colors { get; } = new SkinColors();
    }

    public static class CommonSkins
    {
        /// <summary>
        /// The look and feel is ignored, and each call returns a new Skin whose colours are system
        /// colours by name. DevExpress returns the active skin with its own colour table.
        /// </summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => new Skin();
    }
}

namespace DevExpress.UserSkins
{
    public static class BonusSkins
    {
        /// <summary>
        /// This is empty in this stub. DevExpress registers the bonus skin set here, so those skin
        /// names can then be applied.
        /// </summary>
        public static void Register()
        {
        }
    }
}
