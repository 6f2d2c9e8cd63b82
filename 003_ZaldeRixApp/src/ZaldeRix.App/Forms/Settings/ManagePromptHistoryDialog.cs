/*
 * Lists every prompt history entry, newest first, in a grid with checkbox row selection, and
 * deletes the checked entries after a confirmation. The constructor builds both repositories from
 * the default SQLite connection factory, gives the project list to the lookup editor so the
 * Project column shows names instead of ids, and then loads the entries. A delete removes each
 * entry's file folder, then its database rows, then reloads the grid and shows a success toast. A
 * display-text handler swaps raw Source values for localized text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ZaldeRix.App.Forms.Settings
{
    /// <summary>
    /// Settings modal that lists every PromptHistoryEntry across all projects and lets the user
    /// multi-select rows to delete.
    /// </summary>
    public partial class ManagePromptHistoryDialog : XtraForm
    {
        #region Private Fields (Tracking)

        private readonly IPromptHistoryRepository _promptHistoryRepository;

        /// <summary>
        /// Bound directly to the grid and replaced as a whole on each reload, never edited in
        /// place.
        /// </summary>
        private List<PromptHistoryEntry> _entries;

        #endregion Private Fields (Tracking)

        #region Instructors

        public ManagePromptHistoryDialog()
        {
            InitializeComponent();

            ControlLocalizer.LocalizeControl(this);

            gridViewPromptHistory.CustomColumnDisplayText += gridViewPromptHistory_CustomColumnDisplayText;

            var factory = SqliteConnectionFactory.CreateDefault();
            _promptHistoryRepository = new PromptHistoryRepository(factory);

            var projectRepository = new ProjectRepository(factory);
            // Loaded once at construction, so the Project column maps ProjectId to Name only for
            // projects present then; unmatched ids show "(unknown project)".
            repoProjectLookup.DataSource = projectRepository.GetAll();

            LoadEntries();
        }

        #endregion Instructors

        #region Event Handlers

        private void btnDeleteSelected_Click(object sender, EventArgs e)
        {
            // Negative handles are skipped because they are not data rows, and any row that is not
            // a PromptHistoryEntry is dropped.
            var selectedEntries = gridViewPromptHistory.GetSelectedRows()
                .Where(h => h >= 0)
                .Select(h => gridViewPromptHistory.GetRow(h) as PromptHistoryEntry)
                .Where(entry => entry != null)
                .ToList();

            // With nothing checked, no confirmation is shown and nothing changes.
            if (selectedEntries.Count == 0) return;

            var confirm = XtraMessageBox.Show(this,
                selectedEntries.Count == 1
                    ? Localizer2.A("ManagePromptHistoryDialog.msg.DeleteOne", "Delete {0} selected prompt history entry?", selectedEntries.Count)
                    : Localizer2.A("ManagePromptHistoryDialog.msg.DeleteMany", "Delete {0} selected prompt history entries?", selectedEntries.Count),
                Localizer2.A("ManagePromptHistoryDialog.msg.DeleteTitle", "Delete Selected"),
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Question);
            if (confirm != System.Windows.Forms.DialogResult.Yes) return;

            foreach (var entry in selectedEntries)
            {
                // Each entry's files live in a folder named after its Id, e.g. an Id of 42 gives
                // DataFolder/PromptHistoryFiles/42.
                var folder = Path.Combine(Program.DataFolder(), "PromptHistoryFiles", entry.Id.ToString());
                try
                {
                    // Recursive delete; an IOException on one folder does not stop the remaining
                    // folders or the row delete.
                    if (Directory.Exists(folder)) Directory.Delete(folder, true);
                }
                catch (IOException)
                {
                    // Folder may be locked; the row delete still proceeds.
                }
            }

            _promptHistoryRepository.DeleteMany(selectedEntries.Select(entry => entry.Id));
            // Re-querying rebinds a fresh list, so the deleted rows leave the grid and the
            // checkbox selection is cleared.
            LoadEntries();

            ClaudeToaster.Create(this)
                .AsSuccess()
                .AtTop()
                .Medium()
                .WithTitle(Localizer2.A("ManagePromptHistoryDialog.toast.DeletedTitle", "Deleted"))
                .WithDescription(selectedEntries.Count == 1
                    ? Localizer2.A("ManagePromptHistoryDialog.toast.DeletedOne", "{0} entry removed.", selectedEntries.Count)
                    : Localizer2.A("ManagePromptHistoryDialog.toast.DeletedMany", "{0} entries removed.", selectedEntries.Count))
                .Show();
        }

        private void gridViewPromptHistory_CustomColumnDisplayText(object sender, DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventArgs e)
        {
            // Values that are not a PromptSource keep the grid's default text.
            if (e.Column == colSource && e.Value is PromptSource source)
            {
                e.DisplayText = Localizer2.A(source);
            }
        }

        #endregion Event Handlers

        #region Private Methods

        private void LoadEntries()
        {
            // Search with no arguments returns entries from all projects.
            _entries = _promptHistoryRepository.Search()
                .OrderByDescending(entry => entry.SentAt)
                .ToList();
            gridPromptHistory.DataSource = _entries;
        }

        #endregion Private Methods
    }
}
