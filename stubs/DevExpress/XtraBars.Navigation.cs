// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraBars.Navigation (AccordionControl, the side-menu rails, over a vertical ToolStrip;
// TabPane, the Settings dialog's pages, over a TabControl). Only the members the project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;

namespace DevExpress.XtraBars.Navigation
{
    public enum ElementStyle
    {
        Group,
        Item
    }

    public enum AccordionControlViewType
    {
        Standard,
        HamburgerMenu
    }

    public enum AccordionControlState
    {
        Normal,
        Minimized
    }

    public enum HeaderElementType
    {
        Text,
        Image,
        HeaderControl,
        ContextButtons
    }

    public class HeaderElementInfo
    {
        public HeaderElementInfo(HeaderElementType type)
        {
            Type = type;
        }

        public HeaderElementType Type { get; }
    }

    public class AccordionOptionsMinimizing
    {
        internal event EventHandler Changed;

        private int _elementHeight = 40;

        /// <summary>
        /// AllowMinimizeMode and State are only stored here; in DevExpress a Minimized state
        /// collapses the control to a narrow strip.
        /// </summary>
        public DefaultBoolean AllowMinimizeMode { get; set; }
        public AccordionControlState State { get; set; }

        public int ElementHeight
        {
            get => _elementHeight;
            set
            {
                _elementHeight = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class AccordionElementImageOptions
    {
        public SvgImage SvgImage { get; set; }
    }

    public class AccordionControlElementCollection : List<AccordionControlElement>
    {
        internal event EventHandler Changed;

        public new void Add(AccordionControlElement element)
        {
            base.Add(element);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public new void AddRange(IEnumerable<AccordionControlElement> elements)
        {
            base.AddRange(elements);
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One entry of an accordion: a button of its rail, showing the initials of Text, with Hint or SuperTip as tooltip.</summary>
    public class AccordionControlElement : Component
    {
        private string _text = string.Empty;

        public AccordionControlElement()
        {
            Button.Click += (s, e) => Click?.Invoke(this, EventArgs.Empty);
            Button.MouseEnter += (s, e) => Button.ToolTipText = SuperTip != null ? SuperTip.PlainText : Hint;
        }

        public string Name { get; set; }
        public string Hint { get; set; }
        public SuperToolTip SuperTip { get; set; }
        public ElementStyle Style { get; set; }
        public AccordionElementImageOptions ImageOptions { get; } = new AccordionElementImageOptions();
        public List<HeaderElementInfo> HeaderTemplate { get; } = new List<HeaderElementInfo>();
        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public AccordionControl AccordionControl { get; internal set; }

        public string Text
        {
            get => _text;
            set
            {
                _text = value ?? string.Empty;
                // Unlike DevExpress, which draws an element's full text and its SvgImage, this
                // stub's button shows only the first letter of each space-separated word of Text
                // and never draws the image; for example, "Work Items" shows "WI".
                Button.Text = string.Concat(_text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(w => w[0]));
            }
        }

        public bool Enabled
        {
            get => Button.Enabled;
            set => Button.Enabled = value;
        }

        public bool IsVisible => AccordionControl != null && AccordionControl.Visible && Button.Visible;

        public event EventHandler Click;

        internal ToolStripButton Button { get; } = new ToolStripButton { AutoSize = false, AutoToolTip = false, DisplayStyle = ToolStripItemDisplayStyle.Text };
    }

    public class AccordionElementBaseViewInfo
    {
        internal AccordionElementBaseViewInfo(Rectangle headerBounds)
        {
            HeaderBounds = headerBounds;
        }

        public Rectangle HeaderBounds { get; }
    }

    public class AccordionControlViewInfo
    {
        private readonly AccordionControl _owner;

        internal AccordionControlViewInfo(AccordionControl owner)
        {
            _owner = owner;
        }

        /// <summary>The element's row, in the accordion's client coordinates (empty when it is not on the rail).</summary>
        public AccordionElementBaseViewInfo GetElementInfo(AccordionControlElement element)
        {
            return element.AccordionControl == _owner ? new AccordionElementBaseViewInfo(element.Button.Bounds) : null;
        }
    }

    /// <summary>A rail of element buttons (a vertical ToolStrip), each ElementHeight high.</summary>
    public class AccordionControl : Control, ISupportInitialize
    {
        private readonly ToolStrip _strip = new ToolStrip
        {
            Dock = DockStyle.Fill,
            LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow,
            GripStyle = ToolStripGripStyle.Hidden,
            RenderMode = ToolStripRenderMode.System,
            Padding = Padding.Empty,
            ShowItemToolTips = true
        };

        public AccordionControl()
        {
            Controls.Add(_strip);
            Elements.Changed += (s, e) => ShowElements();
            OptionsMinimizing.Changed += (s, e) => ShowElements();
        }

        public AccordionControlElementCollection Elements { get; } = new AccordionControlElementCollection();
        public AccordionOptionsMinimizing OptionsMinimizing { get; } = new AccordionOptionsMinimizing();
        /// <summary>
        /// ViewType and both expand-on-header-click options are stored but ignored by this stub,
        /// whereas DevExpress changes its layout and click behaviour by them.
        /// </summary>
        public AccordionControlViewType ViewType { get; set; }
        public bool ExpandGroupOnHeaderClick { get; set; }
        public bool ExpandItemOnHeaderClick { get; set; }

        public object GetViewInfo() => new AccordionControlViewInfo(this);

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ShowElements();
        }

        private void ShowElements()
        {
            _strip.Items.Clear();
            // Only top-level Elements become buttons here; children added to a group's Elements
            // are never shown, unlike DevExpress, which lists them under their group.
            foreach (var element in Elements)
            {
                element.AccordionControl = this;
                element.Button.Size = new Size(Math.Max(1, ClientSize.Width - 1), OptionsMinimizing.ElementHeight);
                _strip.Items.Add(element.Button);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A page of a TabPane (a TabPage whose tab shows Caption).</summary>
    public class NavigationPageBase : TabPage
    {
        public string Caption
        {
            get => Text;
            set => Text = value;
        }
    }

    public class TabNavigationPage : NavigationPageBase
    {
    }

    public class NavigationPageCollection : List<NavigationPageBase>
    {
        private readonly TabControl _owner;

        internal NavigationPageCollection(TabControl owner)
        {
            _owner = owner;
        }

        /// <summary>Adds the pages as tabs (a page already added to Controls keeps its tab).</summary>
        public new void AddRange(IEnumerable<NavigationPageBase> pages)
        {
            foreach (var page in pages)
            {
                Add(page);
                if (!_owner.TabPages.Contains(page))
                {
                    _owner.TabPages.Add(page);
                }
            }
        }
    }

    /// <summary>Pages with tab headers (a TabControl).</summary>
    public class TabPane : TabControl, ISupportInitialize
    {
        public TabPane()
        {
            Pages = new NavigationPageCollection(this);
        }

        public NavigationPageCollection Pages { get; }
        public Size RegularSize { get; set; }

        public NavigationPageBase SelectedPage
        {
            get => SelectedTab as NavigationPageBase;
            set => SelectedTab = value;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
