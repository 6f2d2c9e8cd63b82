namespace ZaldeRix.App.Forms.ProjectManager {
    partial class ProjectManagerDialog {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.PanelControl pnlDetail;
        private DevExpress.XtraEditors.CheckEdit chkFavorite;
        private DevExpress.XtraEditors.SimpleButton btnBrowseIcon;
        private DevExpress.XtraEditors.SimpleButton btnChooseIcon;
        private DevExpress.XtraEditors.SimpleButton btnClearIcon;
        private DevExpress.XtraEditors.TextEdit txtIcon;
        private DevExpress.XtraEditors.LabelControl lblIcon;
        private DevExpress.XtraEditors.ColorPickEdit clrProject;
        private DevExpress.XtraEditors.LabelControl lblColor;
        private DevExpress.XtraEditors.SimpleButton btnBrowsePath;
        private DevExpress.XtraEditors.TextEdit txtPath;
        private DevExpress.XtraEditors.LabelControl lblPath;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.LabelControl lblDescription;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblName;
        private ZaldeRix.App.Forms.ProjectManager.IconTile picIconPreview;
        private DevExpress.XtraEditors.SimpleButton btnSave;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        private DevExpress.XtraEditors.PanelControl pnlTreeContainer;
        private DevExpress.XtraTreeList.TreeList treeGroups;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.PanelControl pnlTreeToolbar;
        private DevExpress.XtraEditors.SimpleButton btnDeleteNode;
        private DevExpress.XtraEditors.SimpleButton btnAddProject;
        private DevExpress.XtraEditors.SimpleButton btnAddGroup;
        private DevExpress.XtraEditors.SimpleButton btnMoveTo;
        private DevExpress.XtraEditors.PanelControl pnlButtons;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private System.Windows.Forms.ImageList imgTreeIcons;

        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.pnlDetail = new DevExpress.XtraEditors.PanelControl();
            this.chkFavorite = new DevExpress.XtraEditors.CheckEdit();
            this.btnBrowseIcon = new DevExpress.XtraEditors.SimpleButton();
            this.btnChooseIcon = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearIcon = new DevExpress.XtraEditors.SimpleButton();
            this.txtIcon = new DevExpress.XtraEditors.TextEdit();
            this.lblIcon = new DevExpress.XtraEditors.LabelControl();
            this.clrProject = new DevExpress.XtraEditors.ColorPickEdit();
            this.lblColor = new DevExpress.XtraEditors.LabelControl();
            this.btnBrowsePath = new DevExpress.XtraEditors.SimpleButton();
            this.txtPath = new DevExpress.XtraEditors.TextEdit();
            this.lblPath = new DevExpress.XtraEditors.LabelControl();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.picIconPreview = new ZaldeRix.App.Forms.ProjectManager.IconTile();
            this.btnSave = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlTreeContainer = new DevExpress.XtraEditors.PanelControl();
            this.treeGroups = new DevExpress.XtraTreeList.TreeList();
            this.colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imgTreeIcons = new System.Windows.Forms.ImageList(this.components);
            this.pnlTreeToolbar = new DevExpress.XtraEditors.PanelControl();
            this.btnDeleteNode = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddProject = new DevExpress.XtraEditors.SimpleButton();
            this.btnAddGroup = new DevExpress.XtraEditors.SimpleButton();
            this.btnMoveTo = new DevExpress.XtraEditors.SimpleButton();
            this.pnlButtons = new DevExpress.XtraEditors.PanelControl();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();

            ((System.ComponentModel.ISupportInitialize)(this.pnlDetail)).BeginInit();
            this.pnlDetail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFavorite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcon.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTreeContainer)).BeginInit();
            this.pnlTreeContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeGroups)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTreeToolbar)).BeginInit();
            this.pnlTreeToolbar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
            this.pnlButtons.SuspendLayout();
            this.SuspendLayout();

            // ---- Right detail panel ----
            this.pnlDetail.Controls.Add(this.chkFavorite);
            this.pnlDetail.Controls.Add(this.btnBrowseIcon);
            this.pnlDetail.Controls.Add(this.btnChooseIcon);
            this.pnlDetail.Controls.Add(this.btnClearIcon);
            this.pnlDetail.Controls.Add(this.txtIcon);
            this.pnlDetail.Controls.Add(this.lblIcon);
            this.pnlDetail.Controls.Add(this.clrProject);
            this.pnlDetail.Controls.Add(this.lblColor);
            this.pnlDetail.Controls.Add(this.btnBrowsePath);
            this.pnlDetail.Controls.Add(this.txtPath);
            this.pnlDetail.Controls.Add(this.lblPath);
            this.pnlDetail.Controls.Add(this.txtDescription);
            this.pnlDetail.Controls.Add(this.lblDescription);
            this.pnlDetail.Controls.Add(this.txtName);
            this.pnlDetail.Controls.Add(this.lblName);
            this.pnlDetail.Controls.Add(this.picIconPreview);
            this.pnlDetail.Controls.Add(this.btnSave);
            this.pnlDetail.Controls.Add(this.btnCancel);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail.Location = new System.Drawing.Point(330, 0);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(560, 516);
            this.pnlDetail.TabIndex = 1;

            this.chkFavorite.Location = new System.Drawing.Point(120, 264);
            this.chkFavorite.Name = "chkFavorite";
            this.chkFavorite.Properties.Caption = "Favorite";
            this.chkFavorite.Size = new System.Drawing.Size(75, 20);
            this.chkFavorite.TabIndex = 14;
            this.chkFavorite.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.btnBrowseIcon.Location = new System.Drawing.Point(496, 178);
            this.btnBrowseIcon.Name = "btnBrowseIcon";
            this.btnBrowseIcon.Size = new System.Drawing.Size(24, 23);
            this.btnBrowseIcon.TabIndex = 12;
            this.btnBrowseIcon.Text = "...";
            this.btnBrowseIcon.Click += new System.EventHandler(this.btnBrowseIcon_Click);

            this.btnChooseIcon.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleLeft;
            this.btnChooseIcon.ImageOptions.SvgImage = global::ZaldeRix.App.Windowing.ImageResources.ResourceIcon50();
            this.btnChooseIcon.ImageOptions.SvgImageSize = new System.Drawing.Size(20, 20);
            this.btnChooseIcon.Location = new System.Drawing.Point(466, 178);
            this.btnChooseIcon.Name = "btnChooseIcon";
            this.btnChooseIcon.Size = new System.Drawing.Size(24, 23);
            this.btnChooseIcon.TabIndex = 11;
            this.btnChooseIcon.Click += new System.EventHandler(this.btnChooseIcon_Click);

            this.btnClearIcon.Location = new System.Drawing.Point(176, 220);
            this.btnClearIcon.Name = "btnClearIcon";
            this.btnClearIcon.Size = new System.Drawing.Size(90, 23);
            this.btnClearIcon.TabIndex = 13;
            this.btnClearIcon.Text = "Clear Icon";
            this.btnClearIcon.Click += new System.EventHandler(this.btnClearIcon_Click);

            this.txtIcon.Location = new System.Drawing.Point(120, 179);
            this.txtIcon.Name = "txtIcon";
            this.txtIcon.Properties.ReadOnly = true;
            this.txtIcon.Size = new System.Drawing.Size(340, 20);
            this.txtIcon.TabIndex = 10;
            this.txtIcon.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.lblIcon.Location = new System.Drawing.Point(16, 182);
            this.lblIcon.Name = "lblIcon";
            this.lblIcon.Size = new System.Drawing.Size(25, 13);
            this.lblIcon.TabIndex = 9;
            this.lblIcon.Text = "Icon:";

            this.clrProject.EditValue = System.Drawing.Color.Empty;
            this.clrProject.Location = new System.Drawing.Point(120, 146);
            this.clrProject.Name = "clrProject";
            this.clrProject.Properties.AutomaticColor = System.Drawing.Color.Black;
            this.clrProject.Size = new System.Drawing.Size(400, 20);
            this.clrProject.TabIndex = 8;
            this.clrProject.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.lblColor.Location = new System.Drawing.Point(16, 149);
            this.lblColor.Name = "lblColor";
            this.lblColor.Size = new System.Drawing.Size(29, 13);
            this.lblColor.TabIndex = 7;
            this.lblColor.Text = "Color:";

            this.btnBrowsePath.Location = new System.Drawing.Point(446, 112);
            this.btnBrowsePath.Name = "btnBrowsePath";
            this.btnBrowsePath.Size = new System.Drawing.Size(74, 23);
            this.btnBrowsePath.TabIndex = 6;
            this.btnBrowsePath.Text = "Browse…";
            this.btnBrowsePath.Click += new System.EventHandler(this.btnBrowsePath_Click);

            this.txtPath.Location = new System.Drawing.Point(120, 113);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(320, 20);
            this.txtPath.TabIndex = 5;
            this.txtPath.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.lblPath.Location = new System.Drawing.Point(16, 116);
            this.lblPath.Name = "lblPath";
            this.lblPath.Size = new System.Drawing.Size(26, 13);
            this.lblPath.TabIndex = 4;
            this.lblPath.Text = "Path:";

            this.txtDescription.Location = new System.Drawing.Point(120, 45);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(400, 60);
            this.txtDescription.TabIndex = 3;
            this.txtDescription.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.lblDescription.Location = new System.Drawing.Point(16, 48);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(57, 13);
            this.lblDescription.TabIndex = 2;
            this.lblDescription.Text = "Description:";

            this.txtName.Location = new System.Drawing.Point(120, 13);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(400, 20);
            this.txtName.TabIndex = 1;
            this.txtName.EditValueChanged += new System.EventHandler(this.DetailField_Changed);

            this.lblName.Location = new System.Drawing.Point(16, 16);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(31, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";

            this.picIconPreview.IconImage = null;
            this.picIconPreview.Location = new System.Drawing.Point(120, 208);
            this.picIconPreview.Margin = new System.Windows.Forms.Padding(2);
            this.picIconPreview.Name = "picIconPreview";
            this.picIconPreview.Selected = false;
            this.picIconPreview.Size = new System.Drawing.Size(48, 48);
            this.picIconPreview.TabIndex = 13;

            this.btnSave.Location = new System.Drawing.Point(120, 300);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(84, 23);
            this.btnSave.TabIndex = 15;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);

            this.btnCancel.Location = new System.Drawing.Point(210, 300);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(84, 23);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);

            // ---- Left tree panel ----
            this.pnlTreeContainer.Controls.Add(this.treeGroups);
            this.pnlTreeContainer.Controls.Add(this.pnlTreeToolbar);
            this.pnlTreeContainer.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlTreeContainer.Location = new System.Drawing.Point(0, 0);
            this.pnlTreeContainer.Name = "pnlTreeContainer";
            this.pnlTreeContainer.Size = new System.Drawing.Size(330, 516);
            this.pnlTreeContainer.TabIndex = 0;

            this.treeGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { this.colName });
            this.treeGroups.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeGroups.Location = new System.Drawing.Point(2, 34);
            this.treeGroups.Name = "treeGroups";
            this.treeGroups.OptionsBehavior.Editable = false;
            this.treeGroups.OptionsDragAndDrop.DragNodesMode = DevExpress.XtraTreeList.DragNodesMode.Single;
            this.treeGroups.OptionsDragAndDrop.DropNodesMode = DevExpress.XtraTreeList.DropNodesMode.Standard;
            this.treeGroups.OptionsView.ShowHorzLines = false;
            this.treeGroups.OptionsView.ShowIndicator = false;
            this.treeGroups.OptionsView.ShowVertLines = false;
            this.treeGroups.SelectImageList = this.imgTreeIcons;
            this.treeGroups.Size = new System.Drawing.Size(256, 480);
            this.treeGroups.TabIndex = 0;
            this.treeGroups.AfterExpand += new DevExpress.XtraTreeList.NodeEventHandler(this.treeGroups_AfterExpand);
            this.treeGroups.AfterCollapse += new DevExpress.XtraTreeList.NodeEventHandler(this.treeGroups_AfterCollapse);
            this.treeGroups.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeGroups_FocusedNodeChanged);
            this.treeGroups.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeGroups_CustomDrawNodeCell);
            this.treeGroups.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.treeGroups_BeforeDragNode);
            this.treeGroups.BeforeDropNode += new DevExpress.XtraTreeList.BeforeDropNodeEventHandler(this.treeGroups_BeforeDropNode);
            this.treeGroups.DragOver += new System.Windows.Forms.DragEventHandler(this.treeGroups_DragOver);

            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            this.colName.Width = 240;

            this.imgTreeIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imgTreeIcons.ImageSize = new System.Drawing.Size(24, 24);
            this.imgTreeIcons.TransparentColor = System.Drawing.Color.Transparent;

            this.pnlTreeToolbar.Controls.Add(this.btnDeleteNode);
            this.pnlTreeToolbar.Controls.Add(this.btnMoveTo);
            this.pnlTreeToolbar.Controls.Add(this.btnAddProject);
            this.pnlTreeToolbar.Controls.Add(this.btnAddGroup);
            this.pnlTreeToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTreeToolbar.Location = new System.Drawing.Point(2, 2);
            this.pnlTreeToolbar.Name = "pnlTreeToolbar";
            this.pnlTreeToolbar.Size = new System.Drawing.Size(256, 32);
            this.pnlTreeToolbar.TabIndex = 1;

            this.btnDeleteNode.Location = new System.Drawing.Point(244, 4);
            this.btnDeleteNode.Name = "btnDeleteNode";
            this.btnDeleteNode.Size = new System.Drawing.Size(58, 23);
            this.btnDeleteNode.TabIndex = 2;
            this.btnDeleteNode.Text = "Delete";
            this.btnDeleteNode.Click += new System.EventHandler(this.btnDeleteNode_Click);

            this.btnAddProject.Location = new System.Drawing.Point(82, 4);
            this.btnAddProject.Name = "btnAddProject";
            this.btnAddProject.Size = new System.Drawing.Size(74, 23);
            this.btnAddProject.TabIndex = 1;
            this.btnAddProject.Text = "+ Project";
            this.btnAddProject.Click += new System.EventHandler(this.btnAddProject_Click);

            this.btnMoveTo.Location = new System.Drawing.Point(160, 4);
            this.btnMoveTo.Name = "btnMoveTo";
            this.btnMoveTo.Size = new System.Drawing.Size(80, 23);
            this.btnMoveTo.TabIndex = 3;
            this.btnMoveTo.Text = "Move to…";
            this.btnMoveTo.Click += new System.EventHandler(this.btnMoveTo_Click);

            this.btnAddGroup.Location = new System.Drawing.Point(4, 4);
            this.btnAddGroup.Name = "btnAddGroup";
            this.btnAddGroup.Size = new System.Drawing.Size(74, 23);
            this.btnAddGroup.TabIndex = 0;
            this.btnAddGroup.Text = "+ Group";
            this.btnAddGroup.Click += new System.EventHandler(this.btnAddGroup_Click);

            // ---- Bottom buttons ----
            this.pnlButtons.Controls.Add(this.btnClose);
            this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlButtons.Location = new System.Drawing.Point(0, 516);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(890, 44);
            this.pnlButtons.TabIndex = 2;

            this.btnClose.Location = new System.Drawing.Point(794, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(84, 23);
            this.btnClose.TabIndex = 0;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);

            // ---- Form ----
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(890, 560);
            this.Controls.Add(this.pnlDetail);
            this.Controls.Add(this.pnlTreeContainer);
            this.Controls.Add(this.pnlButtons);
            this.IconOptions.SvgImage = global::ZaldeRix.App.Windowing.ImageResources.ResourceIcon40();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProjectManagerDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Project Manager";

            ((System.ComponentModel.ISupportInitialize)(this.pnlDetail)).EndInit();
            this.pnlDetail.ResumeLayout(false);
            this.pnlDetail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkFavorite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtIcon.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clrProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPath.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTreeContainer)).EndInit();
            this.pnlTreeContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeGroups)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTreeToolbar)).EndInit();
            this.pnlTreeToolbar.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
            this.pnlButtons.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
