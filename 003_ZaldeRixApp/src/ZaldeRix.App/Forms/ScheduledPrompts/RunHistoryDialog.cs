/*
 * Shows the run history of one scheduled prompt entry in two linked read-only grids. LoadRuns
 * reads the entry's runs into display rows for the top grid. Focusing a run makes BuildStepRunRows
 * pair the entry's steps with that run's step records for the bottom grid. Icon columns on either
 * grid open a modal details dialog. Refresh re-reads the runs and tries to re-focus the run that
 * was selected before.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Utils;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
	/// <summary>
	/// Shows past executions of a scheduled prompt entry. Each fire of the entry is a
	/// "run", with every step of the chain attempted in that same fire. Select a run on
	/// the top grid to see its step-by-step timeline on the bottom grid; click Details
	/// on either grid for full text / breadcrumbs.
	///
	/// Data is snapshotted when the dialog opens; click Refresh to re-read the database
	/// (e.g. on a still-Running fire) without closing and reopening.
	/// </summary>
	public class RunHistoryDialog : DevExpress.XtraEditors.XtraForm
	{
		/// <summary>
		/// Every timestamp in the run/step detail grids uses this exact local-time format
		/// (MM/dd/yyyy HH:mm:ss), materialized eagerly when building each row's display string at
		/// LoadRuns/BuildStepRunRows time.
		/// </summary>
		private const string TimestampFormat = "MM/dd/yyyy HH:mm:ss";
 
		/// <summary>
		/// Source for runs, steps and step runs. It is read only in the constructor chain and the
		/// event handlers, never written.
		/// </summary>
		private readonly IScheduledPromptRepository _repository;
 
		/// <summary>
		/// Keys both GetRuns and GetSteps, so the step list is the entry's chain as stored now, not
		/// a copy saved with the run.
		/// </summary>
		private readonly Guid _entryId;
		private System.ComponentModel.IContainer components;
		private DevExpress.XtraEditors.SplitContainerControl splitContainer;
		private DevExpress.XtraGrid.GridControl gridRuns;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewRuns;
		private DevExpress.XtraGrid.Columns.GridColumn colStarted;
		private DevExpress.XtraGrid.Columns.GridColumn colFinished;
		private DevExpress.XtraGrid.Columns.GridColumn colOutcome;
		private DevExpress.XtraGrid.Columns.GridColumn colRunDetail;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditRunDetail;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.SimpleButton btnRefresh;
		private System.Windows.Forms.Panel pnlTaskHistoryHeader;
		private DevExpress.XtraEditors.LabelControl lblTaskHistoryTitle;
		private DevExpress.XtraEditors.LabelControl helpTaskHistory;
		private DevExpress.XtraGrid.GridControl gridStepRuns;
		private DevExpress.XtraGrid.Views.Grid.GridView gridViewStepRuns;
		private DevExpress.XtraGrid.Columns.GridColumn colPromptLabel;
		private DevExpress.XtraGrid.Columns.GridColumn colStatus;
		private DevExpress.XtraGrid.Columns.GridColumn colSent;
		private DevExpress.XtraGrid.Columns.GridColumn colCompleted;
		private DevExpress.XtraGrid.Columns.GridColumn colDetails;
		private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEditDetails;
		private System.Windows.Forms.Panel pnlPromptsSentHeader;
		private DevExpress.XtraEditors.LabelControl lblPromptsSentTitle;
		private DevExpress.XtraEditors.LabelControl helpPromptsSent;

		/// <summary>
		/// The order matters: controls must exist before localizing and wiring tooltips, and both
		/// fields must be set before LoadRuns reads them.
		/// </summary>
		public RunHistoryDialog(IScheduledPromptRepository repository, Guid entryId)
		{
		this.InitializeComponent();
		ControlLocalizer.LocalizeControl(this);
			_repository = repository;
		_entryId = entryId;
		this.WireHelpTips();
			this.LoadRuns();
		}

		/// <summary>
		/// Fires whenever focus moves, including after a data source change, so the lower grid
		/// always follows the focused run. With no run focused it is cleared.
		/// </summary>
		private void gridViewRuns_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// GetRow returns something other than a RunRow, or null, for handles that are not data
			// rows. The as-cast turns that case into an empty lower grid.
			var runRow = this.gridViewRuns.GetRow(e.FocusedRowHandle) as RunHistoryDialog.RunRow;
			this.gridStepRuns.DataSource = runRow == null ? null : this.BuildStepRunRows(runRow.Id);
		}

		private void gridViewStepRuns_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			// colDetails is matched by reference, so only clicks on the icon column open the
			// dialog.
			if (e.Column != this.colDetails)
			{
				return;
			}
			var stepRow = this.gridViewStepRuns.GetRow(e.RowHandle) as RunHistoryDialog.StepRunRow;
			if (stepRow == null)
			{
				return;
			}
			using (var dialog = new PromptDetailsDialog(stepRow.PromptLabel, stepRow.ProjectName, stepRow.ProjectPath, stepRow.PromptText, stepRow.LastReplyText))
			{
				dialog.ShowDialog(this);
			}
		}

		/// <summary>
		/// Same pattern as the step grid: only the colRunDetail icon cell opens RunDetailDialog,
		/// using the display strings already built in LoadRuns.
		/// </summary>
		private void gridViewRuns_RowCellClick(object sender, DevExpress.XtraGrid.Views.Grid.RowCellClickEventArgs e)
		{
			if (e.Column != this.colRunDetail)
			{
				return;
			}
			var runRow = this.gridViewRuns.GetRow(e.RowHandle) as RunHistoryDialog.RunRow;
			if (runRow == null)
			{
				return;
			}
			using (var dialog = new RunDetailDialog(runRow.Started, runRow.Finished, runRow.Outcome, runRow.Detail))
			{
				dialog.ShowDialog(this);
			}
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			// Captured before LoadRuns, because the new list replaces every row and the old
			// focused row object stops being part of the grid.
			Guid? previouslySelectedId = (this.gridViewRuns.GetFocusedRow() as RunHistoryDialog.RunRow)?.Id;
			this.LoadRuns();
			if (previouslySelectedId.HasValue)
			{
				// Searches by Id rather than by index, since new runs may have shifted positions.
				// If the run is gone, focus stays wherever the grid put it.
				for (int i = 0; i < this.gridViewRuns.RowCount; i++)
				{
					var row = this.gridViewRuns.GetRow(i) as RunHistoryDialog.RunRow;
					if (row?.Id == previouslySelectedId.Value)
					{
						this.gridViewRuns.FocusedRowHandle = i;
						break;
					}
				}
			}
		}

		private void LoadRuns()
		{
			// Timestamps are turned into local-time strings here, once. A run with no
			// FinishedAtUtc shows "-", for example one that is still Running.
			List<RunRow> rows = (from run in this._repository.GetRuns(this._entryId)
				select new RunHistoryDialog.RunRow
				{
					Id = run.Id,
					Started = run.StartedAtUtc.ToLocalTime().ToString(RunHistoryDialog.TimestampFormat),
					Finished = ((!run.FinishedAtUtc.HasValue) ? null : run.FinishedAtUtc.Value.ToLocalTime().ToString(RunHistoryDialog.TimestampFormat)) ?? "-",
					Outcome = Localizer2.TranslateEnum<ScheduledRunOutcome>(run.Outcome),
					Detail = run.Detail
				}).ToList<RunHistoryDialog.RunRow>();
			this.gridRuns.DataSource = rows;
		}

		/// <summary>
		/// Builds one row per step of the entry, in the order GetSteps returns them, whether or not
		/// this run reached that step.
		/// </summary>
		private List<RunHistoryDialog.StepRunRow> BuildStepRunRows(Guid runId)
		{
			IReadOnlyList<ScheduledPromptStep> steps = this._repository.GetSteps(this._entryId);
			// Step runs are looked up by StepId. LINQ's ToDictionary requires each StepId to
			// appear at most once in a run and throws on a duplicate.
			Dictionary<Guid, ScheduledPromptStepRun> stepRunByStepId = this._repository.GetStepRuns(runId).ToDictionary((ScheduledPromptStepRun sr) => sr.StepId);
			// Opens a fresh default SQLite connection and reads every project on each focus
			// change, so project names reflect the database at that moment.
			Dictionary<Guid, Project> projectsById = new ProjectRepository(SqliteConnectionFactory.CreateDefault()).GetAll().ToDictionary((Project p) => p.Id);
			List<RunHistoryDialog.StepRunRow> result = new List<RunHistoryDialog.StepRunRow>();
			for (int i = 0; i < steps.Count; i++)
			{
				ScheduledPromptStep step = steps[i];
				// A step with no record for this run leaves stepRun null. Its row then shows
				// Pending, "-" timestamps and no reply.
				stepRunByStepId.TryGetValue(step.Id, out ScheduledPromptStepRun stepRun);
				Project project;
				// Resolves to null in two cases: the step has no ProjectId, or its ProjectId is no
				// longer among the projects. ProjectName below tells these apart as "(deleted
				// project)" versus "Online (pinned terminal)".
				Project project2 = (step.ProjectId.HasValue && projectsById.TryGetValue(step.ProjectId.Value, out project)) ? project : null;
				Project target = project2;
				// The label comes from the list position, not a stored step number. Index 0 is
				// "Initial" and index 2, for example, becomes "Chain 2".
				result.Add(new RunHistoryDialog.StepRunRow
				{
					PromptLabel = ((i == 0) ? Localizer2.Translate("RunHistoryDialog.step.Initial", "Initial", Array.Empty<object>()) : Localizer2.Translate("RunHistoryDialog.step.Chain", "Chain {0}", new object[] { i })),
					Status = Localizer2.TranslateEnum<ScheduledStepStatus>(((stepRun != null) ? stepRun.Status : ScheduledStepStatus.Pending)),
					Sent = ((stepRun?.WhenSent == null) ? null : stepRun.WhenSent.Value.ToLocalTime().ToString(RunHistoryDialog.TimestampFormat)) ?? "-",
					Completed = ((stepRun?.WhenCompleted == null) ? null : stepRun.WhenCompleted.Value.ToLocalTime().ToString(RunHistoryDialog.TimestampFormat)) ?? "-",
					ProjectName = (target?.Name ?? (step.ProjectId.HasValue ? Localizer2.Translate("RunHistoryDialog.step.DeletedProject", "(deleted project)", Array.Empty<object>()) : Localizer2.Translate("RunHistoryDialog.step.OnlinePinned", "Online (pinned terminal)", Array.Empty<object>()))),
					ProjectPath = target?.Path ?? "-",
					PromptText = step.PromptText,
					LastReplyText = stepRun?.LastReplyText
				});
			}
			return result;
		}

		/// <summary>
		/// Attaches rich tooltips to the two icon-only labels in the grid headers. The texts go
		/// through Localizer2 with English fallbacks.
		/// </summary>
		private void WireHelpTips()
		{
			helpTaskHistory.SuperTip = BuildHelpTip(Localizer2.Translate("RunHistoryDialog.help.TaskHistory.Title", "Task History", Array.Empty<object>()), Localizer2.Translate("RunHistoryDialog.help.TaskHistory.Body", "Each row is one execution ('run') of this entry's whole chain. A one-time Alive/Online entry has exactly one row; a recurring Crypt entry accumulates a new row every time Windows Task Scheduler fires it. Select a run to see its step-by-step timeline below. Click the magnifying-glass icon to see that run's full breadcrumb log. This dialog only loads once when opened — use Refresh to see a still-in-progress run's latest state.", Array.Empty<object>()));
			helpPromptsSent.SuperTip = BuildHelpTip(Localizer2.Translate("RunHistoryDialog.help.PromptsSent.Title", "Prompts Sent", Array.Empty<object>()), Localizer2.Translate("RunHistoryDialog.help.PromptsSent.Body", "Every step of the chain, in order, for the run selected above — 'Initial' is step 0 (fires immediately), 'Chain 1'/'Chain 2'/... are the gated follow-up steps. Status shows how that step ended (or Pending/Sent/Working if the run hasn't reached that far yet). Sent/Completed show when that step's prompt was written to its terminal and when Claude finished responding. Click the magnifying-glass icon to see that step's exact prompt text and Claude's captured reply.", Array.Empty<object>()));
		}

		/// <summary>
		/// Builds a two-item tooltip: a bold title item followed by a body item.
		/// </summary>
		private static DevExpress.Utils.SuperToolTip BuildHelpTip(string title, string description)
		{
			return new DevExpress.Utils.SuperToolTip
			{
				Items =
				{
					new DevExpress.Utils.ToolTipTitleItem { Text = title },
					new DevExpress.Utils.ToolTipItem { Text = description }
				}
			};
		}

		/// <summary>
		/// Display-only projection of a run. Started, Finished and Outcome are already formatted
		/// strings, so the grid sorts them as text.
		/// </summary>
		private sealed class RunRow
		{
			public Guid Id { get; set; }
			public string Started { get; set; }
			public string Finished { get; set; }
			public string Outcome { get; set; }
			public string Detail { get; set; }
			/// <summary>
			/// Every row carries the same icon value so the picture column has something to render.
			/// Clicks are detected by column, not by this value.
			/// </summary>
			public System.Drawing.Image DetailIcon { get; set; } = ImageResources.ResourceIcon33();
		}

		/// <summary>
		/// Field names here must match the FieldName values set in InitializeComponent. Renaming a
		/// property silently empties its column.
		/// </summary>
		private sealed class StepRunRow
		{
			public string PromptLabel { get; set; }
			public string Status { get; set; }
			public string Sent { get; set; }
			public string Completed { get; set; }
			public string ProjectName { get; set; }
			public string ProjectPath { get; set; }
			public string PromptText { get; set; }
			public string LastReplyText { get; set; }
			public System.Drawing.Image DetailsIcon { get; set; } = ImageResources.ResourceIcon33();
		}

		/// <summary>
		/// Disposes the designer component container when disposing explicitly, then lets the base
		/// form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				components?.Dispose();
			}
		base.Dispose(disposing);
		}

		/// <summary>
		/// Each BeginInit or SuspendLayout at the top is paired with an EndInit or ResumeLayout at
		/// the bottom. btnClose has DialogResult OK, so clicking it closes the modal dialog without
		/// any handler.
		/// </summary>
		private void InitializeComponent()
		{
			this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
			this.gridRuns = new DevExpress.XtraGrid.GridControl();
			this.gridViewRuns = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colStarted = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colFinished = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colOutcome = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colRunDetail = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemPictureEditRunDetail = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.btnClose = new DevExpress.XtraEditors.SimpleButton();
			this.btnRefresh = new DevExpress.XtraEditors.SimpleButton();
			this.pnlTaskHistoryHeader = new System.Windows.Forms.Panel();
			this.lblTaskHistoryTitle = new DevExpress.XtraEditors.LabelControl();
			this.helpTaskHistory = new DevExpress.XtraEditors.LabelControl();
			this.gridStepRuns = new DevExpress.XtraGrid.GridControl();
			this.gridViewStepRuns = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colPromptLabel = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSent = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colCompleted = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDetails = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemPictureEditDetails = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
			this.pnlPromptsSentHeader = new System.Windows.Forms.Panel();
			this.lblPromptsSentTitle = new DevExpress.XtraEditors.LabelControl();
			this.helpPromptsSent = new DevExpress.XtraEditors.LabelControl();
			((System.ComponentModel.ISupportInitialize)this.splitContainer).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.splitContainer.Panel1).BeginInit();
			this.splitContainer.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.splitContainer.Panel2).BeginInit();
			this.splitContainer.Panel2.SuspendLayout();
			this.splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gridRuns).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewRuns).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.repositoryItemPictureEditRunDetail).BeginInit();
			this.pnlTaskHistoryHeader.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.gridStepRuns).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewStepRuns).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.repositoryItemPictureEditDetails).BeginInit();
			this.pnlPromptsSentHeader.SuspendLayout();
			this.SuspendLayout();
			this.splitContainer.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
			this.splitContainer.Horizontal = false;
			this.splitContainer.Location = new System.Drawing.Point(12, 12);
			this.splitContainer.Name = "splitContainer";
			this.splitContainer.Panel1.Controls.Add(this.gridRuns);
			this.splitContainer.Panel1.Controls.Add(this.pnlTaskHistoryHeader);
			this.splitContainer.Panel1.Text = "Panel1";
			this.splitContainer.Panel2.Controls.Add(this.gridStepRuns);
			this.splitContainer.Panel2.Controls.Add(this.pnlPromptsSentHeader);
			this.splitContainer.Panel2.Text = "Panel2";
			this.splitContainer.Size = new System.Drawing.Size(900, 480);
			this.splitContainer.SplitterPosition = 220;
			this.splitContainer.TabIndex = 0;
			this.gridRuns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridRuns.Location = new System.Drawing.Point(0, 26);
			this.gridRuns.MainView = this.gridViewRuns;
			this.gridRuns.Name = "gridRuns";
			this.gridRuns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemPictureEditRunDetail });
			this.gridRuns.Size = new System.Drawing.Size(900, 194);
			this.gridRuns.TabIndex = 1;
			this.gridRuns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewRuns });
			this.gridViewRuns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colStarted, this.colFinished, this.colOutcome, this.colRunDetail });
			this.gridViewRuns.GridControl = this.gridRuns;
			this.gridViewRuns.Name = "gridViewRuns";
			this.gridViewRuns.OptionsBehavior.Editable = false;
			this.gridViewRuns.OptionsCustomization.AllowGroup = false;
			this.gridViewRuns.OptionsSelection.MultiSelect = false;
			this.gridViewRuns.OptionsView.ShowGroupPanel = false;
			this.gridViewRuns.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridViewRuns_FocusedRowChanged);
			this.gridViewRuns.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewRuns_RowCellClick);
			this.colStarted.Caption = "Started";
			this.colStarted.FieldName = "Started";
			this.colStarted.Name = "colStarted";
			this.colStarted.Visible = true;
			this.colStarted.VisibleIndex = 0;
			this.colStarted.Width = 150;
			this.colFinished.Caption = "Finished";
			this.colFinished.FieldName = "Finished";
			this.colFinished.Name = "colFinished";
			this.colFinished.Visible = true;
			this.colFinished.VisibleIndex = 1;
			this.colFinished.Width = 150;
			this.colOutcome.Caption = "Outcome";
			this.colOutcome.FieldName = "Outcome";
			this.colOutcome.Name = "colOutcome";
			this.colOutcome.Visible = true;
			this.colOutcome.VisibleIndex = 2;
			this.colOutcome.Width = 100;
			this.colRunDetail.Caption = "Detail";
			this.colRunDetail.ColumnEdit = this.repositoryItemPictureEditRunDetail;
			this.colRunDetail.FieldName = "DetailIcon";
			this.colRunDetail.Name = "colRunDetail";
			this.colRunDetail.OptionsColumn.AllowEdit = false;
			this.colRunDetail.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colRunDetail.AppearanceCell.Options.UseTextOptions = true;
			this.colRunDetail.Visible = true;
			this.colRunDetail.VisibleIndex = 3;
			this.colRunDetail.Width = 70;
			this.repositoryItemPictureEditRunDetail.Name = "repositoryItemPictureEditRunDetail";
			this.repositoryItemPictureEditRunDetail.NullText = "";
			this.repositoryItemPictureEditRunDetail.ReadOnly = true;
			this.repositoryItemPictureEditRunDetail.ShowMenu = false;
			this.repositoryItemPictureEditRunDetail.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.pnlTaskHistoryHeader.Controls.Add(this.helpTaskHistory);
			this.pnlTaskHistoryHeader.Controls.Add(this.lblTaskHistoryTitle);
			this.pnlTaskHistoryHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlTaskHistoryHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlTaskHistoryHeader.Name = "pnlTaskHistoryHeader";
			this.pnlTaskHistoryHeader.Size = new System.Drawing.Size(900, 26);
			this.pnlTaskHistoryHeader.TabIndex = 0;
			this.lblTaskHistoryTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblTaskHistoryTitle.Appearance.Options.UseFont = true;
			this.lblTaskHistoryTitle.Location = new System.Drawing.Point(4, 6);
			this.lblTaskHistoryTitle.Name = "lblTaskHistoryTitle";
			this.lblTaskHistoryTitle.Size = new System.Drawing.Size(83, 15);
			this.lblTaskHistoryTitle.TabIndex = 0;
			this.lblTaskHistoryTitle.Text = "Task History";
			this.helpTaskHistory.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.helpTaskHistory.ImageOptions.Image = ImageResources.ResourceIcon33();
			this.helpTaskHistory.Location = new System.Drawing.Point(92, 5);
			this.helpTaskHistory.Name = "helpTaskHistory";
			this.helpTaskHistory.Size = new System.Drawing.Size(16, 16);
			this.helpTaskHistory.TabIndex = 1;
			this.helpTaskHistory.Text = "";
			this.gridStepRuns.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridStepRuns.Location = new System.Drawing.Point(0, 26);
			this.gridStepRuns.MainView = this.gridViewStepRuns;
			this.gridStepRuns.Name = "gridStepRuns";
			this.gridStepRuns.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemPictureEditDetails });
			this.gridStepRuns.Size = new System.Drawing.Size(900, 208);
			this.gridStepRuns.TabIndex = 1;
			this.gridStepRuns.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { this.gridViewStepRuns });
			this.gridViewStepRuns.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { this.colPromptLabel, this.colStatus, this.colSent, this.colCompleted, this.colDetails });
			this.gridViewStepRuns.GridControl = this.gridStepRuns;
			this.gridViewStepRuns.Name = "gridViewStepRuns";
			this.gridViewStepRuns.OptionsBehavior.Editable = false;
			this.gridViewStepRuns.OptionsCustomization.AllowGroup = false;
			this.gridViewStepRuns.OptionsView.ShowGroupPanel = false;
			this.gridViewStepRuns.RowCellClick += new DevExpress.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridViewStepRuns_RowCellClick);
			this.colPromptLabel.Caption = "Prompt";
			this.colPromptLabel.FieldName = "PromptLabel";
			this.colPromptLabel.Name = "colPromptLabel";
			this.colPromptLabel.Visible = true;
			this.colPromptLabel.VisibleIndex = 0;
			this.colPromptLabel.Width = 100;
			this.colStatus.Caption = "Status";
			this.colStatus.FieldName = "Status";
			this.colStatus.Name = "colStatus";
			this.colStatus.Visible = true;
			this.colStatus.VisibleIndex = 1;
			this.colStatus.Width = 90;
			this.colSent.Caption = "Sent";
			this.colSent.FieldName = "Sent";
			this.colSent.Name = "colSent";
			this.colSent.Visible = true;
			this.colSent.VisibleIndex = 2;
			this.colSent.Width = 150;
			this.colCompleted.Caption = "Completed";
			this.colCompleted.FieldName = "Completed";
			this.colCompleted.Name = "colCompleted";
			this.colCompleted.Visible = true;
			this.colCompleted.VisibleIndex = 3;
			this.colCompleted.Width = 150;
			this.colDetails.Caption = "Details";
			this.colDetails.ColumnEdit = this.repositoryItemPictureEditDetails;
			this.colDetails.FieldName = "DetailsIcon";
			this.colDetails.Name = "colDetails";
			this.colDetails.OptionsColumn.AllowEdit = false;
			this.colDetails.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.colDetails.AppearanceCell.Options.UseTextOptions = true;
			this.colDetails.Visible = true;
			this.colDetails.VisibleIndex = 4;
			this.colDetails.Width = 70;
			this.repositoryItemPictureEditDetails.Name = "repositoryItemPictureEditDetails";
			this.repositoryItemPictureEditDetails.NullText = "";
			this.repositoryItemPictureEditDetails.ReadOnly = true;
			this.repositoryItemPictureEditDetails.ShowMenu = false;
			this.repositoryItemPictureEditDetails.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.pnlPromptsSentHeader.Controls.Add(this.helpPromptsSent);
			this.pnlPromptsSentHeader.Controls.Add(this.lblPromptsSentTitle);
			this.pnlPromptsSentHeader.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlPromptsSentHeader.Location = new System.Drawing.Point(0, 0);
			this.pnlPromptsSentHeader.Name = "pnlPromptsSentHeader";
			this.pnlPromptsSentHeader.Size = new System.Drawing.Size(900, 26);
			this.pnlPromptsSentHeader.TabIndex = 0;
			this.lblPromptsSentTitle.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.lblPromptsSentTitle.Appearance.Options.UseFont = true;
			this.lblPromptsSentTitle.Location = new System.Drawing.Point(4, 6);
			this.lblPromptsSentTitle.Name = "lblPromptsSentTitle";
			this.lblPromptsSentTitle.Size = new System.Drawing.Size(87, 15);
			this.lblPromptsSentTitle.TabIndex = 0;
			this.lblPromptsSentTitle.Text = "Prompts Sent";
			this.helpPromptsSent.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
			this.helpPromptsSent.ImageOptions.Image = ImageResources.ResourceIcon33();
			this.helpPromptsSent.Location = new System.Drawing.Point(96, 5);
			this.helpPromptsSent.Name = "helpPromptsSent";
			this.helpPromptsSent.Size = new System.Drawing.Size(16, 16);
			this.helpPromptsSent.TabIndex = 1;
			this.helpPromptsSent.Text = "";
			this.btnClose.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnClose.Location = new System.Drawing.Point(793, 504);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(95, 28);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "Close";
			this.btnRefresh.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
			this.btnRefresh.Location = new System.Drawing.Point(12, 504);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(95, 28);
			this.btnRefresh.TabIndex = 2;
			this.btnRefresh.Text = "Refresh";
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			base.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(900, 540);
			base.Controls.Add(this.btnRefresh);
			base.Controls.Add(this.btnClose);
			base.Controls.Add(this.splitContainer);
			base.IconOptions.SvgImage = ImageResources.ResourceIcon10();
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "RunHistoryDialog";
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Run History";
			((System.ComponentModel.ISupportInitialize)this.gridRuns).EndInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewRuns).EndInit();
			((System.ComponentModel.ISupportInitialize)this.repositoryItemPictureEditRunDetail).EndInit();
			this.pnlTaskHistoryHeader.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.gridStepRuns).EndInit();
			((System.ComponentModel.ISupportInitialize)this.gridViewStepRuns).EndInit();
			((System.ComponentModel.ISupportInitialize)this.repositoryItemPictureEditDetails).EndInit();
			this.pnlPromptsSentHeader.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.splitContainer.Panel1).EndInit();
			this.splitContainer.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.splitContainer.Panel2).EndInit();
			this.splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.splitContainer).EndInit();
			this.splitContainer.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
