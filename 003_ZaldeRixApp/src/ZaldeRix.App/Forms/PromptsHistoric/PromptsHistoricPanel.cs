/*
 * Shows the recorded prompts of one bound project in a filterable grid, with the focused prompt's
 * full text in a detail pane below it. BindToProject stores the project and calls ReloadGrid.
 * ReloadGrid queries the repositories, rebuilds the rows, the count label and the empty state,
 * then focuses the first row, whose entry ShowDetail renders. The keyword box's debounce, a static
 * PromptRecorded event and the group-by-session switch all lead back into ReloadGrid or into grid
 * settings. The grid's sort and display handlers read the session lookup that ReloadGrid fills.
 */
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.CustomControls.TerminalChrome;
using ZaldeRix.App.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZaldeRix.App.Forms.PromptsHistoric
{
	/// <summary>
	/// Prompt history of the bound project. Top band: debounced keyword search,
	/// result count and a group-by-session switch. Below: a grid of every prompt
	/// sent from this project's terminals, and the selected prompt's full text
	/// with its file references.
	/// </summary>
	public class PromptsHistoricPanel : System.Windows.Forms.UserControl
	{
		// Matches quoted file references of the form @"path" inside a prompt.
		private static readonly Regex FileReferenceRegex = new Regex("@\"[^\"]+\"", RegexOptions.Compiled);

		// One grid row per prompt.
		private sealed class PromptRow
		{
			/// <summary>
			/// Property names must match the columns' FieldName strings in InitializeComponent,
			/// since the grid binds by name.
			/// </summary>
			public Image TypeIcon { get; set; }
			public int Number { get; set; }
			public string Time { get; set; }
			public string Prompt { get; set; }
			public Image AttachmentIcon { get; set; }
			public PromptHistoryEntry Entry { get; set; }
			/// <summary>
			/// Full GUID text, or empty when the entry has no session; the hidden grouping column
			/// binds here.
			/// </summary>
			public string SessionId { get; set; }
			/// <summary>
			/// First eight characters of the GUID's default text form, shown in the visible Session
			/// column.
			/// </summary>
			public string SessionShort { get; set; }
		}

		private readonly IPromptHistoryRepository _historyRepository;
		private readonly ITerminalSessionRepository _sessionRepository;
		/// <summary>
		/// Rebuilt on each reload from the project's sessions; the sort and display-text handlers
		/// look up labels and start times here.
		/// </summary>
		private readonly Dictionary<Guid, TerminalSession> _sessionsById = new Dictionary<Guid, TerminalSession>();
		private Project _boundProject;
		/// <summary>
		/// Mirrors the grid's current DataSource so list indexes can be turned into row handles and
		/// numbers.
		/// </summary>
		private List<PromptRow> _rows = new List<PromptRow>();
		/// <summary>
		/// Entries of the current result set by id, cleared and refilled by each ReloadGrid.
		/// </summary>
		private readonly Dictionary<Guid, PromptHistoryEntry> _entriesById = new Dictionary<Guid, PromptHistoryEntry>();

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TableLayoutPanel rootTable;
		private GradientHeaderPanel headerPanel;
		private LabelControl lblIcon;
		private LabelControl lblTitle;
		private LabelControl lblCount;
		private WaitTextBox txtKeyword;
		private SplitContainerControl splitContainer;
		private GridControl gridEntries;
		private EmptyStateControl emptyState;
		private GridView gridViewEntries;
		private GridColumn colTypeIcon;
		private GridColumn colNumber;
		private GridColumn colTime;
		private GridColumn colPrompt;
		private GridColumn colAttachment;
		private GridColumn colSession;
		private GridColumn colSessionId;
		private CheckEdit chkGroupBySession;
		private RepositoryItemPictureEdit repositoryItemPictureEditTypeIcon;
		private RepositoryItemPictureEdit repositoryItemPictureEditAttachment;
		private TerminalChromeControl detailControl;

		public Guid? BoundProjectId => _boundProject?.Id;

		public PromptsHistoricPanel()
		{
			InitializeComponent();

			ControlLocalizer.LocalizeControl(this);

			emptyState.Icon = ImageResources.ResourceIcon04();
			emptyState.Title = Localizer2.Translate("PromptsHistoricPanel.empty.Title", "No prompts yet");
			emptyState.Message = Localizer2.Translate("PromptsHistoricPanel.empty.Message", "Everything you send from this project's terminals is recorded here.");
			emptyState.NoMatchesTitle = Localizer2.Translate("PromptsHistoricPanel.empty.NoMatchesTitle", "No prompts match your filter");
			emptyState.NoMatchesMessage = Localizer2.Translate("PromptsHistoricPanel.empty.NoMatchesMessage", "Try a different word, or clear the filter.");

			_historyRepository = new PromptHistoryRepository(SqliteConnectionFactory.CreateDefault());
			_sessionRepository = new TerminalSessionRepository(SqliteConnectionFactory.CreateDefault());
			// A newly built control has no parent, so this is null here; BindToProject assigns it
			// again once the panel sits in a form.
			detailControl.OwnerForm = this.ParentForm;
			// The event is static, so Dispose must unsubscribe or the event keeps calling this
			// panel.
			PromptHistoryEvents.PromptRecorded += OnPromptRecorded;
		}

		private void OnPromptRecorded(PromptHistoryEntry entry)
		{
			// Ignores prompts from other projects and those arriving before any project is bound
			// or after disposal.
			if (_boundProject == null || entry.ProjectId != _boundProject.Id || this.IsDisposed)
			{
				return;
			}
			// Queues the reload onto this control's thread and returns without waiting.
			this.BeginInvoke(new Action(ReloadGrid));
		}

		private void txtKeyword_TextWaitEnded(string text, int decimals)
		{
			ReloadGrid();
		}

		private void gridViewEntries_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
		{
			var row = gridViewEntries.GetRow(e.FocusedRowHandle) as PromptRow;
			ShowDetail(row?.Entry);
		}

		private void gridViewEntries_DoubleClick(object sender, EventArgs e)
		{
			var row = gridViewEntries.GetFocusedRow() as PromptRow;
			if (row != null)
			{
				OpenViewDialog(row.Entry);
			}
		}

		private void chkGroupBySession_CheckedChanged(object sender, EventArgs e)
		{
			if (chkGroupBySession.Checked)
			{
				// The group header already names the session; hide the short id
				// column while grouped.
				colSessionId.Visible = false;
				// Grouping by a hidden column with Custom sort mode sends the group order through
				// gridViewEntries_CustomColumnSort.
				colSession.SortOrder = DevExpress.Data.ColumnSortOrder.Descending;
				colSession.GroupIndex = 0;
			}
			else
			{
				colSession.GroupIndex = -1;
				colSession.SortOrder = DevExpress.Data.ColumnSortOrder.None;
				colSessionId.Visible = true;
				// Puts the short id back between Time (2) and Prompt (4).
				colSessionId.VisibleIndex = 3;
			}
		}

		private void gridViewEntries_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
		{
			if (e.Column != colSession)
			{
				return;
			}
			// Values are ids; sort both by their sessions' start instead.
			var left = GetSessionStart(e.Value1 as string);
			var right = GetSessionStart(e.Value2 as string);
			e.Result = left.CompareTo(right);
			e.Handled = true;
		}

		/// <summary>
		/// Also supplies the group row captions while grouped by session.
		/// </summary>
		private void gridViewEntries_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			if (e.Column != colSession)
			{
				return;
			}
			var sessionId = e.Value as string;
			Guid parsed;
			TerminalSession session;
			if (string.IsNullOrEmpty(sessionId) || !Guid.TryParse(sessionId, out parsed)
				|| !_sessionsById.TryGetValue(parsed, out session))
			{
				e.DisplayText = Localizer2.Translate("PromptsHistoricPanel.session.None", "(no session)");
				return;
			}
			// "<label> · <start>"
			e.DisplayText = session.Label + " · " + session.CreatedAt.ToLocalTime().ToString("g");
		}

		public void BindToProject(Project project)
		{
			_boundProject = project;
			detailControl.OwnerForm = this.ParentForm;
			ReloadGrid();
		}

		/// <summary>
		/// Does nothing when the entry is not among the current rows, for example when a keyword
		/// filter hides it. GetRowHandle maps the list index to the row's handle under the grid's
		/// current sort.
		/// </summary>
		public void SelectEntryById(Guid entryId)
		{
			var index = _rows.FindIndex(row => row.Entry.Id == entryId);
			if (index >= 0)
			{
				gridViewEntries.FocusedRowHandle = gridViewEntries.GetRowHandle(index);
			}
		}

		private void ReloadGrid()
		{
			if (_boundProject == null)
			{
				return;
			}

			var hasKeyword = !string.IsNullOrWhiteSpace(txtKeyword.Text);

			// A row's Number is its 1-based position among every prompt in this
			// project, so it stays the same while a keyword filter is applied.
			var allEntries = _historyRepository.Search(_boundProject.Id, null);
			var numberByEntryId = new Dictionary<Guid, int>();
			for (var i = 0; i < allEntries.Count; i++)
			{
				numberByEntryId[allEntries[i].Id] = i + 1;
			}

			// With a keyword the repository is queried a second time; otherwise the full list is
			// reused.
			var entries = hasKeyword
				? _historyRepository.Search(_boundProject.Id, txtKeyword.Text)
				: allEntries;

			// The singular wording depends on the total, not the shown count; the example above
			// reads "Showing 2 of 5 prompts  (filtered)".
			lblCount.Text = (allEntries.Count == 1
				? Localizer2.Translate("PromptsHistoricPanel.count.One", "Showing {0} of {1} prompt", entries.Count, allEntries.Count)
				: Localizer2.Translate("PromptsHistoricPanel.count.Many", "Showing {0} of {1} prompts", entries.Count, allEntries.Count))
				+ (hasKeyword ? Localizer2.Translate("PromptsHistoricPanel.count.Filtered", "  (filtered)") : string.Empty);

			_entriesById.Clear();
			var newRows = new List<PromptRow>();
			foreach (var entry in entries)
			{
				_entriesById[entry.Id] = entry;
				// One @"path" reference is enough to show the attachment icon.
				var hasFile = entry.PromptText != null && FileReferenceRegex.IsMatch(entry.PromptText);

				newRows.Add(new PromptRow
				{
					TypeIcon = ToolbarIcons.GetBadge(),
					Number = numberByEntryId[entry.Id],
					Time = entry.SentAt.ToLocalTime().ToString("g"),
					Prompt = CollapseWhitespace(entry.PromptText),
					AttachmentIcon = hasFile ? ToolbarIcons.GetSvgImage() : null,
					Entry = entry,
					SessionId = entry.TerminalSessionId?.ToString() ?? string.Empty,
					SessionShort = entry.TerminalSessionId?.ToString().Substring(0, 8) ?? string.Empty
				});
			}

			// Session labels and start times let the display handler show
			// something more helpful than a GUID; sessions that no longer exist
			// show as "(no session)".
			_sessionsById.Clear();
			// Filled before DataSource is assigned, so the handlers that run during binding
			// already see this project's sessions.
			foreach (var session in _sessionRepository.GetByProjectId(_boundProject.Id))
			{
				_sessionsById[session.Id] = session;
			}

			_rows = newRows;
			gridEntries.DataSource = newRows;
			// HasData when rows remain, NoMatches when a filter removed every row, Nothing when
			// the project has no prompts.
			emptyState.SetState(newRows.Count > 0 ? EmptyStateKind.HasData
				: allEntries.Count > 0 ? EmptyStateKind.NoMatches
				: EmptyStateKind.Nothing);

			// Handle -1 yields no row, so ShowDetail gets null and clears the pane.
			gridViewEntries.FocusedRowHandle = newRows.Count > 0 ? 0 : -1;
			ShowDetail((gridViewEntries.GetRow(gridViewEntries.FocusedRowHandle) as PromptRow)?.Entry);
		}

		private void ShowDetail(PromptHistoryEntry entry)
		{
			if (entry == null)
			{
				// Without an entry the pane returns to a generic caption and empty text.
				detailControl.SetCaption("prompt.txt");
				detailControl.SetPrompt(string.Empty);
				detailControl.SetMeta(string.Empty);
				detailControl.RenderFileReferences(string.Empty);
				return;
			}

			// The terminal chrome's wrapper caption: "prompt-N.txt" where N is the
			// same Number this prompt has in its grid row, so the two line up.
			detailControl.SetCaption("prompt-" + FindNumber(entry.Id) + ".txt");
			detailControl.SetPrompt(entry.PromptText);
			detailControl.SetMeta(PromptMeta.Build(entry));
			detailControl.RenderFileReferences(entry.PromptText);
		}

		private void OpenViewDialog(PromptHistoryEntry entry)
		{
			using (var dialog = new PromptViewDialog(entry, FindNumber(entry.Id)))
			{
				dialog.ShowDialog(this);
			}
		}

		private int FindNumber(Guid entryId)
		{
			var row = _rows.FirstOrDefault(r => r.Entry.Id == entryId);
			// Returns 0 when the entry is not in the current rows.
			return row?.Number ?? 0;
		}

		private DateTime GetSessionStart(string sessionIdText)
		{
			Guid parsed;
			TerminalSession session;
			if (!Guid.TryParse(sessionIdText, out parsed) || !_sessionsById.TryGetValue(parsed, out session))
			{
				// Covers empty ids from sessionless rows and sessions no longer returned for the
				// project.
				return DateTime.MinValue;
			}
			return session.CreatedAt;
		}

		private static string CollapseWhitespace(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				// Each \r and \n becomes one space, so "a\r\nb" shows as "a  b".
				return string.Empty;
			}
			// The grid cell stays a single line; the detail pane shows the full text.
			return text.Replace("\r", " ").Replace("\n", " ");
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				PromptHistoryEvents.PromptRecorded -= OnPromptRecorded;
				components?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds a fixed 84-pixel header row over a split that stacks the grid above the detail
		/// pane. The empty-state control lives inside the grid and stays hidden until SetState. The
		/// grid is read-only, single-select and lets users build no groups, so grouping comes only
		/// from the checkbox.
		/// </summary>
		private void InitializeComponent()
		{
			rootTable = new System.Windows.Forms.TableLayoutPanel();
			headerPanel = new GradientHeaderPanel();
			lblIcon = new LabelControl();
			lblTitle = new LabelControl();
			lblCount = new LabelControl();
			txtKeyword = new WaitTextBox();
			chkGroupBySession = new CheckEdit();
			splitContainer = new SplitContainerControl();
			gridEntries = new GridControl();
			emptyState = new EmptyStateControl();
			gridViewEntries = new GridView();
			colTypeIcon = new GridColumn();
			colNumber = new GridColumn();
			colTime = new GridColumn();
			colPrompt = new GridColumn();
			colAttachment = new GridColumn();
			colSession = new GridColumn();
			colSessionId = new GridColumn();
			repositoryItemPictureEditTypeIcon = new RepositoryItemPictureEdit();
			repositoryItemPictureEditAttachment = new RepositoryItemPictureEdit();
			detailControl = new TerminalChromeControl();
			rootTable.SuspendLayout();
			headerPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)chkGroupBySession.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
			((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).BeginInit();
			splitContainer.Panel2.SuspendLayout();
			splitContainer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)gridEntries).BeginInit();
			((System.ComponentModel.ISupportInitialize)gridViewEntries).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditTypeIcon).BeginInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditAttachment).BeginInit();
			this.SuspendLayout();
			//
			// rootTable
			//
			rootTable.ColumnCount = 1;
			rootTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			rootTable.Controls.Add(headerPanel, 0, 0);
			rootTable.Controls.Add(splitContainer, 0, 1);
			rootTable.Dock = System.Windows.Forms.DockStyle.Fill;
			rootTable.Location = new Point(0, 0);
			rootTable.Name = "rootTable";
			rootTable.RowCount = 2;
			rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 84F));
			rootTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			rootTable.Size = new Size(420, 600);
			rootTable.TabIndex = 0;
			//
			// headerPanel
			//
			headerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			headerPanel.GradientTop = Color.FromArgb(44, 53, 80);
			headerPanel.GradientBottom = Color.FromArgb(28, 34, 51);
			headerPanel.Controls.Add(chkGroupBySession);
			headerPanel.Controls.Add(txtKeyword);
			headerPanel.Controls.Add(lblCount);
			headerPanel.Controls.Add(lblTitle);
			headerPanel.Controls.Add(lblIcon);
			headerPanel.Location = new Point(3, 3);
			headerPanel.Name = "headerPanel";
			headerPanel.Size = new Size(414, 78);
			headerPanel.TabIndex = 0;
			//
			// lblIcon
			//
			lblIcon.AutoSizeMode = LabelAutoSizeMode.None;
			lblIcon.ImageOptions.Image = ImageResources.ResourceIcon46();
			lblIcon.Location = new Point(12, 8);
			lblIcon.Name = "lblIcon";
			lblIcon.Size = new Size(32, 32);
			lblIcon.TabIndex = 0;
			//
			// lblTitle
			//
			lblTitle.Appearance.Font = new Font("Segoe UI", 10F, FontStyle.Bold);
			lblTitle.Appearance.ForeColor = Color.FromArgb(238, 240, 244);
			lblTitle.Appearance.Options.UseFont = true;
			lblTitle.Appearance.Options.UseForeColor = true;
			lblTitle.AutoSizeMode = LabelAutoSizeMode.None;
			lblTitle.Location = new Point(52, 7);
			lblTitle.Name = "lblTitle";
			lblTitle.Size = new Size(200, 18);
			lblTitle.TabIndex = 1;
			lblTitle.Text = "Prompt History";
			//
			// lblCount
			//
			lblCount.Appearance.Font = new Font("Segoe UI", 7.5F);
			lblCount.Appearance.ForeColor = Color.FromArgb(154, 161, 176);
			lblCount.Appearance.Options.UseFont = true;
			lblCount.Appearance.Options.UseForeColor = true;
			lblCount.AutoSizeMode = LabelAutoSizeMode.None;
			lblCount.Location = new Point(52, 25);
			lblCount.Name = "lblCount";
			lblCount.Size = new Size(200, 14);
			lblCount.TabIndex = 2;
			//
			// chkGroupBySession
			//
			chkGroupBySession.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			chkGroupBySession.Location = new Point(262, 22);
			chkGroupBySession.Name = "chkGroupBySession";
			chkGroupBySession.Properties.Appearance.BackColor = Color.Transparent;
			chkGroupBySession.Properties.Appearance.ForeColor = Color.FromArgb(238, 240, 244);
			chkGroupBySession.Properties.Appearance.Options.UseBackColor = true;
			chkGroupBySession.Properties.Appearance.Options.UseForeColor = true;
			chkGroupBySession.Properties.Caption = "Group by session";
			chkGroupBySession.Size = new Size(140, 20);
			chkGroupBySession.TabIndex = 4;
			chkGroupBySession.CheckedChanged += chkGroupBySession_CheckedChanged;
			//
			// txtKeyword
			//
			txtKeyword.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			txtKeyword.DefaultImage = ImageResources.ResourceIcon41();
			txtKeyword.ImageStretched = true;
			txtKeyword.Location = new Point(12, 46);
			txtKeyword.Name = "txtKeyword";
			txtKeyword.Size = new Size(390, 24);
			txtKeyword.StepInterval = 50;
			txtKeyword.TabIndex = 3;
			txtKeyword.WaitTime = 1F;
			txtKeyword.TextWaitEnded += new OnTextWaitEnded(txtKeyword_TextWaitEnded);
			//
			// splitContainer
			//
			splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			splitContainer.Horizontal = false;
			splitContainer.Location = new Point(3, 87);
			splitContainer.Name = "splitContainer";
			splitContainer.Panel1.Controls.Add(gridEntries);
			splitContainer.Panel1.Text = "Panel1";
			splitContainer.Panel2.Controls.Add(detailControl);
			splitContainer.Panel2.Text = "Panel2";
			splitContainer.Size = new Size(414, 510);
			splitContainer.SplitterPosition = 260;
			splitContainer.TabIndex = 1;
			//
			// gridEntries
			//
			gridEntries.Dock = System.Windows.Forms.DockStyle.Fill;
			gridEntries.Location = new Point(0, 0);
			gridEntries.MainView = gridViewEntries;
			gridEntries.Controls.Add(emptyState);
			gridEntries.Name = "gridEntries";
			gridEntries.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemPictureEditTypeIcon, repositoryItemPictureEditAttachment });
			gridEntries.Size = new Size(414, 260);
			gridEntries.TabIndex = 0;
			gridEntries.ViewCollection.AddRange(new BaseView[] { gridViewEntries });
			//
			// emptyState
			//
			emptyState.Dock = System.Windows.Forms.DockStyle.Fill;
			emptyState.Location = new Point(0, 0);
			emptyState.Name = "emptyState";
			emptyState.Size = new Size(414, 260);
			emptyState.TabIndex = 0;
			emptyState.Visible = false;
			//
			// gridViewEntries
			//
			gridViewEntries.Columns.AddRange(new GridColumn[] { colTypeIcon, colNumber, colTime, colSessionId, colPrompt, colAttachment, colSession });
			gridViewEntries.GridControl = gridEntries;
			gridViewEntries.Name = "gridViewEntries";
			gridViewEntries.OptionsBehavior.Editable = false;
			gridViewEntries.OptionsCustomization.AllowGroup = false;
			gridViewEntries.OptionsSelection.MultiSelect = false;
			gridViewEntries.OptionsView.ShowGroupPanel = false;
			gridViewEntries.OptionsView.ShowAutoFilterRow = true;
			gridViewEntries.OptionsBehavior.AutoExpandAllGroups = true;
			gridViewEntries.CustomColumnSort += gridViewEntries_CustomColumnSort;
			gridViewEntries.CustomColumnDisplayText += gridViewEntries_CustomColumnDisplayText;
			gridViewEntries.FocusedRowChanged += gridViewEntries_FocusedRowChanged;
			gridViewEntries.DoubleClick += gridViewEntries_DoubleClick;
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
			colTypeIcon.Width = 28;
			//
			// colNumber
			//
			colNumber.Caption = "#";
			colNumber.FieldName = "Number";
			colNumber.Name = "colNumber";
			colNumber.Visible = true;
			colNumber.VisibleIndex = 1;
			colNumber.Width = 36;
			//
			// colTime
			//
			colTime.Caption = "Time";
			colTime.FieldName = "Time";
			colTime.Name = "colTime";
			colTime.Visible = true;
			colTime.VisibleIndex = 2;
			colTime.Width = 60;
			//
			// colPrompt
			//
			colPrompt.Caption = "Prompt";
			colPrompt.FieldName = "Prompt";
			colPrompt.Name = "colPrompt";
			colPrompt.Visible = true;
			colPrompt.VisibleIndex = 4;
			colPrompt.Width = 220;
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
			colAttachment.VisibleIndex = 5;
			colAttachment.Width = 24;
			//
			// colSessionId
			//
			colSessionId.Caption = "Session";
			colSessionId.FieldName = "SessionShort";
			colSessionId.Name = "colSessionId";
			colSessionId.OptionsColumn.AllowEdit = false;
			colSessionId.Visible = true;
			colSessionId.VisibleIndex = 3;
			colSessionId.Width = 62;
			//
			// colSession
			//
			colSession.Caption = "Session";
			colSession.FieldName = "SessionId";
			colSession.Name = "colSession";
			colSession.OptionsColumn.AllowEdit = false;
			colSession.SortMode = ColumnSortMode.Custom;
			colSession.Visible = false;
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
			detailControl.Location = new Point(0, 0);
			detailControl.Name = "detailControl";
			detailControl.Size = new Size(414, 278);
			detailControl.TabIndex = 0;
			//
			// PromptsHistoricPanel
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(rootTable);
			this.Name = "PromptsHistoricPanel";
			this.Size = new Size(420, 600);
			rootTable.ResumeLayout(false);
			headerPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)splitContainer.Panel1).EndInit();
			splitContainer.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)splitContainer.Panel2).EndInit();
			splitContainer.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
			splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)chkGroupBySession.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)gridEntries).EndInit();
			((System.ComponentModel.ISupportInitialize)gridViewEntries).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditTypeIcon).EndInit();
			((System.ComponentModel.ISupportInitialize)repositoryItemPictureEditAttachment).EndInit();
			this.ResumeLayout(false);
		}
	}
}
