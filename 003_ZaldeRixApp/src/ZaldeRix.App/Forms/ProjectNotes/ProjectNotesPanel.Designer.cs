using ZaldeRix.App.CustomControls;

namespace ZaldeRix.App.Forms.ProjectNotes
{
    partial class ProjectNotesPanel
    {
        private System.ComponentModel.IContainer components = null!;
        private System.Windows.Forms.TableLayoutPanel rootTable;
        private GradientHeaderPanel headerPanel;
        private DevExpress.XtraEditors.LabelControl lblIcon;
        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblCount;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraGrid.GridControl gridNotes = null!;
        private ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl emptyState;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colTypeIcon;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colTags;
        private DevExpress.XtraGrid.Columns.GridColumn colUpdated;
        private DevExpress.XtraGrid.Columns.GridColumn colAttachment;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditTypeIcon = null!;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditAttachment = null!;
        private ZaldeRix.App.CustomControls.PostIt.PostItCardControl detailControl;

        protected override void Dispose(bool disposing)
        {
            if (disposing) components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            rootTable = new System.Windows.Forms.TableLayoutPanel();
            headerPanel = new ZaldeRix.App.CustomControls.GradientHeaderPanel();
            lblIcon = new DevExpress.XtraEditors.LabelControl();
            lblTitle = new DevExpress.XtraEditors.LabelControl();
            lblCount = new DevExpress.XtraEditors.LabelControl();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            btnEdit = new DevExpress.XtraEditors.SimpleButton();
            btnDelete = new DevExpress.XtraEditors.SimpleButton();
            splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            gridNotes = new DevExpress.XtraGrid.GridControl();
            emptyState = new ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl();
            gridViewNotes = new DevExpress.XtraGrid.Views.Grid.GridView();
            colTypeIcon = new DevExpress.XtraGrid.Columns.GridColumn();
            colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            colTags = new DevExpress.XtraGrid.Columns.GridColumn();
            colUpdated = new DevExpress.XtraGrid.Columns.GridColumn();
            colAttachment = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemPictureEditTypeIcon = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            repositoryItemPictureEditAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            detailControl = new ZaldeRix.App.CustomControls.PostIt.PostItCardControl();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditTypeIcon).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditAttachment).BeginInit();
            rootTable.SuspendLayout();
            headerPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).BeginInit();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)gridNotes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewNotes).BeginInit();
            SuspendLayout();
            // 
            // rootTable
            // 
            rootTable.ColumnCount = 1;
            rootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            rootTable.Controls.Add(headerPanel, 0, 0);
            rootTable.Controls.Add(splitContainer, 0, 1);
            rootTable.Dock = System.Windows.Forms.DockStyle.Fill;
            rootTable.Location = new System.Drawing.Point(0, 0);
            rootTable.Name = "rootTable";
            rootTable.RowCount = 2;
            rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 52F));
            rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            rootTable.Size = new System.Drawing.Size(420, 600);
            rootTable.TabIndex = 0;
            // 
            // headerPanel
            // 
            headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            headerPanel.GradientTop = System.Drawing.Color.FromArgb(58, 51, 32);
            headerPanel.GradientBottom = System.Drawing.Color.FromArgb(36, 31, 19);
            headerPanel.Controls.Add(btnDelete);
            headerPanel.Controls.Add(btnEdit);
            headerPanel.Controls.Add(btnAdd);
            headerPanel.Controls.Add(lblCount);
            headerPanel.Controls.Add(lblTitle);
            headerPanel.Controls.Add(lblIcon);
            headerPanel.Location = new System.Drawing.Point(3, 3);
            headerPanel.Name = "headerPanel";
            headerPanel.Size = new System.Drawing.Size(414, 46);
            headerPanel.TabIndex = 0;
            // 
            // lblIcon
            // 
            lblIcon.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblIcon.ImageOptions.Image = ZaldeRix.App.Windowing.ImageResources.ResourceIcon42();
            lblIcon.Location = new System.Drawing.Point(12, 8);
            lblIcon.Name = "lblIcon";
            lblIcon.Size = new System.Drawing.Size(32, 32);
            lblIcon.TabIndex = 0;
            // 
            // lblTitle
            // 
            lblTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            lblTitle.Appearance.ForeColor = System.Drawing.Color.FromArgb(238, 240, 244);
            lblTitle.Appearance.Options.UseFont = true;
            lblTitle.Appearance.Options.UseForeColor = true;
            lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblTitle.Location = new System.Drawing.Point(50, 7);
            lblTitle.Name = "lblTitle";
            lblTitle.Size = new System.Drawing.Size(120, 18);
            lblTitle.TabIndex = 1;
            lblTitle.Text = "Notes";
            // 
            // lblCount
            // 
            lblCount.Appearance.Font = new System.Drawing.Font("Segoe UI", 7.5F);
            lblCount.Appearance.ForeColor = System.Drawing.Color.FromArgb(154, 161, 176);
            lblCount.Appearance.Options.UseFont = true;
            lblCount.Appearance.Options.UseForeColor = true;
            lblCount.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCount.Location = new System.Drawing.Point(50, 25);
            lblCount.Name = "lblCount";
            lblCount.Size = new System.Drawing.Size(120, 14);
            lblCount.TabIndex = 2;
            // 
            // btnAdd
            // 
            btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnAdd.Appearance.BackColor = System.Drawing.Color.FromArgb(58, 109, 240);
            btnAdd.Appearance.ForeColor = System.Drawing.Color.White;
            btnAdd.Appearance.Options.UseBackColor = true;
            btnAdd.Appearance.Options.UseForeColor = true;
            btnAdd.Location = new System.Drawing.Point(170, 12);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(86, 22);
            btnAdd.TabIndex = 3;
            btnAdd.Text = "+ Add";
            btnAdd.Click += new System.EventHandler(btnAdd_Click);
            // 
            // btnEdit
            // 
            btnEdit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnEdit.Location = new System.Drawing.Point(260, 12);
            btnEdit.Name = "btnEdit";
            btnEdit.Size = new System.Drawing.Size(60, 22);
            btnEdit.TabIndex = 4;
            btnEdit.Text = "Edit";
            btnEdit.Click += new System.EventHandler(btnEdit_Click);
            // 
            // btnDelete
            // 
            btnDelete.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            btnDelete.Appearance.ForeColor = System.Drawing.Color.FromArgb(224, 133, 133);
            btnDelete.Appearance.Options.UseForeColor = true;
            btnDelete.Location = new System.Drawing.Point(324, 12);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(80, 22);
            btnDelete.TabIndex = 5;
            btnDelete.Text = "Delete";
            btnDelete.Click += new System.EventHandler(btnDelete_Click);
            // 
            // splitContainer
            // 
            splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer.Horizontal = false;
            splitContainer.Location = new System.Drawing.Point(3, 55);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(gridNotes);
            splitContainer.Panel1.Text = "Panel1";
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(detailControl);
            splitContainer.Panel2.Text = "Panel2";
            splitContainer.Size = new System.Drawing.Size(414, 542);
            splitContainer.SplitterPosition = 260;
            splitContainer.TabIndex = 1;
            // 
            // gridNotes
            // 
            gridNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            gridNotes.Location = new System.Drawing.Point(0, 0);
            gridNotes.MainView = gridViewNotes;
            gridNotes.Controls.Add(emptyState);
            gridNotes.Name = "gridNotes";
            gridNotes.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemPictureEditTypeIcon, repositoryItemPictureEditAttachment });
            gridNotes.Size = new System.Drawing.Size(414, 260);
            gridNotes.TabIndex = 0;
            gridNotes.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewNotes });
            // 
            // emptyState
            // 
            emptyState.Dock = System.Windows.Forms.DockStyle.Fill;
            emptyState.Location = new System.Drawing.Point(0, 0);
            emptyState.Name = "emptyState";
            emptyState.Size = new System.Drawing.Size(414, 260);
            emptyState.TabIndex = 0;
            emptyState.Visible = false;
            // 
            // gridViewNotes
            // 
            gridViewNotes.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colTypeIcon, colTitle, colTags, colUpdated, colAttachment });
            gridViewNotes.GridControl = gridNotes;
            gridViewNotes.Name = "gridViewNotes";
            gridViewNotes.OptionsBehavior.Editable = false;
            gridViewNotes.OptionsCustomization.AllowGroup = false;
            gridViewNotes.OptionsSelection.MultiSelect = false;
            gridViewNotes.OptionsView.ShowGroupPanel = false;
            gridViewNotes.OptionsView.ShowAutoFilterRow = true;
            gridViewNotes.OptionsDetail.EnableMasterViewMode = false;
            gridViewNotes.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(gridViewNotes_FocusedRowChanged);
            gridViewNotes.DoubleClick += new System.EventHandler(gridViewNotes_DoubleClick);
            // 
            // colTypeIcon
            // 
            colTypeIcon.Caption = "Type Icon";
            colTypeIcon.ColumnEdit = repositoryItemPictureEditTypeIcon;
            colTypeIcon.FieldName = "TypeIcon";
            colTypeIcon.Name = "colTypeIcon";
            colTypeIcon.OptionsColumn.AllowEdit = false;
            colTypeIcon.OptionsFilter.AllowAutoFilter = false;
            colTypeIcon.OptionsFilter.AllowFilter = false;
            colTypeIcon.Visible = true;
            colTypeIcon.VisibleIndex = 0;
            colTypeIcon.Width = 26;
            // 
            // colTitle
            // 
            colTitle.Caption = "Title";
            colTitle.FieldName = "Title";
            colTitle.Name = "colTitle";
            colTitle.Visible = true;
            colTitle.VisibleIndex = 1;
            colTitle.Width = 150;
            // 
            // colTags
            // 
            colTags.Caption = "Tags";
            colTags.FieldName = "Tags";
            colTags.Name = "colTags";
            colTags.Visible = true;
            colTags.VisibleIndex = 2;
            colTags.Width = 110;
            // 
            // colUpdated
            // 
            colUpdated.Caption = "Updated";
            colUpdated.FieldName = "Updated";
            colUpdated.Name = "colUpdated";
            colUpdated.Visible = true;
            colUpdated.VisibleIndex = 3;
            colUpdated.Width = 70;
            // 
            // colAttachment
            // 
            colAttachment.Caption = "Attachment Icon";
            colAttachment.ColumnEdit = repositoryItemPictureEditAttachment;
            colAttachment.FieldName = "AttachmentIcon";
            colAttachment.Name = "colAttachment";
            colAttachment.OptionsColumn.AllowEdit = false;
            colAttachment.OptionsFilter.AllowAutoFilter = false;
            colAttachment.OptionsFilter.AllowFilter = false;
            colAttachment.Visible = true;
            colAttachment.VisibleIndex = 4;
            colAttachment.Width = 24;
            //
            // repositoryItemPictureEditTypeIcon
            //
            repositoryItemPictureEditTypeIcon.Name = "repositoryItemPictureEditTypeIcon";
            repositoryItemPictureEditTypeIcon.NullText = "";
            repositoryItemPictureEditTypeIcon.ReadOnly = true;
            repositoryItemPictureEditTypeIcon.ShowMenu = false;
            repositoryItemPictureEditTypeIcon.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // repositoryItemPictureEditAttachment
            // 
            repositoryItemPictureEditAttachment.Name = "repositoryItemPictureEditAttachment";
            repositoryItemPictureEditAttachment.NullText = "";
            repositoryItemPictureEditAttachment.ReadOnly = true;
            repositoryItemPictureEditAttachment.ShowMenu = false;
            repositoryItemPictureEditAttachment.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            // 
            // detailControl
            // 
            detailControl.Dock = System.Windows.Forms.DockStyle.Fill;
            detailControl.Location = new System.Drawing.Point(0, 0);
            detailControl.Name = "detailControl";
            detailControl.Size = new System.Drawing.Size(414, 278);
            detailControl.TabIndex = 0;
            // 
            // ProjectNotesPanel
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(rootTable);
            Name = "ProjectNotesPanel";
            Size = new System.Drawing.Size(420, 600);
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditTypeIcon).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditAttachment).EndInit();
            rootTable.ResumeLayout(false);
            headerPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).EndInit();
            splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).EndInit();
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)gridNotes).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewNotes).EndInit();
            ResumeLayout(false);
        }
    }
}
