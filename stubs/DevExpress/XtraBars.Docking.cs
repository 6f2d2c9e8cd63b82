// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraBars.Docking and DevExpress.XtraBars.Docking2010 (+ .Views, .Views.Tabbed).
// A DockPanel is a Panel docked left or right in the manager's Form, with a caption strip, a
// close button and a Splitter; a TabbedView is a TabControl filling the DocumentManager's
// ContainerControl, each document's control a real child of its TabPage.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Ribbon;

namespace DevExpress.XtraBars.Docking
{
    public enum DockingStyle
    {
        Float,
        Top,
        Bottom,
        Left,
        Right,
        Fill
    }

    public enum DockVisibility
    {
        Visible,
        Hidden,
        AutoHide
    }

    public class DockPanelImageOptions
    {
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    /// <summary>Adds DockPanels to the sides of its Form (the host control).</summary>
    public class DockManager : Component, ISupportInitialize
    {
        private readonly List<DockPanel> _panels = new List<DockPanel>();
        private DockPanel _activePanel;

        public DockManager()
        {
        }

        public DockManager(IContainer container)
        {
            container?.Add(this);
        }

        public Control Form { get; set; }
        public BarAndDockingController Controller { get; set; }
        public List<string> TopZIndexControls { get; } = new List<string>();
        public IReadOnlyList<DockPanel> Panels => _panels;

        /// <summary>Asked, on a hover over a panel, what tip the panel shows.</summary>
        public ToolTipController ToolTipController { get; set; }

        public DockPanel ActivePanel
        {
            get => _activePanel;
            set
            {
                _activePanel = value;
                value?.ControlContainer.Select();
            }
        }

        /// <summary>A new panel docked at the edge of Form, outside the panels already there.</summary>
        public DockPanel AddPanel(DockingStyle dock)
        {
            var panel = new DockPanel(this) { Dock = dock == DockingStyle.Right ? DockStyle.Right : DockStyle.Left };
            _panels.Add(panel);
            Form.Controls.Add(panel.Splitter);
            Form.Controls.Add(panel);
            return panel;
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public class ControlContainer : Panel
    {
    }

    /// <summary>A docked panel: a caption strip (text and close button) over its ControlContainer.</summary>
    public class DockPanel : Panel
    {
        private readonly DockManager _manager;
        private readonly Panel _caption = new Panel { Dock = DockStyle.Top, Height = 22 };
        private readonly Label _captionLabel = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft, AutoEllipsis = true };
        private readonly Button _closeButton = new Button { Dock = DockStyle.Right, Width = 22, Text = "×", FlatStyle = FlatStyle.Flat, TabStop = false };
        private DockVisibility _visibility = DockVisibility.Visible;

        internal DockPanel(DockManager manager)
        {
            _manager = manager;
            Width = 200;
            _closeButton.FlatAppearance.BorderSize = 0;
            _closeButton.Click += (s, e) => Close();
            _caption.Controls.Add(_captionLabel);
            _caption.Controls.Add(_closeButton);
            Controls.Add(ControlContainer);
            Controls.Add(_caption);
            Appearance.Changed += (s, e) => Appearance.ApplyTo(_caption);
            MouseHover += (s, e) => ShowToolTip();
            _caption.MouseHover += (s, e) => ShowToolTip();
            _captionLabel.MouseHover += (s, e) => ShowToolTip();
        }

        public ControlContainer ControlContainer { get; } = new ControlContainer { Dock = DockStyle.Fill };
        public DockPanelImageOptions ImageOptions { get; } = new DockPanelImageOptions();
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        public DockVisibility Visibility
        {
            get => _visibility;
            set
            {
                _visibility = value;
                Visible = value != DockVisibility.Hidden;
                Splitter.Visible = value != DockVisibility.Hidden;
            }
        }

        internal Splitter Splitter { get; } = new Splitter();

        public new void Show() => Visibility = DockVisibility.Visible;

        /// <summary>Hides the panel; it stays in the manager's Panels as Hidden.</summary>
        public void Close() => Visibility = DockVisibility.Hidden;

        public void Restore() => Show();

        protected override void OnDockChanged(EventArgs e)
        {
            base.OnDockChanged(e);
            Splitter.Dock = Dock;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _captionLabel.Text = Text;
        }

        private void ShowToolTip() => _manager.ToolTipController?.ShowFor(this);
    }
}

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>Shows its View in ContainerControl.</summary>
    public class DocumentManager : Component, ISupportInitialize
    {
        private Control _containerControl;
        private BaseView _view;

        public DocumentManager()
        {
        }

        public DocumentManager(IContainer container)
        {
            container?.Add(this);
        }

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RibbonControl MenuManager { get; set; }
        public BarAndDockingController BarAndDockingController { get; set; }

