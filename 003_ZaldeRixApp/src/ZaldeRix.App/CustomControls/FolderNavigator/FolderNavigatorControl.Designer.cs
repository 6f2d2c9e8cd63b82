namespace ZaldeRix.App.CustomControls.FolderNavigator
{
    using ZaldeRix.App.Windowing;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using Localization;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    partial class FolderNavigatorControl
    {
        private IContainer components;
        private TableLayoutPanel _rootPathTableLayoutPanel;
        private SimpleButton _rootPathButton;
        private SimpleButton _folderButton;
        private ContextMenuStrip _popupMenu;

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this._rootPathTableLayoutPanel = new TableLayoutPanel();
            this._rootPathButton = new SimpleButton();
            this._folderButton = new SimpleButton();
            this._popupMenu = new ContextMenuStrip(this.components);
            this._rootPathTableLayoutPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // _rootPathTableLayoutPanel
            // 
            this._rootPathTableLayoutPanel.ColumnCount = 1;
            this._rootPathTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._rootPathTableLayoutPanel.Controls.Add(this._rootPathButton, 0, 0);
            this._rootPathTableLayoutPanel.Controls.Add(this._folderButton, 0, 1);
            this._rootPathTableLayoutPanel.Dock = DockStyle.Fill;
            this._rootPathTableLayoutPanel.Location = new Point(0, 0);
            this._rootPathTableLayoutPanel.Name = StringTable.GetString264();
            this._rootPathTableLayoutPanel.RowCount = 2;
            this._rootPathTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._rootPathTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 24F));
            this._rootPathTableLayoutPanel.Size = new Size(254, 50);
            this._rootPathTableLayoutPanel.TabIndex = 0;
            // 
            // _rootPathButton
            // 
            this._rootPathButton.Appearance.Options.UseTextOptions = true;
            this._rootPathButton.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._rootPathButton.Dock = DockStyle.Fill;
            this._rootPathButton.ImageOptions.Location = ImageLocation.TopCenter;
            this._rootPathButton.ImageOptions.SvgImage = ImageResources.ResourceIcon03();
            this._rootPathButton.ImageOptions.SvgImageSize = new Size(12, 12);
            this._rootPathButton.Location = new Point(3, 3);
            this._rootPathButton.Name = StringTable.GetString265();
            this._rootPathButton.Size = new Size(248, 18);
            this._rootPathButton.TabIndex = 0;
            this._rootPathButton.MouseUp += this.OnRootPathButtonMouseUp;
            this._rootPathButton.Resize += this.OnRootPathButtonResize;
            // 
            // _folderButton
            // 
            this._folderButton.Appearance.Options.UseTextOptions = true;
            this._folderButton.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
            this._folderButton.Dock = DockStyle.Fill;
            this._folderButton.ImageOptions.Location = ImageLocation.TopCenter;
            this._folderButton.ImageOptions.SvgImage = ImageResources.ResourceIcon12();
            this._folderButton.ImageOptions.SvgImageSize = new Size(14, 14);
            this._folderButton.Location = new Point(3, 27);
            this._folderButton.Name = StringTable.GetString266();
            this._folderButton.Size = new Size(248, 18);
            this._folderButton.TabIndex = 1;
            this._folderButton.MouseUp += this.OnFolderButtonMouseUp;
            // 
            // _popupMenu
            // 
            this._popupMenu.Name = StringTable.GetString267();
            this._popupMenu.Size = new Size(61, 4);
            // 
            // FolderNavigatorControl
            // 
            this.Controls.Add(this._rootPathTableLayoutPanel);
            this.Name = StringTable.GetString268();
            this.Size = new Size(254, 50);
            this._rootPathTableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
