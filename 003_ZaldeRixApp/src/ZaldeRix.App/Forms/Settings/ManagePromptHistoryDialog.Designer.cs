using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.Settings
{
    public partial class ManagePromptHistoryDialog : XtraForm
    {
        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Protected Methods

        #region Private Fields (Tracking)

        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraGrid.GridControl gridPromptHistory;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewPromptHistory;
        private DevExpress.XtraGrid.Columns.GridColumn colSentAt;
        private DevExpress.XtraGrid.Columns.GridColumn colProject;
        private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit repoProjectLookup;
        private DevExpress.XtraGrid.Columns.GridColumn colSource;
        private DevExpress.XtraGrid.Columns.GridColumn colPromptText;
        private DevExpress.XtraEditors.SimpleButton btnDeleteSelected;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        #endregion Private Fields (Tracking)

        #region Private Methods

        private void InitializeComponent()
        {
            gridPromptHistory = new DevExpress.XtraGrid.GridControl();
            gridViewPromptHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            colSentAt = new DevExpress.XtraGrid.Columns.GridColumn();
            colProject = new DevExpress.XtraGrid.Columns.GridColumn();
            repoProjectLookup = new DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit();
            colSource = new DevExpress.XtraGrid.Columns.GridColumn();
            colPromptText = new DevExpress.XtraGrid.Columns.GridColumn();
            btnDeleteSelected = new DevExpress.XtraEditors.SimpleButton();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)gridPromptHistory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridViewPromptHistory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repoProjectLookup).BeginInit();
            SuspendLayout();
            // gridPromptHistory
            gridPromptHistory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            gridPromptHistory.Location = new System.Drawing.Point(12, 12);
            gridPromptHistory.MainView = gridViewPromptHistory;
            gridPromptHistory.Name = "gridPromptHistory";
            gridPromptHistory.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repoProjectLookup });
            gridPromptHistory.Size = new System.Drawing.Size(736, 413);
            gridPromptHistory.TabIndex = 0;
            gridPromptHistory.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewPromptHistory });
            // gridViewPromptHistory
            gridViewPromptHistory.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colSentAt, colProject, colSource, colPromptText });
            gridViewPromptHistory.GridControl = gridPromptHistory;
            gridViewPromptHistory.Name = "gridViewPromptHistory";
            gridViewPromptHistory.OptionsSelection.MultiSelect = true;
            gridViewPromptHistory.OptionsSelection.MultiSelectMode = DevExpress.XtraGrid.Views.Grid.GridMultiSelectMode.CheckBoxRowSelect;
            gridViewPromptHistory.OptionsView.ShowAutoFilterRow = true;
            gridViewPromptHistory.OptionsView.ShowGroupPanel = false;
            // colSentAt
            colSentAt.Caption = "Sent At";
            colSentAt.FieldName = "SentAt";
            colSentAt.Name = "colSentAt";
            colSentAt.OptionsColumn.AllowEdit = false;
            colSentAt.Visible = true;
            colSentAt.VisibleIndex = 1;
            colSentAt.Width = 130;
            // colProject
            colProject.Caption = "Project";
            colProject.ColumnEdit = repoProjectLookup;
            colProject.FieldName = "ProjectId";
            colProject.Name = "colProject";
            colProject.OptionsColumn.AllowEdit = false;
            colProject.Visible = true;
            colProject.VisibleIndex = 2;
            colProject.Width = 180;
            // repoProjectLookup
            repoProjectLookup.AutoHeight = false;
            repoProjectLookup.DisplayMember = "Name";
            repoProjectLookup.Name = "repoProjectLookup";
            repoProjectLookup.NullText = "(unknown project)";
            repoProjectLookup.ValueMember = "Id";
            // colSource
            colSource.Caption = "Source";
            colSource.FieldName = "Source";
            colSource.Name = "colSource";
            colSource.OptionsColumn.AllowEdit = false;
            colSource.Visible = true;
            colSource.VisibleIndex = 3;
            colSource.Width = 110;
            // colPromptText
            colPromptText.Caption = "Prompt Text";
            colPromptText.FieldName = "PromptText";
            colPromptText.Name = "colPromptText";
            colPromptText.OptionsColumn.AllowEdit = false;
            colPromptText.Visible = true;
            colPromptText.VisibleIndex = 4;
            colPromptText.Width = 300;
            // btnDeleteSelected
            btnDeleteSelected.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnDeleteSelected.Location = new System.Drawing.Point(12, 437);
            btnDeleteSelected.Name = "btnDeleteSelected";
            btnDeleteSelected.Size = new System.Drawing.Size(140, 28);
            btnDeleteSelected.TabIndex = 1;
            btnDeleteSelected.Text = "Delete Selected";
            btnDeleteSelected.Click += btnDeleteSelected_Click;
            // btnClose
            btnClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnClose.Location = new System.Drawing.Point(653, 437);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(95, 28);
            btnClose.TabIndex = 2;
            btnClose.Text = "Close";
            // ManagePromptHistoryDialog
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(760, 493);
            Controls.Add(btnClose);
            Controls.Add(btnDeleteSelected);
            Controls.Add(gridPromptHistory);
            IconOptions.SvgImage = ImageResources.ResourceIcon47();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManagePromptHistoryDialog";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Manage Prompt History";
            ((System.ComponentModel.ISupportInitialize)gridPromptHistory).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridViewPromptHistory).EndInit();
            ((System.ComponentModel.ISupportInitialize)repoProjectLookup).EndInit();
            ResumeLayout(false);
        }

        #endregion Private Methods
    }
}
