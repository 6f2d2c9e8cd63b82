/*
 * Runs a search across notes and prompt history from every project and shows the hits in a grid
 * with a preview pane. The constructor builds repositories on one default SQLite connection
 * factory, fills the tag and project pickers, and runs a first search. Each filter control's
 * change event, and the keyword box's TextWaitEnded event, calls RunSearch. RunSearch turns the
 * controls into a SearchFilter, rebinds the grid, clears focus and preview, and updates the count
 * label and empty state. Focusing a row loads its note or prompt into the preview, and the button
 * or a double-click asks MainForm to open that item in its project.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Search;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.App.Forms.Searcher
{
    public partial class SearcherDocument : UserControl
    {
        /// <summary>
        /// The label uses the normal color when every record is shown and the filtered color when
        /// shown differs from total; see UpdateResultCountLabel.
        /// </summary>
        private static readonly System.Drawing.Color ResultCountNormalColor = System.Drawing.Color.FromArgb(120, 120, 120);
        private static readonly System.Drawing.Color ResultCountFilteredColor = System.Drawing.Color.FromArgb(196, 110, 30);

        private readonly SearcherService _searcherService;
        private readonly IProjectRepository _projectRepository;
        private readonly INoteRepository _noteRepository;
        private readonly IPromptHistoryRepository _promptHistoryRepository;
        /// <summary>
        /// Starts as an empty list so it is never null, and each RunSearch replaces it and binds it
        /// to the grid.
        /// </summary>
        private List<SearchResultRow> _results = new List<SearchResultRow>();

        public SearcherDocument()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            // The empty-state texts are set before the RunSearch call at the end of the
            // constructor, because that first search can already show the NoData state.
            emptyState.Icon = ImageResources.ResourceIcon31();
            emptyState.Title = Localizer2.Tr("SearcherDocument.empty.Title", "Nothing to search yet");
            emptyState.Message = Localizer2.Tr("SearcherDocument.empty.Message",
                "Notes and prompts from all your projects show up here once you create some.");
            emptyState.NoMatchesTitle = Localizer2.Tr("SearcherDocument.empty.NoMatchesTitle", "No matches");
            emptyState.NoMatchesMessage = Localizer2.Tr("SearcherDocument.empty.NoMatchesMessage",
                "Try different words, or loosen the filters above.");

            //repositories
            var factory = SqliteConnectionFactory.CreateDefault();
            // All repositories share the same factory.
            _noteRepository = new NoteRepository(factory);
            _promptHistoryRepository = new PromptHistoryRepository(factory);
            _projectRepository = new ProjectRepository(factory);
            _searcherService = new SearcherService(_noteRepository, _promptHistoryRepository, _projectRepository);
            var tagRepositories = new TagRepository(factory);
            // The tag combo holds tag names, not ids, and ResolveSelectedTagIds maps the checked
            // names back to ids by name.
            cboTags.Properties.Items.AddRange(tagRepositories.GetAll().Select(t => t.Name).ToArray());
            var groupRepository = new GroupRepository(factory);
            // ToDictionary throws if two groups share an Id, and a project whose GroupId is not in
            // this map is shown under the group "?".
            var groupNames = groupRepository.GetAll().ToDictionary(g => g.Id, g => g.Name);
            // Sorted by group name, then project name, both ignoring case; a project "api" in
            // group "Work" is shown as "Work → api", and because ValueMember is Id, EditValue
            // holds the project's Guid.
            cboProject.Properties.DataSource = _projectRepository.GetAll()
                .Select(p => new { p, groupName = groupNames.TryGetValue(p.GroupId, out var n) ? n : "?" })
                .OrderBy(x => x.groupName, StringComparer.OrdinalIgnoreCase)
                .ThenBy(x => x.p.Name, StringComparer.OrdinalIgnoreCase)

                .Select(x => new ProjectLookupItem
                {
                    Id = x.p.Id,
                    DisplayText = x.groupName + " → " + x.p.Name                    
                })
                .ToList();

            //First search this screen is opened
            RunSearch();
        }

        //! Events of object
        #region Events of object

        private void cboProject_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the Close button clears the project, and the null EditValue then shows the "All
            // Projects" text, so RunSearch passes no project id.
            if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Close)
                cboProject.EditValue = null;
        }

        #endregion

        //! Events on filter change
        #region Events on filter change        

        private void Filter_Changed(object sender, EventArgs e)
        {
            // Shared by the tag, attachment, date-mode, date, project and type controls, so any
            // change reruns the whole search.
            RunSearch();
        }

        /// <summary>
        /// RunSearch reads the keyword from txtKeyword.Text, not from these arguments.
        /// </summary>
        private void txtKeyword_TextWaitEnded(string text, int decimals)
        {
            RunSearch();
        }

        #endregion

        //! Events for grid
        #region Events for grid

        private void gridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // GetRow gives null for an invalid handle, as after RunSearch sets InvalidRowHandle,
            // so the preview is cleared and Go to stays disabled.
            var row = gridView.GetRow(e.FocusedRowHandle) as SearchResultRow;
            
            if (row == null)
            {
                ClearDetail();
                return;
            }

            //Enable go to details button
            btnGoTo.Enabled = true;

            //If note
            if (row.Type == SearchResultType.Note)
            {
                //get note from repository
                Note note = _noteRepository.GetById(row.EntityId);

                // The note may no longer exist when the row is focused, and then the preview is
                // empty.
                markdownDetail.SetHtml(note?.BodyHtml ?? string.Empty);
                lblMeta.Text = Localizer2.Tr("SearcherDocument.meta.Note",
                    "Project: {0}   ·   Updated: {1}", row.ProjectName, row.Date.ToLocalTime().ToString("g"));
                btnGoTo.Text = Localizer2.Tr("SearcherDocument.btn.GoToNote", "Go to Note →");
            }
            else
            {
                // The prompt is found by searching the row's whole project with no date filter and
                // matching the Id, and it may be null when nothing matches.
                var prompt = _promptHistoryRepository
                    .Search(row.ProjectId, null, DateFilterKind.None, null)
                    .FirstOrDefault(p => p.Id == row.EntityId);
                
                markdownDetail.SetHtml(ZaldeRix.App.Forms.PromptsHistoric.PromptTextFormatter.BuildReadableHtml(prompt?.PromptText));
                lblMeta.Text = Localizer2.Tr("SearcherDocument.meta.Prompt",
                    "Project: {0}   ·   Sent: {1}", row.ProjectName, row.Date.ToLocalTime().ToString("g"));
                btnGoTo.Text = Localizer2.Tr("SearcherDocument.btn.GoToPrompt", "Go to Prompt →");
            }
        }

        private void btnGoTo_Click(object sender, EventArgs e)
        {
            // The button and double-click share GoToRow, which ignores a null row.
            GoToRow(gridView.GetFocusedRow() as SearchResultRow);
        }

        private void gridView_DoubleClick(object sender, EventArgs e)
        {
            GoToRow(gridView.GetFocusedRow() as SearchResultRow);
        }

        #endregion

        //! Private method
        #region Private method

        private void RunSearch()
        {
            // A SelectedIndex of -1 becomes 0 (None). The index is cast straight to
            // DateFilterKind, so the order None, On, Before, After must match the enum: "Before"
            // is index 2, so it becomes (DateFilterKind)2.
            var dateKind = (DateFilterKind)Math.Max(cboDateMode.SelectedIndex, 0);
            DateTime? date = null;
            
            // A date counts only when a mode other than None is chosen and a date is picked, and
            // only its date part is used.
            if (dateKind != DateFilterKind.None && dateFilter.EditValue != null)
                date = dateFilter.DateTime.Date;

            Guid? projectId = cboProject.EditValue is Guid id ? id : (Guid?)null;            
            ResolveTypeFilters(out var includeNotes, out var includePrompts);

            // HasAttachments is true when checked and null otherwise, never false.
            var filter = new SearchFilter
            {
                Keyword = txtKeyword.Text,                
                TagIds = ResolveSelectedTagIds(),
                HasAttachments = chkHasAttachments.Checked ? true : (bool?)null,
                DateKind = dateKind,
                Date = date,
                ProjectId = projectId,
                IncludeNotes = includeNotes,
                IncludePrompts = includePrompts,
            };
            //Call search service
            _results = _searcherService.Search(filter).ToList();
            //Send data to grid
            gridControl.DataSource = _results;

            // Kill leftover selection/focus from the previous rebind before touching
            // GetSelectedRowHandles() below. Without this, a zero-result rebind still
            // reports the pre-rebind selection, and FocusedRowHandle=-1 falls back to
            // row 0, so the "no results → show empty state" branch works in isolation
            // but never actually runs once a prior search left a row selected.
            gridView.ClearSelection();
            // With no valid focused row, the preview cannot show a row from the previous results.
            gridView.FocusedRowHandle = DevExpress.XtraGrid.GridControl.InvalidRowHandle;
            ClearDetail();
            // A second, unfiltered search gives the total; for example, 3 hits out of 40 records
            // makes the label read "Showing 3 of 40 records".
            var total = _searcherService.Search(new SearchFilter()).Count;
            UpdateResultCountLabel(_results.Count, total);
                       
                        
            // Any hits clear the empty state. No hits while records exist shows NoMatches, and no
            // records at all shows NoData.
            emptyState.SetState(_results.Count > 0
                ? EmptyStateKind.None
                : total > 0 ? EmptyStateKind.NoMatches : EmptyStateKind.NoData);
        }

        /// <summary>Updates the "Showing X of Y records" label above the filters and
        /// flags when a filter is narrowing the grid: brighter ForeColor plus bold font
        /// so the difference doesn't rely on color alone (WCAG).</summary>
        private void UpdateResultCountLabel(int shown, int total)
        {
            var filtered = shown != total;
            // The singular text is chosen by total, not shown, so 0 hits out of 1 record reads
            // "Showing 0 of 1 record".
            lblResultCount.Text = total == 1
                ? Localizer2.Tr("SearcherDocument.count.One", "Showing {0} of {1} record", shown, total)
                : Localizer2.Tr("SearcherDocument.count.Many", "Showing {0} of {1} records", shown, total);

            lblResultCount.Appearance.ForeColor = filtered ? ResultCountFilteredColor : ResultCountNormalColor;
            // Bold is added together with the color change, so the filtered state is not shown by
            // color alone.
            lblResultCount.Appearance.Font = new Font("Segoe UI", 8.5f, filtered ? FontStyle.Bold : FontStyle.Regular);
            lblResultCount.Appearance.Options.UseForeColor = true;
            lblResultCount.Appearance.Options.UseFont = true;
        }

        private void ClearDetail()
        {
            markdownDetail.SetHtml(string.Empty);
            lblMeta.Text = string.Empty;
            // Go to is disabled until a row is focused again.
            btnGoTo.Enabled = false;
        }

        /// <summary>Resolves the "Is Note"/"Is Prompt" toggles to the includeNotes/includePrompts
        /// pair the search service expects. Both checked, or neither checked, both mean "search
        /// everything" -> caller gets notes AND prompts.</summary>
        private void ResolveTypeFilters(out bool includeNotes, out bool includePrompts)
        {
            // Equal values mean both boxes are checked or both are unchecked, and either case
            // searches both types.
            if (chkIsNote.Checked == chkIsPrompt.Checked)
            {
                includeNotes = true;
                includePrompts = true;
            }
            else
            {
                includeNotes = chkIsNote.Checked;
                includePrompts = chkIsPrompt.Checked;
            }
        }

        private IReadOnlyList<Guid> ResolveSelectedTagIds()
        {
            // Checked item values are tag names, and the HashSet removes duplicates.
            var selectedNames = new HashSet<string>(
                cboTags.Properties.Items
                    .Where(item => item.CheckState == CheckState.Checked)
                    .Select(item => item.Value.ToString()));

            // With no tag checked, this returns an empty list without a database query.
            if (selectedNames.Count == 0)
                return Array.Empty<Guid>();

            // Each call makes a new repository on a new default factory and reads all tags again.
            var tagRepository = new TagRepository(SqliteConnectionFactory.CreateDefault());
            return tagRepository.GetAll()
                .Where(t => selectedNames.Contains(t.Name))
                .Select(t => t.Id)
                .ToList();
        }

        private void GoToRow(SearchResultRow row)
        {
            if (row == null)
                return;

            // If the project cannot be found, for example because it was deleted, nothing opens.
            var project = _projectRepository.GetById(row.ProjectId);
            if (project == null)
                return;

            // Navigation works only when this control is hosted inside a MainForm; otherwise the
            // call does nothing.
            var mainForm = this.FindForm() as MainForm;
            if (mainForm == null)
                return;

            if (row.Type == SearchResultType.Note)
                mainForm.OpenProjectNotes(project, selectNoteId: row.EntityId);
            else
                mainForm.OpenPromptsHistoric(project, selectEntryId: row.EntityId);
        }

        #endregion

        //! Project class for combo box
        #region Project class for combo box

        private class ProjectLookupItem
        {
            /// <summary>
            /// Id and DisplayText must keep these names, because the cboProject ValueMember,
            /// DisplayMember and lookup column refer to them by string.
            /// </summary>
            public Guid Id { get; set; }
            public string DisplayText { get; set; }
        }

        #endregion
    }
}
