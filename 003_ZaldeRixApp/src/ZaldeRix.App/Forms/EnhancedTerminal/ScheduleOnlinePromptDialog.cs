/*
 * A modal form that collects a schedule for an ordered chain of prompts sent into a running
 * terminal. It gathers a name, a trigger time (minutes from now or a local date and time),
 * stuck-handling options and an auto-answer flag. Step cards are kept in _cards, which alone
 * defines their order. AddStep, RemoveStep and MoveStep edit that list and then call Reflow to
 * stack the cards in panelSteps. Once the form closes, the caller reads everything through
 * BuildResult.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeRix.App.Forms.ScheduledPrompts;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Terminal;

namespace ZaldeRix.App.Forms.EnhancedTerminal
{
    /// <summary>
    /// Modal dialog for scheduling an online-prompt chain — an ordered sequence of prompts to
    /// dispatch into a live terminal at a future time, with stuck handling and auto-answer options.
    /// </summary>
    public class ScheduleOnlinePromptDialog : XtraForm
    {
        /// <summary>
        /// May be null; when set, CreateCard copies its Id into every new card.
        /// </summary>
        private readonly Project _pinnedProject;
        /// <summary>
        /// Vertical gap in pixels that Reflow leaves between stacked cards.
        /// </summary>
        private const int CardGap = 8;

        public ScheduleOnlinePromptDialog(Project pinnedProject)
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            _pinnedProject = pinnedProject;

            radWhenMinutes.Checked = true;
            // The date part goes to dateAt and the full value to timeAt, and BuildResult
            // recombines the date with TimeOfDay. At 23:30 the default becomes 00:30 on the next
            // day.
            DateTime defaultWhen = DateTime.Now.AddHours(1);
            dateAt.DateTime = defaultWhen.Date;
            timeAt.Time = defaultWhen;

            radStuckNudge.Checked = true;
            // A fresh model instance supplies its default nudge text, so the memo starts with the
            // same text the model would use.
            ScheduledPrompt seedPrompt = new ScheduledPrompt();
            memoStuckPrompt.Text = seedPrompt.StuckNudgePrompt;

            // AddStep(-1) inserts at index 0, so the dialog always opens with one card.
            AddStep(-1);

            // Aligns visibility and enabled state with the defaults chosen above.
            UpdateWhenDependentControls();
            UpdateStuckEnabled();
        }

        /// <summary>
        /// Reads the controls when called, not when OK was pressed. In minutes mode the UTC time is
        /// counted from this call, so a spin value of 30 gives UtcNow plus 30 minutes at that
        /// moment.
        /// </summary>
        public void BuildResult(out ScheduledPrompt entry, out List<ScheduledPromptStep> steps)
        {
            // The specific-time branch treats the picked date and time as local time before
            // converting. For example, 2 PM local in a UTC+2 zone becomes 12:00 UTC.
            DateTime whenUtc = radWhenMinutes.Checked
                ? DateTime.UtcNow.AddMinutes((double)spinMinutes.Value)
                : (dateAt.DateTime.Date + timeAt.Time.TimeOfDay).ToUniversalTime();

            // A blank or whitespace name falls back to a localized default. Kill is checked first,
            // then MarkAndLeave, and anything else means Nudge.
            entry = new ScheduledPrompt
            {
                TriggerKind = ScheduledTriggerKind.Online,
                Name = string.IsNullOrWhiteSpace(txtName.Text)
                    ? Localizer2.A("ScheduleOnlinePromptDialog.default.Name", "Online prompt", Array.Empty<object>())
                    : txtName.Text,
                ScheduledAtUtc = whenUtc,
                StuckEnabled = chkStuck.Checked,
                StuckThresholdMinutes = (int)spinStuckMinutes.Value,
                StuckAction = radStuckKill.Checked
                    ? StuckAction.Kill
                    : radStuckMarkAndLeave.Checked ? StuckAction.MarkAndLeave : StuckAction.Nudge,
                StuckNudgePrompt = memoStuckPrompt.Text,
                AutoAnswerEnabled = chkAutoAnswer.Checked
            };

            steps = new List<ScheduledPromptStep>();
            // StepOrder is the card's list index. The first step gets null gate status and dwell
            // whatever its card holds, while later steps take both from their card.
            for (int i = 0; i < _cards.Count; i++)
            {
                StepCardControl card = _cards[i];
                steps.Add(new ScheduledPromptStep
                {
                    StepOrder = i,
                    ProjectId = null,
                    PromptText = card.PromptTextValue,
                    GateStatus = i == 0 ? (TerminalStatus?)null : card.GateStatusValue,
                    GateDwellSeconds = i == 0 ? (int?)null : card.DwellSecondsValue
                });
            }
        }

        private StepCardControl CreateCard()
        {
            StepCardControl card = new StepCardControl();
            card.ConfigureForOnline(true);
            if (_pinnedProject != null) card.ProjectIdValue = _pinnedProject.Id;
            // The handlers capture the card itself, so IndexOf finds its current position even
            // after moves.
            card.AddBelowRequested += (s, e) => AddStep(_cards.IndexOf(card));
            card.RemoveRequested += (s, e) => RemoveStep(card);
            card.MoveUpRequested += (s, e) => MoveStep(card, -1);
            card.MoveDownRequested += (s, e) => MoveStep(card, 1);
            return card;
        }

        /// <summary>
        /// Inserts at afterIndex + 1. With cards [A, B], adding below A (index 0) gives [A, new,
        /// B]. The panel's control order is irrelevant because Reflow places cards from _cards.
        /// </summary>
        private void AddStep(int afterIndex)
        {
            StepCardControl card = CreateCard();
            _cards.Insert(afterIndex + 1, card);
            panelSteps.Controls.Add(card);
            Reflow();
        }

        private void RemoveStep(StepCardControl card)
        {
            // Keeps at least one card, so BuildResult always returns at least one step.
            if (_cards.Count <= 1) return;
            _cards.Remove(card);
            panelSteps.Controls.Remove(card);
            card.Dispose();
            Reflow();
        }

        private void MoveStep(StepCardControl card, int delta)
        {
            int index = _cards.IndexOf(card);
            int target = index + delta;
            // Moving the first card up or the last card down does nothing. With 3 cards, moving
            // index 2 down gives target 3, so the method returns.
            if (target < 0 || target >= _cards.Count) return;
            _cards.RemoveAt(index);
            _cards.Insert(target, card);
            Reflow();
        }

        /// <summary>
        /// Must run after every change to _cards so that only index 0 is configured as the first
        /// step. Cards 120 pixels tall land at y = 0, 128 and 256, each as wide as the panel's
        /// client area.
        /// </summary>
        private void Reflow()
        {
            int y = 0;
            for (int i = 0; i < _cards.Count; i++)
            {
                StepCardControl card = _cards[i];
                card.ConfigureForFirstStep(i == 0);
                card.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                card.Location = new Point(0, y);
                card.Width = panelSteps.ClientSize.Width;
                y += card.Height + CardGap;
            }
        }

        private void radWhen_CheckedChanged(object sender, EventArgs e)
        {
            UpdateWhenDependentControls();
        }

        private void chkStuck_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStuckEnabled();
        }

        private void radStuckAction_CheckedChanged(object sender, EventArgs e)
        {
            UpdateStuckEnabled();
        }

        private void UpdateWhenDependentControls()
        {
            bool minutes = radWhenMinutes.Checked;
            // Both modes' controls share one location, so exactly one set is visible at a time.
            spinMinutes.Visible = lblMinutesSuffix.Visible = minutes;
            dateAt.Visible = lblAtSuffix.Visible = timeAt.Visible = !minutes;
        }

        private void UpdateStuckEnabled()
        {
            bool enabled = chkStuck.Checked;
            radStuckNudge.Enabled = radStuckKill.Enabled = radStuckMarkAndLeave.Enabled = enabled;
            spinStuckMinutes.Enabled = enabled;
            // The nudge text is editable only when stuck handling is on and Nudge is the chosen
            // action.
            memoStuckPrompt.Enabled = enabled && radStuckNudge.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblName;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lblWhen;
        private DevExpress.XtraEditors.CheckEdit radWhenMinutes;
        private DevExpress.XtraEditors.CheckEdit radWhenSpecific;
        private DevExpress.XtraEditors.SpinEdit spinMinutes;
        private DevExpress.XtraEditors.LabelControl lblMinutesSuffix;
        private DevExpress.XtraEditors.DateEdit dateAt;
        private DevExpress.XtraEditors.LabelControl lblAtSuffix;
        private DevExpress.XtraEditors.TimeEdit timeAt;
        private System.Windows.Forms.Panel panelSteps;
        private DevExpress.XtraEditors.GroupControl grpQuestions;
        private DevExpress.XtraEditors.CheckEdit chkAutoAnswer;
        private DevExpress.XtraEditors.GroupControl grpStuck;
        private DevExpress.XtraEditors.CheckEdit chkStuck;
        private DevExpress.XtraEditors.LabelControl lblStuckMinutes;
        private DevExpress.XtraEditors.SpinEdit spinStuckMinutes;
        private DevExpress.XtraEditors.LabelControl lblStuckAction;
        private DevExpress.XtraEditors.CheckEdit radStuckNudge;
        private DevExpress.XtraEditors.CheckEdit radStuckKill;
        private DevExpress.XtraEditors.CheckEdit radStuckMarkAndLeave;
        private DevExpress.XtraEditors.LabelControl lblStuckPromptText;
        private DevExpress.XtraEditors.MemoEdit memoStuckPrompt;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        /// <summary>
        /// The single source of step order for Reflow, MoveStep and BuildResult.
        /// </summary>
        private readonly List<StepCardControl> _cards = new List<StepCardControl>();

        /// <summary>
        /// Each pair of radio-style CheckEdits shares a RadioGroupIndex (4 for timing, 2 for stuck
        /// action), which makes the options in a group exclusive. Both spins are limited to 1–1440
        /// with a default of 30. OK and Cancel set DialogResult, which closes the modal form.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblName = new DevExpress.XtraEditors.LabelControl();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lblWhen = new DevExpress.XtraEditors.LabelControl();
            this.radWhenMinutes = new DevExpress.XtraEditors.CheckEdit();
            this.radWhenSpecific = new DevExpress.XtraEditors.CheckEdit();
            this.spinMinutes = new DevExpress.XtraEditors.SpinEdit();
            this.lblMinutesSuffix = new DevExpress.XtraEditors.LabelControl();
            this.dateAt = new DevExpress.XtraEditors.DateEdit();
            this.lblAtSuffix = new DevExpress.XtraEditors.LabelControl();
            this.timeAt = new DevExpress.XtraEditors.TimeEdit();
            this.panelSteps = new System.Windows.Forms.Panel();
            this.grpQuestions = new DevExpress.XtraEditors.GroupControl();
            this.chkAutoAnswer = new DevExpress.XtraEditors.CheckEdit();
            this.grpStuck = new DevExpress.XtraEditors.GroupControl();
            this.chkStuck = new DevExpress.XtraEditors.CheckEdit();
            this.lblStuckMinutes = new DevExpress.XtraEditors.LabelControl();
            this.spinStuckMinutes = new DevExpress.XtraEditors.SpinEdit();
            this.lblStuckAction = new DevExpress.XtraEditors.LabelControl();
            this.radStuckNudge = new DevExpress.XtraEditors.CheckEdit();
            this.radStuckKill = new DevExpress.XtraEditors.CheckEdit();
            this.radStuckMarkAndLeave = new DevExpress.XtraEditors.CheckEdit();
            this.lblStuckPromptText = new DevExpress.XtraEditors.LabelControl();
            this.memoStuckPrompt = new DevExpress.XtraEditors.MemoEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWhenMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWhenSpecific.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeAt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpQuestions)).BeginInit();
            this.grpQuestions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoAnswer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStuck)).BeginInit();
            this.grpStuck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStuck.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinStuckMinutes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckNudge.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckKill.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckMarkAndLeave.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoStuckPrompt.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(34, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(70, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 1;
            // 
            // lblWhen
            // 
            this.lblWhen.Location = new System.Drawing.Point(12, 47);
            this.lblWhen.Name = "lblWhen";
            this.lblWhen.Size = new System.Drawing.Size(38, 13);
            this.lblWhen.TabIndex = 2;
            this.lblWhen.Text = "When:";
            // 
            // radWhenMinutes
            // 
            this.radWhenMinutes.Location = new System.Drawing.Point(70, 40);
            this.radWhenMinutes.Name = "radWhenMinutes";
            this.radWhenMinutes.Properties.Caption = "In N minutes";
            this.radWhenMinutes.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radWhenMinutes.Properties.RadioGroupIndex = 4;
            this.radWhenMinutes.Size = new System.Drawing.Size(95, 20);
            this.radWhenMinutes.TabIndex = 3;
            this.radWhenMinutes.CheckedChanged += new System.EventHandler(this.radWhen_CheckedChanged);
            // 
            // radWhenSpecific
            // 
            this.radWhenSpecific.Location = new System.Drawing.Point(170, 40);
            this.radWhenSpecific.Name = "radWhenSpecific";
            this.radWhenSpecific.Properties.Caption = "At a specific time";
            this.radWhenSpecific.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radWhenSpecific.Properties.RadioGroupIndex = 4;
            this.radWhenSpecific.Size = new System.Drawing.Size(140, 20);
            this.radWhenSpecific.TabIndex = 4;
            this.radWhenSpecific.CheckedChanged += new System.EventHandler(this.radWhen_CheckedChanged);
            // 
            // spinMinutes
            // 
            this.spinMinutes.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spinMinutes.Location = new System.Drawing.Point(320, 40);
            this.spinMinutes.Name = "spinMinutes";
            this.spinMinutes.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinMinutes.Properties.MaxValue = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.spinMinutes.Size = new System.Drawing.Size(60, 20);
            this.spinMinutes.TabIndex = 5;
            // 
            // lblMinutesSuffix
            // 
            this.lblMinutesSuffix.Location = new System.Drawing.Point(385, 43);
            this.lblMinutesSuffix.Name = "lblMinutesSuffix";
            this.lblMinutesSuffix.Size = new System.Drawing.Size(75, 13);
            this.lblMinutesSuffix.TabIndex = 6;
            this.lblMinutesSuffix.Text = "minutes from now";
            // 
            // dateAt
            // 
            this.dateAt.EditValue = null;
            this.dateAt.Location = new System.Drawing.Point(320, 40);
            this.dateAt.Name = "dateAt";
            this.dateAt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateAt.Properties.DisplayFormat.FormatString = "d";
            this.dateAt.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAt.Properties.EditFormat.FormatString = "d";
            this.dateAt.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateAt.Properties.Mask.EditMask = "d";
            this.dateAt.Size = new System.Drawing.Size(110, 20);
            this.dateAt.TabIndex = 7;
            // 
            // lblAtSuffix
            // 
            this.lblAtSuffix.Location = new System.Drawing.Point(436, 43);
            this.lblAtSuffix.Name = "lblAtSuffix";
            this.lblAtSuffix.Size = new System.Drawing.Size(13, 13);
            this.lblAtSuffix.TabIndex = 8;
            this.lblAtSuffix.Text = "at";
            // 
            // timeAt
            // 
            this.timeAt.EditValue = null;
            this.timeAt.Location = new System.Drawing.Point(455, 40);
            this.timeAt.Name = "timeAt";
            this.timeAt.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeAt.Properties.Mask.EditMask = "t";
            this.timeAt.Size = new System.Drawing.Size(90, 20);
            this.timeAt.TabIndex = 9;
            // 
            // panelSteps
            // 
            this.panelSteps.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.panelSteps.AutoScroll = true;
            this.panelSteps.Location = new System.Drawing.Point(12, 78);
            this.panelSteps.Name = "panelSteps";
            this.panelSteps.Size = new System.Drawing.Size(608, 460);
            this.panelSteps.TabIndex = 9;
            // 
            // grpQuestions
            // 
            this.grpQuestions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpQuestions.Controls.Add(this.chkAutoAnswer);
            this.grpQuestions.Location = new System.Drawing.Point(632, 78);
            this.grpQuestions.Name = "grpQuestions";
            this.grpQuestions.Size = new System.Drawing.Size(400, 60);
            this.grpQuestions.TabIndex = 10;
            this.grpQuestions.Text = "Questions (auto-answer)";
            // 
            // chkAutoAnswer
            // 
            this.chkAutoAnswer.Location = new System.Drawing.Point(12, 27);
            this.chkAutoAnswer.Name = "chkAutoAnswer";
            this.chkAutoAnswer.Properties.Caption = "Auto-answer Claude\'s questions (picks the first offered option)";
            this.chkAutoAnswer.Size = new System.Drawing.Size(370, 20);
            this.chkAutoAnswer.TabIndex = 0;
            // 
            // grpStuck
            // 
            this.grpStuck.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grpStuck.Controls.Add(this.memoStuckPrompt);
            this.grpStuck.Controls.Add(this.lblStuckPromptText);
            this.grpStuck.Controls.Add(this.radStuckMarkAndLeave);
            this.grpStuck.Controls.Add(this.radStuckKill);
            this.grpStuck.Controls.Add(this.radStuckNudge);
            this.grpStuck.Controls.Add(this.lblStuckAction);
            this.grpStuck.Controls.Add(this.spinStuckMinutes);
            this.grpStuck.Controls.Add(this.lblStuckMinutes);
            this.grpStuck.Controls.Add(this.chkStuck);
            this.grpStuck.Location = new System.Drawing.Point(632, 150);
            this.grpStuck.Name = "grpStuck";
            this.grpStuck.Size = new System.Drawing.Size(400, 300);
            this.grpStuck.TabIndex = 11;
            this.grpStuck.Text = "Stuck / timeout handling";
            // 
            // chkStuck
            // 
            this.chkStuck.Location = new System.Drawing.Point(12, 27);
            this.chkStuck.Name = "chkStuck";
            this.chkStuck.Properties.Caption = "Give up after a wait is stuck too long";
            this.chkStuck.Size = new System.Drawing.Size(280, 20);
            this.chkStuck.TabIndex = 0;
            this.chkStuck.CheckedChanged += new System.EventHandler(this.chkStuck_CheckedChanged);
            // 
            // lblStuckMinutes
            // 
            this.lblStuckMinutes.Location = new System.Drawing.Point(12, 55);
            this.lblStuckMinutes.Name = "lblStuckMinutes";
            this.lblStuckMinutes.Size = new System.Drawing.Size(147, 13);
            this.lblStuckMinutes.TabIndex = 1;
            this.lblStuckMinutes.Text = "Consider stuck after (minutes)";
            // 
            // spinStuckMinutes
            // 
            this.spinStuckMinutes.EditValue = new decimal(new int[] {
            30,
            0,
            0,
            0});
            this.spinStuckMinutes.Location = new System.Drawing.Point(165, 52);
            this.spinStuckMinutes.Name = "spinStuckMinutes";
            this.spinStuckMinutes.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinStuckMinutes.Properties.MaxValue = new decimal(new int[] {
            1440,
            0,
            0,
            0});
            this.spinStuckMinutes.Size = new System.Drawing.Size(70, 20);
            this.spinStuckMinutes.TabIndex = 2;
            // 
            // lblStuckAction
            // 
            this.lblStuckAction.Location = new System.Drawing.Point(12, 80);
            this.lblStuckAction.Name = "lblStuckAction";
            this.lblStuckAction.Size = new System.Drawing.Size(83, 13);
            this.lblStuckAction.TabIndex = 3;
            this.lblStuckAction.Text = "When it happens:";
            // 
            // radStuckNudge
            // 
            this.radStuckNudge.Location = new System.Drawing.Point(12, 98);
            this.radStuckNudge.Name = "radStuckNudge";
            this.radStuckNudge.Properties.Caption = "Nudge (send a check-in prompt, keep waiting)";
            this.radStuckNudge.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckNudge.Properties.RadioGroupIndex = 2;
            this.radStuckNudge.Size = new System.Drawing.Size(340, 20);
            this.radStuckNudge.TabIndex = 4;
            this.radStuckNudge.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);
            // 
            // radStuckKill
            // 
            this.radStuckKill.Location = new System.Drawing.Point(12, 122);
            this.radStuckKill.Name = "radStuckKill";
            this.radStuckKill.Properties.Caption = "Kill the terminal";
            this.radStuckKill.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckKill.Properties.RadioGroupIndex = 2;
            this.radStuckKill.Size = new System.Drawing.Size(340, 20);
            this.radStuckKill.TabIndex = 5;
            this.radStuckKill.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);
            // 
            // radStuckMarkAndLeave
            // 
            this.radStuckMarkAndLeave.Location = new System.Drawing.Point(12, 146);
            this.radStuckMarkAndLeave.Name = "radStuckMarkAndLeave";
            this.radStuckMarkAndLeave.Properties.Caption = "Mark stuck and leave the terminal alone";
            this.radStuckMarkAndLeave.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckMarkAndLeave.Properties.RadioGroupIndex = 2;
            this.radStuckMarkAndLeave.Size = new System.Drawing.Size(340, 20);
            this.radStuckMarkAndLeave.TabIndex = 6;
            this.radStuckMarkAndLeave.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);
            // 
            // lblStuckPromptText
            // 
            this.lblStuckPromptText.Location = new System.Drawing.Point(12, 172);
            this.lblStuckPromptText.Name = "lblStuckPromptText";
            this.lblStuckPromptText.Size = new System.Drawing.Size(64, 13);
            this.lblStuckPromptText.TabIndex = 7;
            this.lblStuckPromptText.Text = "Nudge prompt";
            // 
            // memoStuckPrompt
            // 
            this.memoStuckPrompt.Location = new System.Drawing.Point(12, 188);
            this.memoStuckPrompt.Name = "memoStuckPrompt";
            this.memoStuckPrompt.Size = new System.Drawing.Size(376, 100);
            this.memoStuckPrompt.TabIndex = 8;
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(856, 660);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 26);
            this.btnOk.TabIndex = 12;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(952, 660);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 26);
            this.btnCancel.TabIndex = 13;
            this.btnCancel.Text = "Cancel";
            // 
            // ScheduleOnlinePromptDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1052, 700);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.grpStuck);
            this.Controls.Add(this.grpQuestions);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.timeAt);
            this.Controls.Add(this.lblAtSuffix);
            this.Controls.Add(this.dateAt);
            this.Controls.Add(this.lblMinutesSuffix);
            this.Controls.Add(this.spinMinutes);
            this.Controls.Add(this.radWhenSpecific);
            this.Controls.Add(this.radWhenMinutes);
            this.Controls.Add(this.lblWhen);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.IconOptions.SvgImage = ImageResources.ResourceIcon51();
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScheduleOnlinePromptDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Schedule Prompt (Online)";
            ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWhenMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radWhenSpecific.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateAt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeAt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpQuestions)).EndInit();
            this.grpQuestions.ResumeLayout(false);
            this.grpQuestions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkAutoAnswer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpStuck)).EndInit();
            this.grpStuck.ResumeLayout(false);
            this.grpStuck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkStuck.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinStuckMinutes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckNudge.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckKill.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radStuckMarkAndLeave.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoStuckPrompt.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
