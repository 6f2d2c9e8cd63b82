using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace ZaldeRix.App.Forms.ScheduledPrompts;

partial class ScheduledPromptsDocument
{
    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.TableLayoutPanel rootTable;
    private DevExpress.XtraEditors.PanelControl pnlButtons;
    private DevExpress.XtraEditors.SimpleButton btnNew;
    private DevExpress.XtraEditors.SimpleButton btnEdit;
    private DevExpress.XtraEditors.SimpleButton btnClone;
    private DevExpress.XtraEditors.SimpleButton btnCancelEntry;
    private DevExpress.XtraEditors.SimpleButton btnRunHistory;
    private DevExpress.XtraEditors.SimpleButton btnRunNow;
    private DevExpress.XtraEditors.SimpleButton btnRefresh;

    private DevExpress.XtraGrid.GridControl gridEntries;
    private ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl emptyState;
    /// <summary>View of the top-level entries (child rows excluded) — the grid's MainView.</summary>
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewEntries;
    private DevExpress.XtraGrid.Columns.GridColumn colName;
    private DevExpress.XtraGrid.Columns.GridColumn colTrigger;
    private DevExpress.XtraGrid.Columns.GridColumn colWhen;
    private DevExpress.XtraGrid.Columns.GridColumn colStatus;
    private DevExpress.XtraGrid.Columns.GridColumn colSteps;

