using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.CustomControls.Markdown;
using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using ZaldeRix.App.CustomControls;

namespace ZaldeRix.App.Forms.Searcher
{
    partial class SearcherDocument
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel rootTable;
        private LabelControl lblResultCount;
        private System.Windows.Forms.TableLayoutPanel filterTable;
        private WaitTextBox txtKeyword;
        private DevExpress.XtraEditors.CheckedComboBoxEdit cboTags;
        private DevExpress.XtraEditors.CheckEdit chkHasAttachments;
        private ComboBoxEdit cboDateMode;
        private DateEdit dateFilter;
        private LookUpEdit cboProject;
        private DevExpress.XtraEditors.CheckEdit chkIsNote;
        private DevExpress.XtraEditors.CheckEdit chkIsPrompt;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private GridControl gridControl;
        private ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl emptyState;
        private GridView gridView;
        private GridColumn colType;
        private GridColumn colProject;
        private GridColumn colText;
        private GridColumn colDate;
        private System.Windows.Forms.TableLayoutPanel detailTable;
        private MarkdownViewControl markdownDetail;
        private LabelControl lblMeta;
        private DevExpress.XtraEditors.SimpleButton btnGoTo;
        private DevExpress.Utils.SvgImageCollection svgImageCollectionType;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox repositoryItemImageComboBoxType;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(SearcherDocument));
            this.svgImageCollectionType = new DevExpress.Utils.SvgImageCollection(this.components);
            this.repositoryItemImageComboBoxType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.rootTable = new System.Windows.Forms.TableLayoutPanel();
            this.lblResultCount = new DevExpress.XtraEditors.LabelControl();
            this.filterTable = new System.Windows.Forms.TableLayoutPanel();
            this.txtKeyword = new ZaldeRix.App.CustomControls.WaitTextBox();
            this.cboTags = new DevExpress.XtraEditors.CheckedComboBoxEdit();
            this.chkHasAttachments = new DevExpress.XtraEditors.CheckEdit();
            this.cboDateMode = new DevExpress.XtraEditors.ComboBoxEdit();
            this.dateFilter = new DevExpress.XtraEditors.DateEdit();
            this.cboProject = new DevExpress.XtraEditors.LookUpEdit();
            this.chkIsNote = new DevExpress.XtraEditors.CheckEdit();
            this.chkIsPrompt = new DevExpress.XtraEditors.CheckEdit();
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.emptyState = new ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl();
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colProject = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.detailTable = new System.Windows.Forms.TableLayoutPanel();
            this.markdownDetail = new ZaldeRix.App.CustomControls.Markdown.MarkdownViewControl();
            this.lblMeta = new DevExpress.XtraEditors.LabelControl();
            this.btnGoTo = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxType)).BeginInit();
            this.rootTable.SuspendLayout();
            this.filterTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboTags.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHasAttachments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDateMode.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFilter.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsNote.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsPrompt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            this.detailTable.SuspendLayout();
            this.SuspendLayout();
            // 
            // svgImageCollectionType
            // 
            this.svgImageCollectionType.Add("bo_note", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollectionType.bo_note"))));
            this.svgImageCollectionType.Add("actions_comment", ((DevExpress.Utils.Svg.SvgImage)(resources.GetObject("svgImageCollectionType.actions_comment"))));
            // 
            // repositoryItemImageComboBoxType
            // 
            this.repositoryItemImageComboBoxType.AllowFocused = false;
            this.repositoryItemImageComboBoxType.AutoHeight = false;
            this.repositoryItemImageComboBoxType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Note", ZaldeRix.Core.Search.SearchResultType.Note, 0),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem("Prompt", ZaldeRix.Core.Search.SearchResultType.Prompt, 1)});
            this.repositoryItemImageComboBoxType.Name = "repositoryItemImageComboBoxType";
            this.repositoryItemImageComboBoxType.SmallImages = this.svgImageCollectionType;
            // 
            // rootTable
            // 
            this.rootTable.ColumnCount = 1;
            this.rootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootTable.Controls.Add(this.lblResultCount, 0, 0);
            this.rootTable.Controls.Add(this.filterTable, 0, 1);
            this.rootTable.Controls.Add(this.splitContainer, 0, 2);
            this.rootTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rootTable.Location = new System.Drawing.Point(0, 0);
            this.rootTable.Name = "rootTable";
            this.rootTable.RowCount = 3;
            this.rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 22F));
            this.rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.rootTable.Size = new System.Drawing.Size(900, 600);
            this.rootTable.TabIndex = 0;
            // 
            // lblResultCount
            // 
            this.lblResultCount.Appearance.Font = new System.Drawing.Font("Segoe UI", 8.5F);
            this.lblResultCount.Appearance.Options.UseFont = true;
            this.lblResultCount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblResultCount.Location = new System.Drawing.Point(3, 3);
            this.lblResultCount.Name = "lblResultCount";
            this.lblResultCount.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
            this.lblResultCount.Size = new System.Drawing.Size(894, 16);
            this.lblResultCount.TabIndex = 0;
            // 
            // filterTable
            // 
            this.filterTable.ColumnCount = 8;
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 26F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 18F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 70F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 96F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 22F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 80F));
            this.filterTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 82F));
            this.filterTable.Controls.Add(this.txtKeyword, 0, 0);
            this.filterTable.Controls.Add(this.cboTags, 1, 0);
            this.filterTable.Controls.Add(this.chkHasAttachments, 2, 0);
            this.filterTable.Controls.Add(this.cboDateMode, 3, 0);
            this.filterTable.Controls.Add(this.dateFilter, 4, 0);
            this.filterTable.Controls.Add(this.cboProject, 5, 0);
            this.filterTable.Controls.Add(this.chkIsNote, 6, 0);
            this.filterTable.Controls.Add(this.chkIsPrompt, 7, 0);
            this.filterTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.filterTable.Location = new System.Drawing.Point(3, 25);
            this.filterTable.Name = "filterTable";
            this.filterTable.RowCount = 1;
            this.filterTable.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.filterTable.Size = new System.Drawing.Size(894, 26);
            this.filterTable.TabIndex = 0;
            // 
            // txtKeyword
            // 
            this.txtKeyword.DefaultImage = ImageResources.ResourceIcon41();
            this.txtKeyword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtKeyword.Location = new System.Drawing.Point(3, 3);
            this.txtKeyword.Name = "txtKeyword";
            this.txtKeyword.Size = new System.Drawing.Size(173, 20);
            this.txtKeyword.StepInterval = 50;
            this.txtKeyword.TabIndex = 0;
            this.txtKeyword.WaitTime = 1F;
            this.txtKeyword.TextWaitEnded += new ZaldeRix.App.CustomControls.OnTextWaitEnded(this.txtKeyword_TextWaitEnded);
            // 
            // cboTags
            // 
            this.cboTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboTags.Location = new System.Drawing.Point(182, 3);
            this.cboTags.Name = "cboTags";
            this.cboTags.Properties.NullValuePrompt = "Tags (notes only)…";
            this.cboTags.Size = new System.Drawing.Size(118, 20);
            this.cboTags.TabIndex = 1;
            this.cboTags.EditValueChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // chkHasAttachments
            // 
            this.chkHasAttachments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkHasAttachments.Location = new System.Drawing.Point(306, 3);
            this.chkHasAttachments.Name = "chkHasAttachments";
            this.chkHasAttachments.Properties.Caption = "Has Attachments";
            this.chkHasAttachments.Size = new System.Drawing.Size(104, 20);
            this.chkHasAttachments.TabIndex = 2;
            this.chkHasAttachments.CheckedChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // cboDateMode
            // 
            this.cboDateMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboDateMode.Location = new System.Drawing.Point(416, 3);
            this.cboDateMode.Name = "cboDateMode";
            this.cboDateMode.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboDateMode.Properties.Items.AddRange(new object[] {
            "None",
            "On",
            "Before",
            "After"});
            this.cboDateMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboDateMode.Size = new System.Drawing.Size(64, 20);
            this.cboDateMode.TabIndex = 3;
            this.cboDateMode.SelectedIndexChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // dateFilter
            // 
            this.dateFilter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateFilter.EditValue = null;
            this.dateFilter.Location = new System.Drawing.Point(486, 3);
            this.dateFilter.Name = "dateFilter";
            this.dateFilter.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateFilter.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateFilter.Size = new System.Drawing.Size(90, 20);
            this.dateFilter.TabIndex = 4;
            this.dateFilter.EditValueChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // cboProject
            // 
            this.cboProject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cboProject.Location = new System.Drawing.Point(582, 3);
            this.cboProject.Name = "cboProject";
            this.cboProject.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Close)});
            this.cboProject.Properties.Columns.AddRange(new DevExpress.XtraEditors.Controls.LookUpColumnInfo[] {
            new DevExpress.XtraEditors.Controls.LookUpColumnInfo("DisplayText", "Project")});
            this.cboProject.Properties.DisplayMember = "DisplayText";
            this.cboProject.Properties.NullText = "All Projects";
            this.cboProject.Properties.ShowFooter = false;
            this.cboProject.Properties.ShowHeader = false;
            this.cboProject.Properties.ValueMember = "Id";
            this.cboProject.Size = new System.Drawing.Size(146, 20);
            this.cboProject.TabIndex = 5;
            this.cboProject.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.cboProject_ButtonClick);
            this.cboProject.EditValueChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // chkIsNote
            // 
            this.chkIsNote.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkIsNote.Location = new System.Drawing.Point(734, 3);
            this.chkIsNote.Name = "chkIsNote";
            this.chkIsNote.Properties.Caption = "Is Note";
            this.chkIsNote.Size = new System.Drawing.Size(74, 20);
            this.chkIsNote.TabIndex = 6;
            this.chkIsNote.CheckedChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // chkIsPrompt
            // 
            this.chkIsPrompt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.chkIsPrompt.Location = new System.Drawing.Point(814, 3);
            this.chkIsPrompt.Name = "chkIsPrompt";
            this.chkIsPrompt.Properties.Caption = "Is Prompt";
            this.chkIsPrompt.Size = new System.Drawing.Size(77, 20);
            this.chkIsPrompt.TabIndex = 7;
            this.chkIsPrompt.CheckedChanged += new System.EventHandler(this.Filter_Changed);
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Horizontal = false;
            this.splitContainer.Location = new System.Drawing.Point(3, 57);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.gridControl);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel2.Controls.Add(this.detailTable);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(894, 540);
            this.splitContainer.SplitterPosition = 320;
            this.splitContainer.TabIndex = 1;
            // 
            // gridControl
            // 
            this.gridControl.Controls.Add(this.emptyState);
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemImageComboBoxType});
            this.gridControl.Size = new System.Drawing.Size(894, 320);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // emptyState
            // 
            this.emptyState.Dock = System.Windows.Forms.DockStyle.Fill;
            this.emptyState.Location = new System.Drawing.Point(0, 0);
            this.emptyState.Name = "emptyState";
            this.emptyState.Size = new System.Drawing.Size(894, 320);
            this.emptyState.TabIndex = 0;
            this.emptyState.Visible = false;
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colType,
            this.colProject,
            this.colText,
            this.colDate});
            this.gridView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFullFocus;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colDate, DevExpress.Data.ColumnSortOrder.Descending)});
            this.gridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            this.gridView.DoubleClick += new System.EventHandler(this.gridView_DoubleClick);
            // 
            // colType
            // 
            this.colType.Caption = "Type";
            this.colType.ColumnEdit = this.repositoryItemImageComboBoxType;
            this.colType.FieldName = "Type";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 0;
            this.colType.Width = 70;
            // 
            // colProject
            // 
            this.colProject.Caption = "Project";
            this.colProject.FieldName = "ProjectName";
            this.colProject.Name = "colProject";
            this.colProject.Visible = true;
            this.colProject.VisibleIndex = 1;
            this.colProject.Width = 150;
            // 
            // colText
            // 
            this.colText.Caption = "Text";
            this.colText.FieldName = "Text";
            this.colText.Name = "colText";
            this.colText.Visible = true;
            this.colText.VisibleIndex = 2;
            this.colText.Width = 450;
            // 
            // colDate
            // 
            this.colDate.Caption = "Date";
            this.colDate.FieldName = "Date";
            this.colDate.Name = "colDate";
            this.colDate.Visible = true;
            this.colDate.VisibleIndex = 3;
            this.colDate.Width = 140;
            // 
            // detailTable
            // 
            this.detailTable.ColumnCount = 1;
            this.detailTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.detailTable.Controls.Add(this.markdownDetail, 0, 0);
            this.detailTable.Controls.Add(this.lblMeta, 0, 1);
            this.detailTable.Controls.Add(this.btnGoTo, 0, 2);
            this.detailTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.detailTable.Location = new System.Drawing.Point(0, 0);
            this.detailTable.Name = "detailTable";
            this.detailTable.RowCount = 3;
            this.detailTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.detailTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.detailTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 34F));
            this.detailTable.Size = new System.Drawing.Size(894, 210);
            this.detailTable.TabIndex = 0;
            // 
            // markdownDetail
            // 
            this.markdownDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.markdownDetail.Location = new System.Drawing.Point(3, 3);
            this.markdownDetail.Name = "markdownDetail";
            this.markdownDetail.Size = new System.Drawing.Size(888, 144);
            this.markdownDetail.TabIndex = 0;
            // 
            // lblMeta
            // 
            this.lblMeta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblMeta.Location = new System.Drawing.Point(3, 153);
            this.lblMeta.Name = "lblMeta";
            this.lblMeta.Size = new System.Drawing.Size(888, 20);
            this.lblMeta.TabIndex = 1;
            // 
            // btnGoTo
            // 
            this.btnGoTo.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.btnGoTo.Enabled = false;
            this.btnGoTo.Location = new System.Drawing.Point(786, 180);
            this.btnGoTo.Name = "btnGoTo";
            this.btnGoTo.Size = new System.Drawing.Size(105, 26);
            this.btnGoTo.TabIndex = 2;
            this.btnGoTo.Text = "Go to →";
            this.btnGoTo.Click += new System.EventHandler(this.btnGoTo_Click);
            // 
            // SearcherDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rootTable);
            this.Name = "SearcherDocument";
            this.Size = new System.Drawing.Size(900, 600);
            ((System.ComponentModel.ISupportInitialize)(this.svgImageCollectionType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageComboBoxType)).EndInit();
            this.rootTable.ResumeLayout(false);
            this.rootTable.PerformLayout();
            this.filterTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboTags.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHasAttachments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboDateMode.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFilter.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsNote.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkIsPrompt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            this.detailTable.ResumeLayout(false);
            this.detailTable.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
