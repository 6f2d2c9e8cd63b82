using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;

namespace ZaldeRix.App.CustomControls
{
    /// <summary>
    /// A small owned window that sits on a document tab's header and shows an animated badge
    /// (the terminal's status) in an <see cref="AnimatedImageControl"/>. It follows the header
    /// when the window moves or the tabs change, and hides while its tab is not shown.
    /// </summary>
    public sealed class TabIconOverlayWindow : Form
    {
        private const int BadgeSize = 16;

        // While the headers overflow the strip, its scroll arrows (two 17-pixel squares) cover its right end.
        private const int ScrollArrowsWidth = 34;

        private readonly AnimatedImageControl _image = new AnimatedImageControl { Dock = DockStyle.Fill };
        private TabControl _tabs;
        private Document _document;
        private Form _host;

        public TabIconOverlayWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Size = new Size(BadgeSize, BadgeSize);
            Controls.Add(_image);
        }

        /// <summary>Where on the tab's header the badge sits: at its left or right, or at the top or bottom of its right end.</summary>
        public AnimatedImagePosition Position { get; set; } = AnimatedImagePosition.Right;

        public AnimatedImageDisplayMode Mode
        {
            get => _image.Mode;
            set => _image.Mode = value;
        }

        protected override bool ShowWithoutActivation => true;

        /// <summary>Puts the badge on <paramref name="document"/>'s tab header and keeps it there.</summary>
        public void AttachToDocument(TabbedView view, DocumentManager manager, Document document)
        {
            Detach();
            _document = document;
            _tabs = document.Control.Parent?.Parent as TabControl;
            _host = Owner ?? manager.ContainerControl?.FindForm();
            if (_tabs != null)
            {
                _tabs.SelectedIndexChanged += OnLayoutChanged;
                _tabs.SizeChanged += OnLayoutChanged;
                _tabs.Move += OnLayoutChanged;
                _tabs.ControlAdded += OnLayoutChanged;
                _tabs.ControlRemoved += OnLayoutChanged;
                _tabs.Invalidated += OnLayoutChanged;
            }
            if (_host != null)
            {
                _host.Move += OnLayoutChanged;
                _host.SizeChanged += OnLayoutChanged;
            }
            VisibleChanged += OnLayoutChanged;
        }

        public void SetGif(string path)
        {
            _image.SetGif(path);
        }

        public void Animate()
        {
            _image.Position = Position;
            _image.Animate();
            Reposition();
        }

        /// <summary>Stops following the tab.</summary>
        public void Detach()
        {
            if (_tabs != null)
            {
                _tabs.SelectedIndexChanged -= OnLayoutChanged;
                _tabs.SizeChanged -= OnLayoutChanged;
                _tabs.Move -= OnLayoutChanged;
                _tabs.ControlAdded -= OnLayoutChanged;
                _tabs.ControlRemoved -= OnLayoutChanged;
                _tabs.Invalidated -= OnLayoutChanged;
            }
            if (_host != null)
            {
                _host.Move -= OnLayoutChanged;
                _host.SizeChanged -= OnLayoutChanged;
            }
            VisibleChanged -= OnLayoutChanged;
            _tabs = null;
            _host = null;
            _document = null;
        }

        private void OnLayoutChanged(object sender, EventArgs e)
        {
            // Mono tells where a moved strip lies on screen only after its Move and SizeChanged events.
            if (IsHandleCreated)
            {
                BeginInvoke((Action)Reposition);
            }
        }

        private void Reposition()
        {
            if (IsDisposed || _tabs == null || _document == null || !_tabs.IsHandleCreated)
            {
                return;
            }
            int index = _tabs.TabPages.IndexOf(_document.Control.Parent as TabPage);
            if (index < 0)
            {
                return;
            }
            Rectangle tab = _tabs.GetTabRect(index);
            Rectangle header = _tabs.RectangleToScreen(tab);
            int right = header.Right - BadgeSize - 2;
            int middleY = header.Top + (header.Height - BadgeSize) / 2;
            switch (Position)
            {
                case AnimatedImagePosition.Left:
                    Location = new Point(header.Left + 2, middleY);
                    break;
                case AnimatedImagePosition.Top:
                    Location = new Point(right, header.Top + 1);
                    break;
                case AnimatedImagePosition.Bottom:
                    Location = new Point(right, header.Bottom - BadgeSize - 1);
                    break;
                default:
                    Location = new Point(right, middleY);
                    break;
            }
            // A header scrolled out of the strip has no place in it (Mono gives it no height).
            Rectangle free = _tabs.ClientRectangle;
            if (Enumerable.Range(0, _tabs.TabCount).Any(i => !_tabs.ClientRectangle.Contains(_tabs.GetTabRect(i))))
            {
                free.Width -= ScrollArrowsWidth;
            }
            Visible = tab.Height > 0 && _tabs.ClientRectangle.Contains(tab) && _tabs.RectangleToScreen(free).Contains(Bounds);
        }
    }
}