        public Control ContainerControl
        {
            get => _containerControl;
            set
            {
                _containerControl = value;
                _view?.ShowIn(value);
            }
        }

        public BaseView View
        {
            get => _view;
            set
            {
                _view = value;
                _view?.ShowIn(_containerControl);
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        internal abstract void ShowIn(Control container);

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public abstract class BaseDocument
    {
        protected BaseDocument(Control control)
        {
            Control = control;
        }

        public Control Control { get; }
        public abstract string Caption { get; set; }
    }

    public delegate void DocumentCancelEventHandler(object sender, DocumentCancelEventArgs e);

    public class DocumentCancelEventArgs : CancelEventArgs
    {
        public DocumentCancelEventArgs(BaseDocument document)
        {
            Document = document;
        }

        public BaseDocument Document { get; }
    }
}

namespace DevExpress.XtraBars.Docking2010.Views.Tabbed
{
    public class DocumentImageOptions
    {
        public SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class DocumentAppearance
    {
        public AppearanceObject Header { get; } = new AppearanceObject();
    }

    /// <summary>A document: a TabPage holding its control.</summary>
    public class Document : BaseDocument
    {
        private SuperToolTip _superTip;

        internal Document(Control control, string caption)
            : base(control)
        {
            control.Dock = DockStyle.Fill;
            Page.Controls.Add(control);
            Page.Text = caption;
            Appearance.Header.Changed += (s, e) => Page.Parent?.Invalidate();
        }

        public override string Caption
        {
            get => Page.Text;
            set => Page.Text = value;
        }

        public DocumentImageOptions ImageOptions { get; } = new DocumentImageOptions();
        public DocumentAppearance Appearance { get; } = new DocumentAppearance();

        public SuperToolTip SuperTip
        {
            get => _superTip;
            set
            {
                _superTip = value;
                Page.ToolTipText = value?.PlainText ?? string.Empty;
            }
        }

        internal TabPage Page { get; } = new TabPage();
    }

    public class TabbedViewController
    {
        private readonly TabbedView _view;

        internal TabbedViewController(TabbedView view)
        {
            _view = view;
        }

        /// <summary>Closes the document unless DocumentClosing cancels; the closed control is disposed.</summary>
        public bool Close(BaseDocument document) => _view.Close((Document)document);
    }

    /// <summary>
    /// Documents as the pages of a TabControl. Headers are drawn with the document's header colour
    /// and a close mark at their left; a click on the mark (or a middle click on the header) closes the
    /// document. The right end of a header is left free for a badge that the project lays over it.
    /// </summary>
    public class TabbedView : BaseView
    {
        private const int CloseMarkWidth = 16;

        private readonly TabStrip _tabs = new TabStrip
        {
            Dock = DockStyle.Fill,
            DrawMode = TabDrawMode.OwnerDrawFixed,
            Padding = new Point(CloseMarkWidth + 10, 4),
            ShowToolTips = true
        };

        private readonly List<BaseDocument> _documents = new List<BaseDocument>();

        private int _pressedMark = -1;
        private Rectangle _pressedBounds;

        public TabbedView()
        {
            Controller = new TabbedViewController(this);
            _tabs.DrawItem += OnDrawTab;
            _tabs.Pressing += (sender, e) => _pressedMark = MarkAt(e, out _pressedBounds);
            _tabs.MouseUp += OnTabsMouseUp;
        }

        public TabbedView(IContainer container)
            : this()
        {
            container?.Add(this);
        }

        public event DocumentCancelEventHandler DocumentClosing;

        public IReadOnlyList<BaseDocument> Documents => _documents;
        public TabbedViewController Controller { get; }

        public BaseDocument AddDocument(Control control, string caption)
        {
            var document = new Document(control, caption);
            _documents.Add(document);
            _tabs.TabPages.Add(document.Page);
            return document;
        }

        /// <summary>Activates the first document that matches, or adds the control the factory makes.</summary>
        public BaseDocument AddOrActivateDocument(Func<BaseDocument, bool> predicate, Func<Control> factory)
        {
            var document = _documents.FirstOrDefault(predicate);
            if (document == null)
            {
                var control = factory();
                document = AddDocument(control, control.Text);
            }
            ActivateDocument(document.Control);
            return document;
        }

        public void ActivateDocument(Control control)
        {
            var document = _documents.OfType<Document>().FirstOrDefault(d => d.Control == control);
            if (document != null)
            {
                _tabs.SelectedTab = document.Page;
            }
        }

        internal override void ShowIn(Control container)
        {
            if (container != null && _tabs.Parent != container)
            {
                container.Controls.Add(_tabs);
            }
        }

        internal bool Close(Document document)
        {
            var args = new DocumentCancelEventArgs(document);
            DocumentClosing?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }
            _documents.Remove(document);
            // Mono's TabControl fails when the page that holds the active control goes; it leaves the page first.
            if (_tabs.GetContainerControl() is ContainerControl container && document.Page.Contains(container.ActiveControl))
            {
                container.ActiveControl = _tabs;
            }
            _tabs.TabPages.Remove(document.Page);
            // Mono keeps the selected index when the selected page goes, but leaves the page now at it hidden.
            _tabs.SelectedTab?.Show();
            document.Control.Dispose();
            document.Page.Dispose();
            return true;
        }

        private Rectangle CloseMarkBounds(int index)
        {
            var tab = _tabs.GetTabRect(index);
            return new Rectangle(tab.Left + 2, tab.Top, CloseMarkWidth, tab.Height);
        }

        private void OnDrawTab(object sender, DrawItemEventArgs e)
        {
            var document = (Document)_documents[e.Index];
            var header = document.Appearance.Header;
            var back = header.Options.UseBackColor && header.BackColor.A > 0 ? header.BackColor : SystemColors.Control;
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            var fore = back.GetBrightness() < 0.5f ? Color.White : Color.Black;
            var font = e.Index == _tabs.SelectedIndex ? new Font(_tabs.Font, FontStyle.Bold) : _tabs.Font;
            var textBounds = new Rectangle(e.Bounds.X + CloseMarkWidth + 4, e.Bounds.Y, e.Bounds.Width - 2 * CloseMarkWidth - 6, e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, document.Caption, font, textBounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            TextRenderer.DrawText(e.Graphics, "×", _tabs.Font, CloseMarkBounds(e.Index), fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            if (font != _tabs.Font)
            {
                font.Dispose();
            }
        }

        /// <summary>The header whose × (for the middle button, whose header) lies under the mouse, or -1; <paramref name="mark"/> is where that lies.</summary>
        private int MarkAt(MouseEventArgs e, out Rectangle mark)
        {
            mark = Rectangle.Empty;
            Rectangle arrows = _tabs.ScrollArrows;
            if ((e.Button != MouseButtons.Left && e.Button != MouseButtons.Middle) || arrows.Contains(e.Location))
            {
                return -1;
            }
            for (int i = _tabs.FirstShown; i < _tabs.TabCount; i++)
            {
                Rectangle close = CloseMarkBounds(i);
                mark = e.Button == MouseButtons.Middle ? _tabs.GetTabRect(i) : close;
                // A header whose × reaches under the arrows shows nothing left of them but a blank.
                if (mark.Contains(e.Location) && (arrows.IsEmpty || close.Right <= arrows.Left))
                {
                    return i;
                }
            }
            return -1;
        }

        private void OnTabsMouseUp(object sender, MouseEventArgs e)
        {
            // Mono scrolls a header pressed under the arrows into view: the release is taken where the press saw the mark.
            if (_pressedMark >= 0 && _pressedBounds.Contains(e.Location))
            {
                Controller.Close(_documents[_pressedMark]);
            }
            _pressedMark = -1;
        }

        /// <summary>
        /// Mono's TabControl scrolls its strip in its own MouseDown handler, so a press is hit-tested
        /// in the layout it fell on only before that: Pressing comes first.
        /// </summary>
        private sealed class TabStrip : TabControl
        {
            private const int ScrollArrowSize = 17;

            // Where Mono's theme starts the first header shown: the selected one is widened by 2 on each side.
            private const int FirstHeaderLeft = 2;

            public event MouseEventHandler Pressing;

            /// <summary>
            /// The scroll arrows, two squares that Mono draws over the strip's right end, on top of the headers
            /// there, while the headers overflow the strip; empty while they don't.
            /// </summary>
            public Rectangle ScrollArrows => Enumerable.Range(0, TabCount).Any(i => !ClientRectangle.Contains(GetTabRect(i)))
                ? new Rectangle(ClientRectangle.Right - 2 * ScrollArrowSize, ClientRectangle.Top + 1, 2 * ScrollArrowSize, ScrollArrowSize)
                : Rectangle.Empty;

            /// <summary>
            /// The first header shown. Mono lays the first one at the strip's left edge, and leaves those
            /// scrolled out at its left at x = -1, but the selected one widened from there to x = 0, more at each layout.
            /// </summary>
            public int FirstShown => Enumerable.Range(0, TabCount).LastOrDefault(i => GetTabRect(i).Left <= FirstHeaderLeft);

            protected override void OnMouseDown(MouseEventArgs e)
            {
                Pressing?.Invoke(this, e);
                base.OnMouseDown(e);
            }
        }
    }
}