    /// <summary>Child <see cref="GridView"/> for the grid's single detail level — its DataSource
    /// is each EntryRow's Children list, which is only populated on a parent row.</summary>
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewCryptChildren;
    private DevExpress.XtraGrid.Columns.GridColumn colChildName;
    private DevExpress.XtraGrid.Columns.GridColumn colChildWhen;
    private DevExpress.XtraGrid.Columns.GridColumn colChildStatus;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            components?.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.rootTable = new System.Windows.Forms.TableLayoutPanel();
        this.pnlButtons = new DevExpress.XtraEditors.PanelControl();
        this.btnNew = new DevExpress.XtraEditors.SimpleButton();
        this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
        this.btnClone = new DevExpress.XtraEditors.SimpleButton();
        this.btnCancelEntry = new DevExpress.XtraEditors.SimpleButton();
        this.btnRunHistory = new DevExpress.XtraEditors.SimpleButton();
        this.btnRunNow = new DevExpress.XtraEditors.SimpleButton();
        this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
        this.gridEntries = new DevExpress.XtraGrid.GridControl();
        this.emptyState = new ZaldeRix.App.CustomControls.EmptyState.EmptyStateControl();
        this.gridViewEntries = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colTrigger = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colWhen = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colSteps = new DevExpress.XtraGrid.Columns.GridColumn();
        this.gridViewCryptChildren = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colChildName = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colChildWhen = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colChildStatus = new DevExpress.XtraGrid.Columns.GridColumn();
        this.rootTable.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).BeginInit();
        this.pnlButtons.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.gridEntries)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewEntries)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewCryptChildren)).BeginInit();
        this.SuspendLayout();
        // rootTable
        this.rootTable.ColumnCount = 1;
        this.rootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rootTable.Controls.Add(this.pnlButtons, 0, 0);
        this.rootTable.Controls.Add(this.gridEntries, 0, 1);
        this.rootTable.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rootTable.Location = new System.Drawing.Point(0, 0);
        this.rootTable.Name = "rootTable";
        this.rootTable.RowCount = 2;
        this.rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 38F));
        this.rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.rootTable.Size = new System.Drawing.Size(900, 600);
        this.rootTable.TabIndex = 0;
        // pnlButtons
        this.pnlButtons.Controls.Add(this.btnNew);
        this.pnlButtons.Controls.Add(this.btnEdit);
        this.pnlButtons.Controls.Add(this.btnClone);
        this.pnlButtons.Controls.Add(this.btnCancelEntry);
        this.pnlButtons.Controls.Add(this.btnRunHistory);
        this.pnlButtons.Controls.Add(this.btnRunNow);
        this.pnlButtons.Controls.Add(this.btnRefresh);
        this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Fill;
        this.pnlButtons.Location = new System.Drawing.Point(3, 3);
        this.pnlButtons.Name = "pnlButtons";
        this.pnlButtons.Size = new System.Drawing.Size(894, 32);
        this.pnlButtons.TabIndex = 0;
        // btnNew
        this.btnNew.Location = new System.Drawing.Point(4, 3);
        this.btnNew.Name = "btnNew";
        this.btnNew.Size = new System.Drawing.Size(100, 26);
        this.btnNew.TabIndex = 0;
        this.btnNew.Text = "New";
        this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
        // btnEdit
        this.btnEdit.Location = new System.Drawing.Point(110, 3);
        this.btnEdit.Name = "btnEdit";
        this.btnEdit.Size = new System.Drawing.Size(100, 26);
        this.btnEdit.TabIndex = 1;
        this.btnEdit.Text = "Edit";
        this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
        // btnClone
        this.btnClone.Location = new System.Drawing.Point(216, 3);
        this.btnClone.Name = "btnClone";
        this.btnClone.Size = new System.Drawing.Size(100, 26);
        this.btnClone.TabIndex = 2;
        this.btnClone.Text = "Clone";
        this.btnClone.Click += new System.EventHandler(this.btnClone_Click);
        // btnCancelEntry
        this.btnCancelEntry.Location = new System.Drawing.Point(322, 3);
        this.btnCancelEntry.Name = "btnCancelEntry";
        this.btnCancelEntry.Size = new System.Drawing.Size(120, 26);
        this.btnCancelEntry.TabIndex = 3;
        this.btnCancelEntry.Text = "Cancel / Delete";
        this.btnCancelEntry.Click += new System.EventHandler(this.btnCancelEntry_Click);
        // btnRunHistory
        this.btnRunHistory.Location = new System.Drawing.Point(448, 3);
        this.btnRunHistory.Name = "btnRunHistory";
        this.btnRunHistory.Size = new System.Drawing.Size(110, 26);
        this.btnRunHistory.TabIndex = 4;
        this.btnRunHistory.Text = "Run History";
        this.btnRunHistory.Click += new System.EventHandler(this.btnRunHistory_Click);
        // btnRunNow
        this.btnRunNow.Location = new System.Drawing.Point(564, 3);
        this.btnRunNow.Name = "btnRunNow";
        this.btnRunNow.Size = new System.Drawing.Size(110, 26);
        this.btnRunNow.TabIndex = 5;
        this.btnRunNow.Text = "Run Now";
        this.btnRunNow.Click += new System.EventHandler(this.btnRunNow_Click);
        // btnRefresh
        this.btnRefresh.Location = new System.Drawing.Point(680, 3);
        this.btnRefresh.Name = "btnRefresh";
        this.btnRefresh.Size = new System.Drawing.Size(100, 26);
        this.btnRefresh.TabIndex = 6;
        this.btnRefresh.Text = "Refresh";
        this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
        // gridEntries
        this.gridEntries.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridEntries.Location = new System.Drawing.Point(3, 41);
        this.gridEntries.MainView = this.gridViewEntries;
        this.gridEntries.Controls.Add(this.emptyState);
        this.gridEntries.Name = "gridEntries";
        this.gridEntries.Size = new System.Drawing.Size(894, 556);
        this.gridEntries.TabIndex = 1;
        this.gridEntries.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewEntries,
            this.gridViewCryptChildren});
        // Each root row's Children become child rows bound on this relation (EntryRow.Children),
        // so a parent's children show nested, with expand indicators, within the one grid.
        this.gridEntries.LevelTree.Nodes.Add("Children", this.gridViewCryptChildren);
        // emptyState
        this.emptyState.Dock = System.Windows.Forms.DockStyle.Fill;
        this.emptyState.Location = new System.Drawing.Point(0, 0);
        this.emptyState.Name = "emptyState";
        this.emptyState.Size = new System.Drawing.Size(894, 556);
        this.emptyState.TabIndex = 0;
        this.emptyState.Visible = false;
        // gridViewEntries — the top-level scheduled-entry rows.
        this.gridViewEntries.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colTrigger,
            this.colWhen,
            this.colStatus,
            this.colSteps});
        this.gridViewEntries.GridControl = this.gridEntries;
        this.gridViewEntries.Name = "gridViewEntries";
        this.gridViewEntries.OptionsBehavior.Editable = false;
        this.gridViewEntries.OptionsCustomization.AllowGroup = false;
        this.gridViewEntries.OptionsSelection.MultiSelect = false;
        this.gridViewEntries.OptionsView.ShowGroupPanel = false;
        this.gridViewEntries.FocusRectStyle = DrawFocusRectStyle.RowFullFocus;
        this.gridViewEntries.DoubleClick += new System.EventHandler(this.gridViewEntries_DoubleClick);
        this.gridViewEntries.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridEntries_FocusedRowChanged);
        // colName
        this.colName.Caption = "Name";
        this.colName.FieldName = "Name";
        this.colName.Name = "colName";
        this.colName.Visible = true;
        this.colName.VisibleIndex = 0;
        this.colName.Width = 220;
        // colTrigger
        this.colTrigger.Caption = "Trigger";
        this.colTrigger.FieldName = "Trigger";
        this.colTrigger.Name = "colTrigger";
        this.colTrigger.Visible = true;
        this.colTrigger.VisibleIndex = 1;
        this.colTrigger.Width = 90;
        // colWhen
        this.colWhen.Caption = "When";
        this.colWhen.FieldName = "When";
        this.colWhen.Name = "colWhen";
        this.colWhen.Visible = true;
        this.colWhen.VisibleIndex = 2;
        this.colWhen.Width = 160;
        // colStatus
        this.colStatus.Caption = "Status";
        this.colStatus.FieldName = "Status";
        this.colStatus.Name = "colStatus";
        this.colStatus.Visible = true;
        this.colStatus.VisibleIndex = 3;
        this.colStatus.Width = 90;
        // colSteps
        this.colSteps.Caption = "Steps";
        this.colSteps.FieldName = "Steps";
        this.colSteps.Name = "colSteps";
        this.colSteps.Visible = true;
        this.colSteps.VisibleIndex = 4;
        this.colSteps.Width = 60;
        // gridViewCryptChildren — a parent row's child crypt fires, nested under it in the one grid.
        this.gridViewCryptChildren.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colChildName,
            this.colChildWhen,
            this.colChildStatus});
        this.gridViewCryptChildren.Name = "gridViewCryptChildren";
        this.gridViewCryptChildren.OptionsBehavior.Editable = false;
        this.gridViewCryptChildren.OptionsCustomization.AllowGroup = false;
        this.gridViewCryptChildren.OptionsSelection.MultiSelect = false;
        this.gridViewCryptChildren.OptionsView.ShowGroupPanel = false;
        this.gridViewCryptChildren.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridEntries_FocusedRowChanged);
        // colChildName
        this.colChildName.Caption = "Name";
        this.colChildName.FieldName = "Name";
        this.colChildName.Name = "colChildName";
        this.colChildName.Visible = true;
        this.colChildName.VisibleIndex = 0;
        this.colChildName.Width = 220;
        // colChildWhen
        this.colChildWhen.Caption = "Fired At";
        this.colChildWhen.FieldName = "When";
        this.colChildWhen.Name = "colChildWhen";
        this.colChildWhen.Visible = true;
        this.colChildWhen.VisibleIndex = 1;
        this.colChildWhen.Width = 160;
        // colChildStatus
        this.colChildStatus.Caption = "Status";
        this.colChildStatus.FieldName = "Status";
        this.colChildStatus.Name = "colChildStatus";
        this.colChildStatus.Visible = true;
        this.colChildStatus.VisibleIndex = 2;
        this.colChildStatus.Width = 90;
        // root
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.rootTable);
        this.Name = "ScheduledPromptsDocument";
        this.Size = new System.Drawing.Size(900, 600);
        this.rootTable.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pnlButtons)).EndInit();
        this.pnlButtons.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.gridEntries)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewEntries)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridViewCryptChildren)).EndInit();
        this.ResumeLayout(false);
    }
}
