// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraBars (+ .Ribbon, .Localization, and the namespaces only named in using lines).
// Bar items show through ToolStripItems: each link of an item is one ToolStripItem, in the
// ribbon's caption strip (a MenuStrip), a popup menu (a ContextMenuStrip), a sub-menu or the
// status bar (a StatusStrip).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.Utils.Localization;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars
{
    public enum BarButtonStyle
    {
        Default,
        Check,
        DropDown,
        CheckDropDown
    }

    public enum BarItemLinkAlignment
    {
        Default,
        Left,
        Right
    }

    public class BarItemImageOptions
    {
        /// <summary>
        /// Stored only in this stub, so no link draws this image, while DevExpress shows the SVG on
        /// the item's links.
        /// </summary>
        public SvgImage SvgImage { get; set; }
    }

    public class BarItemAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
    }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
        public ItemClickEventArgs(BarItem item, BarItemLink link)
        {
            Item = item;
            Link = link;
        }

        public BarItem Item { get; }
        public BarItemLink Link { get; }
    }

    /// <summary>A command; each of its links shows it as a ToolStripItem and follows its changes.</summary>
    public class BarItem : Component
    {
        private readonly List<BarItemLink> _links = new List<BarItemLink>();
        private string _caption;
        private string _hint;
        private SuperToolTip _superTip;

        public BarItem()
        {
            ItemAppearance.Normal.Changed += (s, e) => ApplyAppearance(ItemAppearance.Normal);
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public BarItemImageOptions ImageOptions { get; } = new BarItemImageOptions();
        public BarItemAppearances ItemAppearance { get; } = new BarItemAppearances();
        public IEnumerable Links => _links;

        public string Caption
        {
            get => _caption;
            set
            {
                _caption = value;
                UpdateLinks();
            }
        }

        public string Hint
        {
            get => _hint;
            set
            {
                _hint = value;
                UpdateLinks();
            }
        }

        public SuperToolTip SuperTip
        {
            get => _superTip;
            set
            {
                _superTip = value;
                UpdateLinks();
            }
        }

        internal BarItemLink CreateLink()
        {
            var toolStripItem = CreateToolStripItem();
            var link = new BarItemLink(this, toolStripItem);
            toolStripItem.Click += (s, e) => OnClick(link);
            _links.Add(link);
            Update(toolStripItem);
            return link;
        }

        internal void RemoveLink(BarItemLink link) => _links.Remove(link);

        internal virtual ToolStripItem CreateToolStripItem() => new ToolStripMenuItem();

        /// <summary>Gives a link's ToolStripItem the item's current caption, tip and settings.</summary>
        internal virtual void Update(ToolStripItem toolStripItem)
        {
            toolStripItem.Text = Caption;
            // A super tip shows here only as the link's plain ToolTipText, while DevExpress draws
            // a rich super tooltip for it.
            toolStripItem.ToolTipText = SuperTip?.PlainText ?? Hint;
        }

        internal virtual void OnClick(BarItemLink link)
        {
        }

        protected void UpdateLinks()
        {
            foreach (var link in _links)
            {
                Update(link.ToolStripItem);
            }
        }

        protected void ApplyAppearance(AppearanceObject appearance)
        {
            foreach (var link in _links)
            {
                link.ToolStripItem.BackColor = appearance.Options.UseBackColor ? appearance.BackColor : Color.Empty;
                link.ToolStripItem.ForeColor = appearance.Options.UseForeColor ? appearance.ForeColor : Color.Empty;
            }
        }
    }

    /// <summary>One place where an item shows: its ToolStripItem.</summary>
    public class BarItemLink
    {
        internal BarItemLink(BarItem item, ToolStripItem toolStripItem)
        {
            Item = item;
            ToolStripItem = toolStripItem;
        }

        public BarItem Item { get; }

        public bool Visible => ToolStripItem.Available;

        /// <summary>Bounds in the strip that shows the link.</summary>
        public Rectangle Bounds => ToolStripItem.Owner == null ? Rectangle.Empty : ToolStripItem.Bounds;

        /// <summary>Bounds on the screen while the link is shown, empty otherwise.</summary>
        public Rectangle ScreenBounds => ToolStripItem.Owner != null && ToolStripItem.Owner.Visible && ToolStripItem.Visible
            ? ToolStripItem.Owner.RectangleToScreen(ToolStripItem.Bounds)
            : Rectangle.Empty;

        internal ToolStripItem ToolStripItem { get; }
    }

    /// <summary>The links shown in one strip or menu.</summary>
    public class BarItemLinkCollection : IEnumerable<BarItemLink>
    {
        private readonly ToolStripItemCollection _strip;
        private readonly List<BarItemLink> _links = new List<BarItemLink>();

        internal BarItemLinkCollection(ToolStripItemCollection strip)
        {
            _strip = strip;
        }

        public int Count => _links.Count;

        public BarItemLink this[int index] => _links[index];

        public BarItemLink Add(BarItem item)
        {
            var link = item.CreateLink();
            _links.Add(link);
            _strip.Add(link.ToolStripItem);
            return link;
        }

        public void Clear()
        {
            foreach (var link in _links)
            {
                link.Item.RemoveLink(link);
                _strip.Remove(link.ToolStripItem);
            }
            _links.Clear();
        }

        public IEnumerator<BarItemLink> GetEnumerator() => _links.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class BarItems : List<BarItem>
    {
        public BarItem this[string name] => Find(item => item.Name == name);
    }

    public class BarButtonItem : BarItem
    {
        private PopupMenu _dropDownControl;

        public event ItemClickEventHandler ItemClick;

        public bool ActAsDropDown { get; set; }
        public BarButtonStyle ButtonStyle { get; set; }

        /// <summary>The menu that opens from the button.</summary>
        public PopupMenu DropDownControl
        {
            get => _dropDownControl;
            set
            {
                _dropDownControl = value;
                UpdateLinks();
            }
        }

        internal override void Update(ToolStripItem toolStripItem)
        {
            base.Update(toolStripItem);
            if (DropDownControl != null && toolStripItem is ToolStripMenuItem menuItem)
            {
                menuItem.DropDown = DropDownControl.Menu;
            }
        }

        internal override void OnClick(BarItemLink link) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, link));
    }

    /// <summary>A sub-menu: its items show in a drop-down shared by its links.</summary>
    public class BarSubItem : BarItem
    {
        private readonly ToolStripDropDownMenu _dropDown = new ToolStripDropDownMenu();
        private readonly BarItemLinkCollection _itemLinks;

        public BarSubItem()
        {
            _itemLinks = new BarItemLinkCollection(_dropDown.Items);
        }

        public void ClearLinks() => _itemLinks.Clear();

        public BarItemLink AddItem(BarItem item) => _itemLinks.Add(item);

        internal override void Update(ToolStripItem toolStripItem)
        {
            base.Update(toolStripItem);
            ((ToolStripMenuItem)toolStripItem).DropDown = _dropDown;
        }
    }

    public class BarStaticItem : BarItem
    {
        private BarItemLinkAlignment _alignment;

        public BarStaticItem()
        {
            Appearance.Changed += (s, e) => ApplyAppearance(Appearance);
        }

        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public BarItemLinkAlignment Alignment
        {
            get => _alignment;
            set
            {
                _alignment = value;
                UpdateLinks();
            }
        }

        internal override ToolStripItem CreateToolStripItem() => new ToolStripStatusLabel();

        internal override void Update(ToolStripItem toolStripItem)
        {
            base.Update(toolStripItem);
            toolStripItem.Alignment = Alignment == BarItemLinkAlignment.Right ? ToolStripItemAlignment.Right : ToolStripItemAlignment.Left;
        }
    }

    /// <summary>A menu of skin names; a click applies the skin through UserLookAndFeel.Default.</summary>
    public class SkinDropDownButtonItem : BarItem
    {
        /// <summary>
        /// Only these fixed names are offered in this stub, while the DevExpress item lists the
        /// skins registered with the application.
        /// </summary>
        private static readonly string[] SkinNames = { "Basic", "WXI", "The Bezier", "Office 2019 Colorful", "Office 2019 Black" };

        public SkinDropDownButtonItem()
        {
            Caption = "Skin";
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var menuItem = new ToolStripMenuItem();
            foreach (var name in SkinNames)
            {
                menuItem.DropDownItems.Add(name, null, (s, e) => UserLookAndFeel.Default.SetSkinStyle(name));
            }
            return menuItem;
        }
    }

    /// <summary>A menu of palette names; a click applies the palette to the current skin.</summary>
    public class SkinPaletteDropDownButtonItem : BarItem
    {
        /// <summary>
        /// The same fixed names are offered whatever skin is current, while the DevExpress item
        /// lists the palettes of the current skin.
        /// </summary>
        private static readonly string[] PaletteNames = { "Freshness", "Clearness", "Sharpness", "Calmness", "Darkness" };

        public SkinPaletteDropDownButtonItem()
        {
            Caption = "Palette";
        }

        internal override ToolStripItem CreateToolStripItem()
        {
            var menuItem = new ToolStripMenuItem();
            foreach (var name in PaletteNames)
            {
                menuItem.DropDownItems.Add(name, null, (s, e) => UserLookAndFeel.Default.SetSkinStyle(UserLookAndFeel.Default.SkinName, name));
            }
            return menuItem;
        }
    }

    /// <summary>A context menu whose items are bar item links.</summary>
    public class PopupMenu : Component, ISupportInitialize
    {
        public PopupMenu()
        {
            ItemLinks = new BarItemLinkCollection(Menu.Items);
        }

        public PopupMenu(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public string Name { get; set; }
        public RibbonControl Ribbon { get; set; }
        public BarItemLinkCollection ItemLinks { get; }

        internal ContextMenuStrip Menu { get; } = new ContextMenuStrip();

        public void ClearLinks() => ItemLinks.Clear();

        public BarItemLink AddItem(BarItem item) => ItemLinks.Add(item);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Menu.Dispose();
            }
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class BarAndDockingController : Component, ISupportInitialize
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            container?.Add(this);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A toolbar; the project only translates its text.</summary>
    public class Bar : Component
    {
        public string Text { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonVisibility
    {
        Auto,
        Visible,
        Hidden
    }

    public class RibbonForm : DevExpress.XtraEditors.XtraForm
    {
        public RibbonControl Ribbon { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        /// <summary>
        /// Stored only in this stub: nothing hides or shows the ribbon when it changes, unlike
        /// DevExpress.
        /// </summary>
        public RibbonVisibility RibbonVisibility { get; set; }
    }

    public class ApplicationMenu : PopupMenu
    {
        public ApplicationMenu()
        {
        }

        public ApplicationMenu(IContainer container)
            : base(container)
        {
        }
    }

    public class RibbonBarManager
    {
        internal RibbonBarManager(BarItems items)
        {
            Items = items;
        }

        public BarItems Items { get; }
    }

    /// <summary>
    /// The ribbon's caption bar: a MenuStrip docked on top holding the application button (its
    /// drop-down is ApplicationButtonDropDownControl) and the CaptionBarItemLinks. The ribbon has no pages here.
    /// </summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        private readonly MenuStrip _strip = new MenuStrip { Dock = DockStyle.Fill, ShowItemToolTips = true };
        private readonly ToolStripMenuItem _applicationButton = new ToolStripMenuItem();
        private PopupMenu _applicationMenu;
        private DefaultBoolean _showApplicationButton = DefaultBoolean.Default;

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Height = _strip.PreferredSize.Height;
            _strip.Items.Add(_applicationButton);
            Controls.Add(_strip);
            CaptionBarItemLinks = new BarItemLinkCollection(_strip.Items);
            Manager = new RibbonBarManager(Items);
        }

        public BarItems Items { get; } = new BarItems();
        public BarItemLinkCollection CaptionBarItemLinks { get; }
        public RibbonBarManager Manager { get; }
        public BarButtonItem ExpandCollapseItem { get; } = new BarButtonItem();
        public BarButtonItem SearchEditItem { get; } = new BarButtonItem();
        public BarAndDockingController Controller { get; set; }
        public RibbonStatusBar StatusBar { get; set; }
        public int MaxItemId { get; set; }
        /// <summary>
        /// Stored only in this stub: no display options button appears in the caption strip
        /// whatever the value.
        /// </summary>
        public DefaultBoolean ShowDisplayOptionsMenuButton { get; set; }

        public string ApplicationButtonText
        {
            get => _applicationButton.Text;
            set => _applicationButton.Text = value;
        }

        public PopupMenu ApplicationButtonDropDownControl
        {
            get => _applicationMenu;
            set
            {
                _applicationMenu = value;
                _applicationButton.DropDown = value?.Menu;
            }
        }

        public DefaultBoolean ShowApplicationButton
        {
            get => _showApplicationButton;
            set
            {
                _showApplicationButton = value;
                _applicationButton.Available = value != DefaultBoolean.False;
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A StatusStrip whose items are bar item links; Right-aligned links go to its right end.</summary>
    public class RibbonStatusBar : StatusStrip
    {
        public RibbonStatusBar()
        {
            LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            SizingGrip = false;
            ItemLinks = new BarItemLinkCollection(Items);
        }

        public BarItemLinkCollection ItemLinks { get; }
        public RibbonControl Ribbon { get; set; }
    }

    /// <summary>A ribbon page; the project only translates its text.</summary>
    public class RibbonPage : Component
    {
        public string Text { get; set; }
    }

    /// <summary>A ribbon page group; the project only translates its text.</summary>
    public class RibbonPageGroup : Component
    {
        public string Text { get; set; }
    }
}

namespace DevExpress.XtraBars.Ribbon.ViewInfo
{
    /// <summary>Only here so that the namespace, named in a using line, exists.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace DevExpress.XtraBars.FluentDesignSystem
{
    /// <summary>Only here so that the namespace, named in a using line, exists.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace DevExpress.XtraBars.Localization
{
    /// <summary>
    /// Has no members in this stub, while the DevExpress enum names every localizable bar string.
    /// </summary>
    public enum BarString
    {
    }

    public class BarLocalizer : XtraLocalizer<BarString>
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();
    }
}
