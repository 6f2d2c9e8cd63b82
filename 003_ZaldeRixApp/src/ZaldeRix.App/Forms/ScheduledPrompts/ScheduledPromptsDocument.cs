/*
 * Shows every stored scheduled prompt in a two-level grid and lets the user create, edit, clone,
 * delete, run or inspect entries. Each editing handler follows the same sequence: open the editor
 * dialog, stamp the returned prompt and steps with ids, creation time and status, write them to
 * the repository, then for Crypt-trigger entries register or remove the matching Windows Scheduled
 * Task. After a change, the main form's AliveScheduler is asked to rescan where available, and
 * LoadEntries rebuilds the grid from the repository. The selection is read from whichever grid
 * view has focus, so the buttons act on nested child rows as well as top-level ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.App;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.Scheduling;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.ScheduledPrompts;

/// <summary>
/// The "Scheduled Prompts" workspace tab: a list of scheduled prompt entries with New / Edit /
/// Clone / Cancel-Delete / Run History / Run Now buttons, backed by
/// <see cref="IScheduledPromptRepository"/>. Creating, editing or cloning a Crypt entry also
/// creates or updates its Windows Scheduled Task through <see cref="IWindowsTaskSchedulerGateway"/>.
/// </summary>
public partial class ScheduledPromptsDocument : System.Windows.Forms.UserControl
{
    /// <summary>
    /// Field initializers run before the constructor body, so all four collaborators exist before
    /// InitializeComponent and the first LoadEntries call; each repository gets its own factory
    /// from CreateDefault.
    /// </summary>
    private readonly IScheduledPromptRepository _repository = new ScheduledPromptRepository(SqliteConnectionFactory.CreateDefault());
    private readonly IWindowsTaskSchedulerGateway _taskGateway = new WindowsTaskSchedulerGateway();
    private readonly ITerminalSessionRepository _sessionRepository = new TerminalSessionRepository(SqliteConnectionFactory.CreateDefault());
    private readonly IProjectRepository _projectRepository = new ProjectRepository(SqliteConnectionFactory.CreateDefault());

    public ScheduledPromptsDocument()
    {
        InitializeComponent();

        ControlLocalizer.LocalizeControl(this);

        // The empty-state control is created inside InitializeComponent, so it can only be
        // configured after that call has run.
        emptyState.Icon = ImageResources.ResourceIcon51();
        emptyState.Title = Localizer2.Get("ScheduledPromptsDocument.empty.Title", "Nothing scheduled yet");
        emptyState.Message = Localizer2.Get("ScheduledPromptsDocument.empty.Message", "Send prompts to Claude later, or chain several together, even while you're away.");
        emptyState.ActionText = Localizer2.Get("ScheduledPromptsDocument.empty.Action", "+ New scheduled prompt");
        // The empty state's action reuses the New handler, so both entry points open the same
        // editor and save the same way.
        emptyState.ActionClick += (s, e) => btnNew_Click(s, e);

        // Loading in the constructor fills the grid before the control is first shown.
        LoadEntries();
    }

    private void btnNew_Click(object sender, EventArgs e)
    {
        using var dialog = new ScheduledPromptEditorDialog();
        // A null exclusion means the new name is checked against every stored entry.
        dialog.IsNameTaken = IsNameTakenExcluding(null);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        dialog.BuildResult(out var prompt, out var steps);
        // BuildResult supplies content only; identity, creation time and the initial Scheduled
        // status are assigned here, and each step is linked to the new prompt id.
        prompt.Id = Guid.NewGuid();
        prompt.CreatedAt = DateTime.UtcNow;
        prompt.Status = ScheduledEntryStatus.Scheduled;
        foreach (var step in steps)
        {
            step.Id = Guid.NewGuid();
            step.ScheduledPromptId = prompt.Id;
        }

        // The row is inserted before the task is registered, so a failed registration still leaves
        // a saved entry in Scheduled status.
        _repository.Insert(prompt, steps);
        if (prompt.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            // Status moves to SystemReady only when CreateOrUpdateCryptTask returns true;
            // otherwise the entry stays Scheduled and the user has already seen a warning.
            if (CreateOrUpdateCryptTask(prompt))
            {
                _repository.SetStatus(prompt.Id, ScheduledEntryStatus.SystemReady);
            }
        }
        (FindForm() as MainForm)?.AliveScheduler?.ScanNow();
        LoadEntries();
    }

    private void btnEdit_Click(object sender, EventArgs e)
    {
        var selectedId = SelectedEntryId();
        if (selectedId is null)
        {
            return;
        }

        var prompt = _repository.GetById(selectedId.Value);
        var steps = _repository.GetSteps(selectedId.Value);

        using var dialog = new ScheduledPromptEditorDialog();
        // The resolved project lets the editor pre-select the entry's stored terminal session.
        dialog.LoadFrom(prompt, steps, onlineProject: ResolveOnlineProject(prompt));
        dialog.IsNameTaken = IsNameTakenExcluding(prompt.Id);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        dialog.BuildResult(out var editedPrompt, out var editedSteps);
        // Id and CreatedAt come from the stored entry, but the status is reset to Scheduled. Every
        // step gets a fresh Id, even one that existed before the edit.
        editedPrompt.Id = prompt.Id;
        editedPrompt.CreatedAt = prompt.CreatedAt;
        editedPrompt.Status = ScheduledEntryStatus.Scheduled;
        foreach (var step in editedSteps)
        {
            step.Id = Guid.NewGuid();
            step.ScheduledPromptId = prompt.Id;
        }

        var mainForm = FindForm() as MainForm;
        // Any scheduler run of this entry is cancelled before the stored definition is replaced.
        mainForm?.AliveScheduler?.CancelIfRunning(prompt.Id);
        _repository.Update(editedPrompt, editedSteps);
        // There are three cases. An entry that is now Crypt has its task created or updated. An
        // entry that was Crypt and now uses another trigger has its old task deleted under the
        // unchanged id. An entry that was never Crypt makes no task call.
        if (editedPrompt.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            if (CreateOrUpdateCryptTask(editedPrompt))
            {
                _repository.SetStatus(editedPrompt.Id, ScheduledEntryStatus.SystemReady);
            }
        }
        else if (prompt.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            DeleteCryptTask(prompt.Id);
        }
        mainForm?.AliveScheduler?.ScanNow();

        LoadEntries();
    }

    private void btnClone_Click(object sender, EventArgs e)
    {
        var selectedId = SelectedEntryId();
        if (selectedId is null)
        {
            return;
        }

        var prompt = _repository.GetById(selectedId.Value);
        var steps = _repository.GetSteps(selectedId.Value);

        using var dialog = new ScheduledPromptEditorDialog();
        // The seed copies the stored entry's settings, with the name suffixed. For example,
        // "Nightly" becomes "Nightly (copy)", which passes the duplicate-name check that would
        // reject the source's own name.
        var cloneSeed = new ScheduledPrompt
        {
            Id = prompt.Id,
            TriggerKind = prompt.TriggerKind,
            Name = prompt.Name + Localizer2.Get("ScheduledPromptsDocument.default.CopySuffix", " (copy)"),
            Status = prompt.Status,
            ScheduledAtUtc = prompt.ScheduledAtUtc,
            OnlineTerminalSessionId = prompt.OnlineTerminalSessionId,
            MissedThresholdMinutes = prompt.MissedThresholdMinutes,
            StuckEnabled = prompt.StuckEnabled,
            StuckThresholdMinutes = prompt.StuckThresholdMinutes,
            StuckAction = prompt.StuckAction,
            StuckNudgePrompt = prompt.StuckNudgePrompt,
            AutoAnswerEnabled = prompt.AutoAnswerEnabled,
            CreatedAt = prompt.CreatedAt,
            RecurrenceKind = prompt.RecurrenceKind,
            RecurrenceDaysOfWeek = prompt.RecurrenceDaysOfWeek,
        };
        dialog.LoadFrom(cloneSeed, steps, onlineProject: ResolveOnlineProject(prompt));
        // The clone is a new entry, so no id is excluded; the source entry's name counts as taken
        // too.
        dialog.IsNameTaken = IsNameTakenExcluding(null);
        if (dialog.ShowDialog(this) != DialogResult.OK)
        {
            return;
        }

        dialog.BuildResult(out var newPrompt, out var newSteps);
        // The seed's Id and CreatedAt were only for pre-filling; the clone gets its own identity,
        // timestamp and step ids.
        newPrompt.Id = Guid.NewGuid();
        newPrompt.CreatedAt = DateTime.UtcNow;
        newPrompt.Status = ScheduledEntryStatus.Scheduled;
        foreach (var step in newSteps)
        {
            step.Id = Guid.NewGuid();
            step.ScheduledPromptId = newPrompt.Id;
        }

        _repository.Insert(newPrompt, newSteps);
        if (newPrompt.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            if (CreateOrUpdateCryptTask(newPrompt))
            {
                _repository.SetStatus(newPrompt.Id, ScheduledEntryStatus.SystemReady);
            }
        }
        (FindForm() as MainForm)?.AliveScheduler?.ScanNow();
        LoadEntries();
    }

    private void btnCancelEntry_Click(object sender, EventArgs e)
    {
        var selectedId = SelectedEntryId();
        if (selectedId is null)
        {
            return;
        }

        if (XtraMessageBox.Show(this, Localizer2.Get("ScheduledPromptsDocument.msg.CancelBody", "Cancel and delete this scheduled entry?"), Localizer2.Get("ScheduledPromptsDocument.msg.Title", "Scheduled Prompts"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        {
            return;
        }

        // The entry is read before Delete so its trigger kind is still known afterwards; the
        // null-conditional check skips task deletion when no row is found.
        var entry = _repository.GetById(selectedId.Value);
        (FindForm() as MainForm)?.AliveScheduler?.CancelIfRunning(selectedId.Value);
        _repository.Delete(selectedId.Value);
        if (entry?.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            // The task is deleted by entry id, the same id used when CreateOrUpdate registered the
            // task for this entry.
            DeleteCryptTask(selectedId.Value);
        }

        LoadEntries();
    }

    /// <summary>
    /// Runs the selected non-Crypt entry immediately through the main form's scheduler.
    /// </summary>
    private void btnRunNow_Click(object sender, EventArgs e)
    {
        var selectedId = SelectedEntryId();
        if (selectedId is null)
        {
            return;
        }

        // The trigger kind is re-read from the repository instead of the grid row; a missing entry
        // or a Crypt entry returns without running.
        var entry = _repository.GetById(selectedId.Value);
        if (entry is null || entry.TriggerKind == ScheduledTriggerKind.Crypt)
        {
            // Crypt entries only fire via their Windows Scheduled Task.
            return;
        }

        (FindForm() as MainForm)?.AliveScheduler?.RunNow(selectedId.Value);
        // The grid is reloaded so any status change made by RunNow shows up.
        LoadEntries();
    }

    /// <summary>Opens the run result history for the selected entry.</summary>
    private void btnRunHistory_Click(object sender, EventArgs e)
    {
        var selectedId = SelectedEntryId();
        if (selectedId is null)
        {
            return;
        }

        // The dialog reads history through the same repository instance, keyed by the selected id.
        using var dialog = new RunHistoryDialog(_repository, selectedId.Value);
        dialog.ShowDialog(this);
    }

    /// <summary>Double-clicking a row opens Edit — Cancel/Delete stays a separate explicit button.</summary>
    private void gridViewEntries_DoubleClick(object sender, EventArgs e) => btnEdit_Click(sender, e);

    private void btnRefresh_Click(object sender, EventArgs e) => LoadEntries();

    private void LoadEntries()
    {
        // Rows are built in two passes because a child may be returned before its parent. The
        // first pass indexes every row by Id, and the second attaches each child to its parent's
        // Children list.
        var allEntries = new List<EntryRow>();
        var rowsById = new Dictionary<Guid, EntryRow>();
        foreach (var prompt in _repository.GetAll())
        {
            var row = new EntryRow
            {
                Id = prompt.Id,
                ParentPromptId = prompt.ParentPromptId,
                TriggerKind = prompt.TriggerKind,
                Name = prompt.Name,
                Trigger = Localizer2.Get(prompt.TriggerKind),
                When = prompt.TriggerKind == ScheduledTriggerKind.Crypt
                    ? Localizer2.Get("ScheduledPromptsDocument.row.WindowsTask", "(Windows Task)")
                    : prompt.ScheduledAtUtc?.ToLocalTime().ToString("g") ?? "",
                Status = Localizer2.Get(prompt.Status),
                Steps = _repository.GetSteps(prompt.Id).Count,
            };
            allEntries.Add(row);
            rowsById[row.Id] = row;
        }

        foreach (var row in allEntries)
        {
            // A row whose ParentPromptId matches no loaded entry is attached nowhere; because it
            // is not a root either, it is not bound.
            if (row.ParentPromptId is { } parentId && rowsById.TryGetValue(parentId, out var parentRow))
            {
                parentRow.Children.Add(row);
            }
        }

        // Only rows without a parent are bound; children are reached through the "Children" level
        // relation.
        var rootEntries = allEntries.Where(r => r.ParentPromptId is null).ToList();
        gridEntries.DataSource = rootEntries;

        // EmptyStateKind.Empty is passed when at least one root row exists, and NoData is passed
        // when none do.
        emptyState.SetState(rootEntries.Count > 0 ? EmptyStateKind.Empty : EmptyStateKind.NoData);

        // Rebinding can change the focused row, so the Run Now state is recomputed.
        UpdateRunNowButtonState();
    }

    /// <summary>
    /// Disables Run Now whenever the currently selected (or expanded-child) entry is a Crypt
    /// entry — its real Windows Task stays the only thing that ever fires it.
    /// </summary>
    private void UpdateRunNowButtonState()
    {
        // FocusedView is the child view when a nested row has focus, so casting to ColumnView
        // covers both levels. With nothing focused, selected is null, isCrypt is false and the
        // button stays enabled.
        var selected = (gridEntries.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView)?.GetFocusedRow() as EntryRow;
        var isCrypt = selected?.TriggerKind == ScheduledTriggerKind.Crypt;
        btnRunNow.Enabled = !isCrypt;
        btnRunNow.ToolTip = isCrypt ? Localizer2.Get("ScheduledPromptsDocument.tip.RunNowDisabled", "Crypt entries only fire via their real Windows Scheduled Task — Run Now is disabled for them.") : null;
    }

    /// <summary>
    /// Both the entries view and the child view raise this handler, so focusing a row at either
    /// level refreshes Run Now.
    /// </summary>
    private void gridEntries_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        => UpdateRunNowButtonState();

    /// <summary>
    /// Returns null when no row has focus; a focused child row returns the child's own Id.
    /// </summary>
    private Guid? SelectedEntryId()
        => ((gridEntries.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView)?.GetFocusedRow() as EntryRow)?.Id;

    /// <summary>
    /// Builds the editor's duplicate-name predicate against the current entry list — the name
    /// must be unique across all entries, comparing case-insensitively against each trimmed
    /// stored name. <paramref name="excludeId"/> is the entry being edited (null for New / Clone).
    /// </summary>
    private Func<string, bool> IsNameTakenExcluding(Guid? excludeId)
        => candidateName => _repository.GetAll().Any(e =>
            e.Id != excludeId && string.Equals(e.Name?.Trim(), candidateName, StringComparison.OrdinalIgnoreCase));

    /// <summary>
    /// For an Online entry, the project of its selected terminal session — so the editor's
    /// terminal dropdown can resolve a selection back (and so Edit/Clone can pre-select it).
    /// Null for Crypt entries, or when the stored session no longer exists.
    /// </summary>
    private Project ResolveOnlineProject(ScheduledPrompt entry)
    {
        // Only Online entries that have a stored session id get a project lookup.
        if (entry.TriggerKind != ScheduledTriggerKind.Online || entry.OnlineTerminalSessionId is null)
        {
            return null;
        }

        var session = _sessionRepository.GetById(entry.OnlineTerminalSessionId.Value);
        // Returns null when the session is gone; otherwise returns whatever the project lookup
        // gives.
        return session is null ? null : _projectRepository.GetById(session.ProjectId);
    }

    /// <summary>
    /// Best-effort: a failing task registration must not lose the entry itself — the DB row is
    /// kept either way; the return value tells whether the Windows Scheduled Task was saved.
    /// </summary>
    private bool CreateOrUpdateCryptTask(ScheduledPrompt cryptEntry)
    {
        try
        {
            _taskGateway.CreateOrUpdate(cryptEntry);
            return true;
        }
        catch (Exception ex)
        {
            // The warning includes the exception text; returning false keeps the caller from
            // promoting the entry to SystemReady.
            XtraMessageBox.Show(this, Localizer2.Get("ScheduledPromptsDocument.msg.TaskSaveFailed", "The entry was saved, but its Windows Scheduled Task could not be created/updated:\n\n{0}", ex.Message), Localizer2.Get("ScheduledPromptsDocument.msg.Title", "Scheduled Prompts"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
    }

    private void DeleteCryptTask(Guid entryId)
    {
        try
        {
            _taskGateway.Delete(entryId);
        }
        catch (Exception ex)
        {
            // A failed delete only shows a warning; the caller continues and reloads the grid
            // either way.
            XtraMessageBox.Show(this, Localizer2.Get("ScheduledPromptsDocument.msg.TaskDeleteFailed", "The entry was removed, but its Windows Scheduled Task could not be deleted:\n\n{0}", ex.Message), Localizer2.Get("ScheduledPromptsDocument.msg.Title", "Scheduled Prompts"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }

    /// <summary>
    /// One grid row. Trigger and Status hold localized display text, while TriggerKind keeps the
    /// raw value for the Crypt checks. Children is never null because it starts as an empty list,
    /// and only parents get items added to it.
    /// </summary>
    private sealed class EntryRow
    {
        public Guid Id { get; set; }
        public Guid? ParentPromptId { get; set; }
        public ScheduledTriggerKind TriggerKind { get; set; }
        public string Name { get; set; }
        public string Trigger { get; set; }
        public string When { get; set; }
        public string Status { get; set; }
        public int Steps { get; set; }
        public List<EntryRow> Children { get; set; } = new();
    }
}
