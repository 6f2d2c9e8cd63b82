/*
 * Edits one scheduled prompt and its ordered chain of steps in a modal dialog. The constructor
 * fills defaults for a new entry. For an existing one, the host calls LoadFrom before showing the
 * dialog, and after OK it calls BuildResult to read back a fresh entry and step list. Steps live
 * in _cards, whose order is the step order; Reflow stacks them in panelSteps in that order and
 * marks the first card. The CheckedChanged handlers route to the Update methods, which enable or
 * hide groups based on trigger, stuck option and recurrence. FormClosing validates on OK and keeps
 * the dialog open when something is missing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Terminal;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
    /// <summary>
    /// Modal create/edit dialog for one Scheduled Prompt entry (Alive or Crypt).
    /// A scrollable column of <see cref="StepCardControl"/> thought bubbles is the
    /// only place steps are edited.
    /// </summary>
    public partial class ScheduledPromptEditorDialog : XtraForm
    {
        /// <summary>
        /// Vertical pixel gap that Reflow adds below each card's height.
        /// </summary>
        private const int CardGap = 8;

        /// <summary>
        /// Ordered step cards; this order, not panelSteps.Controls, drives layout in Reflow and the
        /// StepOrder values in BuildResult.
        /// </summary>
        private readonly List<StepCardControl> _cards = new List<StepCardControl>();

        public ScheduledPromptEditorDialog()
            : base()
        {
            // Must run first: localization, help tips and the settings check all touch the
            // controls created here.
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            WireHelpTips();
            // Runs after WireHelpTips so that its disabled-Crypt tip replaces the normal Crypt
            // tip.
            ApplySingleInstanceRestriction();
            FormClosing += ScheduledPromptEditorDialog_FormClosing;

            // Defaults for a new entry: Alive trigger, Nudge action, no repeat.
            radAlive.Checked = true;
            radStuckNudge.Checked = true;
            radRecurrenceNone.Checked = true;
            // One hour ahead of now, e.g. opened at 23:30 it shows 00:30 on the next day, since
            // both the date and the time come from the shifted value.
            var defaultWhen = DateTime.Now.AddHours(1);
            dateScheduled.DateTime = defaultWhen.Date;
            timeScheduled.Time = defaultWhen;

            // A throwaway model instance supplies the default nudge text.
            var defaults = new ScheduledPrompt();
            memoStuckPrompt.Text = defaults.StuckNudgePrompt;

            // Index -1 inserts the first, empty step at position 0.
            AddStep(afterIndex: -1);
            // Rerun explicitly so the enabled and visible states match the defaults set above.
            UpdateTriggerDependentControls();
            UpdateStuckEnabled();
            UpdateRecurrenceEnabled();
        }

        /// <summary>
        /// Supplied by the host so this dialog can reject a name another entry is
        /// already using when the user clicks OK.
        /// </summary>
        public Func<string, bool> IsNameTaken { get; set; }

        /// <summary>
        /// Replaces every control value and all cards with the given entry and steps, in the order
        /// given; onlineProject is used only for Online entries, to fill the read-only project
        /// display.
        /// </summary>
        public void LoadFrom(ScheduledPrompt entry, IReadOnlyList<ScheduledPromptStep> steps, Project onlineProject = null)
        {
            txtName.Text = entry.Name;

            // Set before the radios change, so the trigger handler fired by the next lines already
            // sees the locked state.
            _isOnlineEntry = entry.TriggerKind == ScheduledTriggerKind.Online;
            _onlineTerminalSessionId = entry.OnlineTerminalSessionId;
            bool isCrypt = entry.TriggerKind == ScheduledTriggerKind.Crypt;
            radCrypt.Checked = isCrypt;
            // An Online entry is neither Crypt nor Alive, so it falls to Alive here; BuildResult
            // restores Online from _isOnlineEntry. A Crypt entry still gets Crypt checked even if
            // ApplySingleInstanceRestriction disabled that radio.
            radAlive.Checked = !isCrypt;

            if (_isOnlineEntry)
            {
                radAlive.Enabled = radCrypt.Enabled = false;
                helpAlive.SuperTip = BuildHelpTip(
                    Localizer2.Translate("ScheduledPromptEditorDialog.help.OnlineLocked.Title", "Online (locked)"),
                    Localizer2.Translate("ScheduledPromptEditorDialog.help.OnlineLocked.Body", "This entry was scheduled from a specific Enhanced Terminal tab, not created here — every step is pinned to that terminal, not to a project, and the Trigger can't be changed from this dialog. The Project field below is shown read-only for reference only; it has no effect on which terminal actually runs this entry."));
            }

            // Without a stored time, the constructor's default of one hour from opening stays.
            if (entry.ScheduledAtUtc.HasValue)
            {
                // Stored in UTC and shown in local time; BuildResult converts back.
                DateTime local = entry.ScheduledAtUtc.Value.ToLocalTime();
                dateScheduled.DateTime = local.Date;
                timeScheduled.Time = local;
            }

            chkAutoAnswer.Checked = entry.AutoAnswerEnabled;

            chkStuck.Checked = entry.StuckEnabled;
            spinStuckMinutes.Value = entry.StuckThresholdMinutes;
            radStuckNudge.Checked = entry.StuckAction == StuckAction.Nudge;
            radStuckKill.Checked = entry.StuckAction == StuckAction.Kill;
            radStuckMarkAndLeave.Checked = entry.StuckAction == StuckAction.MarkStuckAndLeave;
            memoStuckPrompt.Text = entry.StuckNudgePrompt;

            spinMissedMinutes.Value = entry.MissedThresholdMinutes;

            radRecurrenceNone.Checked = entry.RecurrenceKind == RecurrenceKind.None;
            radRecurrenceDaily.Checked = entry.RecurrenceKind == RecurrenceKind.Daily;
            radRecurrenceWeekly.Checked = entry.RecurrenceKind == RecurrenceKind.Weekly;
            // Each box is checked when its bit is set, e.g. Monday|Friday checks only Mo and Fr.
            // Days load for every recurrence kind; UpdateRecurrenceEnabled only disables the
            // boxes.
            chkRecurMon.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Monday);
            chkRecurTue.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Tuesday);
            chkRecurWed.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Wednesday);
            chkRecurThu.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Thursday);
            chkRecurFri.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Friday);
            chkRecurSat.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Saturday);
            chkRecurSun.Checked = entry.RecurrenceDaysOfWeek.HasFlag(RecurrenceDays.Sunday);

            // Disposes the existing cards, including the constructor's empty step; an empty steps
            // list leaves no cards.
            foreach (var c in _cards) RemoveCardControl(c);
            _cards.Clear();
            foreach (var step in steps)
            {
                var card = CreateCard();
                // Gate values are copied onto every card; BuildResult drops them for whichever
                // card ends up first.
                card.GateStatusValue = step.GateStatus;
                card.DwellSecondsValue = step.GateDwellSeconds;
                if (_isOnlineEntry)
                {
                    // The project id on Online cards is only for display; BuildResult writes a
                    // null project for every Online step.
                    card.ConfigureForOnline(true);
                    if (onlineProject != null) card.ProjectIdValue = onlineProject.Id;
                }
                else
                {
                    card.ProjectIdValue = step.ProjectId;
                }
                card.PromptTextValue = step.PromptText;
                _cards.Add(card);
                panelSteps.Controls.Add(card);
            }
            // Laid out once, after all cards are added.
            Reflow();

            UpdateTriggerDependentControls();
            UpdateStuckEnabled();
            UpdateRecurrenceEnabled();
        }

        /// <summary>
        /// Online-locked state, captured from the loaded entry rather than derived from
        /// the radio buttons at Build time: both radios are disabled in locked mode.
        /// </summary>
        private bool _isOnlineEntry;
        /// <summary>
        /// Carried unchanged from LoadFrom to BuildResult and written back only for Online entries.
        /// </summary>
        private Guid? _onlineTerminalSessionId;

        /// <summary>
        /// Builds new objects from the current control state; fields not set below keep
        /// ScheduledPrompt's defaults.
        /// </summary>
        public void BuildResult(out ScheduledPrompt entry, out List<ScheduledPromptStep> steps)
        {
            bool isCrypt = radCrypt.Checked;
            // Date part plus time of day, e.g. a chosen day at 00:00 plus a time showing 15:20
            // gives that day at 15:20 local, then converted to UTC with the local offset.
            DateTime combined = dateScheduled.DateTime.Date + timeScheduled.Time.TimeOfDay;

            // Kill and MarkAndLeave are tested first, so any other state becomes Nudge; recurrence
            // likewise falls back to None.
            entry = new ScheduledPrompt
            {
                TriggerKind = isCrypt ? ScheduledTriggerKind.Crypt : ScheduledTriggerKind.Alive,
                Name = txtName.Text,
                ScheduledAtUtc = combined.ToUniversalTime(),
                MissedThresholdMinutes = (int)spinMissedMinutes.Value,
                StuckEnabled = chkStuck.Checked,
                StuckThresholdMinutes = (int)spinStuckMinutes.Value,
                StuckAction = radStuckKill.Checked ? StuckAction.Kill
                            : radStuckMarkAndLeave.Checked ? StuckAction.MarkStuckAndLeave
                            : StuckAction.Nudge,
                StuckNudgePrompt = memoStuckPrompt.Text,
                AutoAnswerEnabled = chkAutoAnswer.Checked,
                RecurrenceKind = radRecurrenceDaily.Checked ? RecurrenceKind.Daily
                               : radRecurrenceWeekly.Checked ? RecurrenceKind.Weekly
                               : RecurrenceKind.None,
                RecurrenceDaysOfWeek = BuildRecurrenceDays(),
            };

            // Online entries keep their trigger and terminal; the radio buttons are
            // disabled (not cleared) in locked mode.
            if (_isOnlineEntry)
            {
                entry.TriggerKind = ScheduledTriggerKind.Online;
                entry.OnlineTerminalSessionId = _onlineTerminalSessionId;
            }

            steps = new List<ScheduledPromptStep>();
            // StepOrder is the card's position; step 0 never carries a gate status or dwell,
            // whatever its card holds.
            for (int i = 0; i < _cards.Count; i++)
            {
                var card = _cards[i];
                steps.Add(new ScheduledPromptStep
                {
                    StepOrder = i,
                    ProjectId = _isOnlineEntry ? null : card.ProjectIdValue,
                    PromptText = card.PromptTextValue,
                    GateStatus = i == 0 ? null : card.GateStatusValue,
                    GateDwellSeconds = i == 0 ? null : card.DwellSecondsValue,
                });
            }
        }

        private void radTrigger_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTriggerDependentControls();
        }

        private void chkStuck_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStuckEnabled();
        }

        private void radStuckAction_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStuckEnabled();
        }

        private void radRecurrence_CheckedChanged(object sender, EventArgs e)
        {
            UpdateRecurrenceEnabled();
        }

        /// <summary>
        /// btnOk closes the form through its DialogResult, so validation runs here; setting Cancel
        /// keeps the dialog open with all inputs intact.
        /// </summary>
        private void ScheduledPromptEditorDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only block OK here; any close reason other than OK is always allowed through.
            if (DialogResult != DialogResult.OK) return;

            string problem = FindMissingRequiredField();
            if (problem != null)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(
                    this,
                    problem,
                    Localizer2.Translate("ScheduledPromptEditorDialog.msg.IncompleteTitle", "Incomplete Entry"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Returns a user-facing explanation of the first required field that's still
        /// empty, or null when the form is complete.
        /// </summary>
        private string FindMissingRequiredField()
        {
            // Checks run in a fixed order and only the first problem is reported.
            if (string.IsNullOrWhiteSpace(txtName.Text))
                return Localizer2.Translate(
                    "ScheduledPromptEditorDialog.err.NameRequired",
                    "Please enter a name for this Scheduled Prompt.");

            // The lookup and the message use the trimmed name, e.g. " Daily " is checked as
            // "Daily"; a null IsNameTaken skips this check.
            if (IsNameTaken != null && !string.IsNullOrWhiteSpace(txtName.Text) &&
                IsNameTaken(txtName.Text.Trim()))
                return Localizer2.Translate("ScheduledPromptEditorDialog.err.NameTaken",
                    "A scheduled prompt named \"{0}\" already exists. Please choose a different name.",
                    txtName.Text.Trim());

            for (int i = 0; i < _cards.Count; i++)
            {
                var card = _cards[i];
                // A project is required only where the card shows its picker; step numbers are
                // 1-based, so index 0 reports as Step 1.
                if (card.ShowsProjectPicker && !card.ProjectIdValue.HasValue)
                    return Localizer2.Translate("ScheduledPromptEditorDialog.err.StepNoProject",
                        "Step {0} has no project selected.",
                        i + 1);

                if (string.IsNullOrWhiteSpace(card.PromptTextValue))
                    return Localizer2.Translate("ScheduledPromptEditorDialog.err.StepNoPrompt",
                        "Step {0} has no prompt text.",
                        i + 1);
            }

            // Checked only for Crypt, the only trigger that shows the recurrence group; weekly
            // with no day boxes checked yields None and fails.
            if (radCrypt.Checked && radRecurrenceWeekly.Checked && BuildRecurrenceDays() == RecurrenceDays.None)
                return Localizer2.Translate(
                    "ScheduledPromptEditorDialog.err.NoWeekday",
                    "Please select at least one day for the weekly recurrence.");

            return null;
        }

        /// <summary>
        /// Handlers look up the card's index when they fire, so they stay correct after moves and
        /// removals; callers add the card to _cards and the panel.
        /// </summary>
        private StepCardControl CreateCard()
        {
            var card = new StepCardControl();
            card.AddBelowRequested += (s, e) => AddStep(_cards.IndexOf(card));
            card.RemoveRequested += (s, e) => RemoveStep(card);
            card.MoveUpRequested += (s, e) => MoveStep(card, -1);
            card.MoveDownRequested += (s, e) => MoveStep(card, +1);
            return card;
        }

        /// <summary>
        /// The new card goes right after afterIndex, e.g. add-below on the card at index 2 inserts
        /// at 3.
        /// </summary>
        private void AddStep(int afterIndex)
        {
            var card = CreateCard();
            _cards.Insert(afterIndex + 1, card);
            panelSteps.Controls.Add(card);
            Reflow();
        }

        private void RemoveStep(StepCardControl card)
        {
            // At least one step is kept; removing the last card does nothing.
            if (_cards.Count <= 1) return;
            _cards.Remove(card);
            RemoveCardControl(card);
            Reflow();
        }

        /// <summary>
        /// Only detaches and disposes; callers keep _cards in step.
        /// </summary>
        private void RemoveCardControl(StepCardControl card)
        {
            panelSteps.Controls.Remove(card);
            card.Dispose();
        }

        /// <summary>
        /// delta is -1 for up and +1 for down; e.g. with 3 cards, moving index 2 down gives 3, out
        /// of range, so nothing changes. Only the list order and positions change, not the panel's
        /// child order.
        /// </summary>
        private void MoveStep(StepCardControl card, int delta)
        {
            int from = _cards.IndexOf(card);
            int to = from + delta;
            if (to < 0 || to >= _cards.Count) return;
            _cards.RemoveAt(from);
            _cards.Insert(to, card);
            Reflow();
        }

        /// <summary>
        /// Stacks cards from y = 0 at full panel width; heights 120 and 150 place cards at 0 and
        /// 128, and a third at 286. Redoing first-step configuration here keeps it right after
        /// moves and removals.
        /// </summary>
        private void Reflow()
        {
            int y = 0;
            for (int i = 0; i < _cards.Count; i++)
            {
                var card = _cards[i];
                card.ConfigureForFirstStep(i == 0);
                card.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                card.Location = new Point(0, y);
                card.Width = panelSteps.ClientSize.Width;
                y += card.Height + CardGap;
            }
        }

        /// <summary>
        /// Missed applies only to Alive entries that are not Online; recurrence is hidden, not
        /// disabled, for anything but Crypt.
        /// </summary>
        private void UpdateTriggerDependentControls()
        {
            grpMissed.Enabled = radAlive.Checked && !_isOnlineEntry;
            grpRecurrence.Visible = radCrypt.Checked;
        }

        private void WireHelpTips()
        {
            helpAlive.SuperTip = BuildHelpTip(
                Localizer2.Translate("ScheduledPromptEditorDialog.help.Alive.Title", "Alive"),
                Localizer2.Translate("ScheduledPromptEditorDialog.help.Alive.Body", "Scheduled from this module for a specific one-time date and time. The app must be open and running for it to fire. If the app was closed at the scheduled moment but reopened within the Missed schedule threshold below, it still fires; past that threshold it is marked Expired. Supports a chain of steps across multiple projects."));
            helpCrypt.SuperTip = BuildHelpTip(
                Localizer2.Translate("ScheduledPromptEditorDialog.help.Crypt.Title", "From the Crypt"),
                Localizer2.Translate("ScheduledPromptEditorDialog.help.Crypt.Body", "For when the app is closed. A Windows Scheduled Task launches the app at the right wall-clock moment and hands off to the same engine Alive uses. There is no separate Crypt engine — it's an externally-triggered Alive run. Set its recurrence with the Recurrence group above: a one-time fire, or a native Windows Task Scheduler daily/weekly repeat."));
        }

        /// <summary>
        /// Crypt relies on a single running instance, so the Crypt option is disabled
        /// while Single Instance mode is off in the settings.
        /// </summary>
        private void ApplySingleInstanceRestriction()
        {
            // Read once at construction; changing the setting later does not affect an open
            // dialog.
            if (Program.CurrentSettings().SingleInstanceEnabled) return;

            radCrypt.Enabled = false;
            helpCrypt.SuperTip = BuildHelpTip(
                Localizer2.Translate("ScheduledPromptEditorDialog.help.CryptDisabled.Title", "From the Crypt (disabled)"),
                Localizer2.Translate("ScheduledPromptEditorDialog.help.CryptDisabled.Body", "Unavailable because Single Instance mode is currently off in Settings. Crypt relies on exactly one running instance owning the database, the terminal-status tracking, and the scheduled-prompts scan loop — turn Single Instance back on in Settings to use it again."));
        }

        /// <summary>
        /// Values stay in disabled controls and BuildResult still writes them; the memo needs Nudge
        /// too, since only Nudge sends prompt text.
        /// </summary>
        private void UpdateStuckEnabled()
        {
            bool on = chkStuck.Checked;
            radStuckNudge.Enabled = radStuckKill.Enabled = radStuckMarkAndLeave.Enabled = on;
            spinStuckMinutes.Enabled = on;
            memoStuckPrompt.Enabled = on && radStuckNudge.Checked;
        }

        /// <summary>
        /// Checked days stay set when not weekly and are still written to RecurrenceDaysOfWeek.
        /// </summary>
        private void UpdateRecurrenceEnabled()
        {
            bool weekly = radRecurrenceWeekly.Checked;
            chkRecurMon.Enabled = chkRecurTue.Enabled = chkRecurWed.Enabled = chkRecurThu.Enabled =
                chkRecurFri.Enabled = chkRecurSat.Enabled = chkRecurSun.Enabled = weekly;
        }

        /// <summary>
        /// ORs one flag per checked box; with none checked the result is None.
        /// </summary>
        private RecurrenceDays BuildRecurrenceDays()
        {
            RecurrenceDays days = RecurrenceDays.None;
            if (chkRecurSun.Checked) days |= RecurrenceDays.Sunday;
            if (chkRecurMon.Checked) days |= RecurrenceDays.Monday;
            if (chkRecurTue.Checked) days |= RecurrenceDays.Tuesday;
            if (chkRecurWed.Checked) days |= RecurrenceDays.Wednesday;
            if (chkRecurThu.Checked) days |= RecurrenceDays.Thursday;
            if (chkRecurFri.Checked) days |= RecurrenceDays.Friday;
            if (chkRecurSat.Checked) days |= RecurrenceDays.Saturday;
            return days;
        }

        /// <summary>
        /// Title item first, then the body text.
        /// </summary>
        private static SuperToolTip BuildHelpTip(string title, string description)
        {
            var tip = new SuperToolTip();
            tip.Items.Add(new ToolTipTitleItem { Text = title });
            tip.Items.Add(new ToolTipItem { Text = description });
            return tip;
        }
    }
}
