using System.ComponentModel;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
    partial class ScheduledPromptEditorDialog
    {
        private IContainer components;

        private LabelControl lblName;
        private TextEdit txtName;
        private LabelControl lblTrigger;
        private CheckEdit radAlive;
        private LabelControl helpAlive;
        private CheckEdit radCrypt;
        private LabelControl helpCrypt;
        private LabelControl lblScheduled;
        private DateEdit dateScheduled;
        private LabelControl lblScheduledAt;
        private TimeEdit timeScheduled;

        private Panel panelSteps;

        private GroupControl grpQuestions;
        private CheckEdit chkAutoAnswer;

        private GroupControl grpStuck;
        private CheckEdit chkStuck;
        private LabelControl lblStuckMinutes;
        private SpinEdit spinStuckMinutes;
        private LabelControl lblStuckAction;
        private CheckEdit radStuckNudge;
        private CheckEdit radStuckKill;
        private CheckEdit radStuckMarkAndLeave;
        private LabelControl lblStuckPromptText;
        private MemoEdit memoStuckPrompt;

        private GroupControl grpMissed;
        private LabelControl lblMissedCaption;
        private SpinEdit spinMissedMinutes;
        private LabelControl lblMissedNote;

        private GroupControl grpRecurrence;
        private CheckEdit radRecurrenceNone;
        private CheckEdit radRecurrenceDaily;
        private CheckEdit radRecurrenceWeekly;
        private CheckEdit chkRecurMon;
        private CheckEdit chkRecurTue;
        private CheckEdit chkRecurWed;
        private CheckEdit chkRecurThu;
        private CheckEdit chkRecurFri;
        private CheckEdit chkRecurSat;
        private CheckEdit chkRecurSun;

        private SimpleButton btnOk;
        private SimpleButton btnCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();

            this.lblName = new LabelControl();
            this.txtName = new TextEdit();
            this.lblTrigger = new LabelControl();
            this.radAlive = new CheckEdit();
            this.helpAlive = new LabelControl();
            this.radCrypt = new CheckEdit();
            this.helpCrypt = new LabelControl();
            this.lblScheduled = new LabelControl();
            this.dateScheduled = new DateEdit();
            this.lblScheduledAt = new LabelControl();
            this.timeScheduled = new TimeEdit();
            this.panelSteps = new Panel();
            this.grpQuestions = new GroupControl();
            this.chkAutoAnswer = new CheckEdit();
            this.grpStuck = new GroupControl();
            this.chkStuck = new CheckEdit();
            this.lblStuckMinutes = new LabelControl();
            this.spinStuckMinutes = new SpinEdit();
            this.lblStuckAction = new LabelControl();
            this.radStuckNudge = new CheckEdit();
            this.radStuckKill = new CheckEdit();
            this.radStuckMarkAndLeave = new CheckEdit();
            this.lblStuckPromptText = new LabelControl();
            this.memoStuckPrompt = new MemoEdit();
            this.grpMissed = new GroupControl();
            this.lblMissedCaption = new LabelControl();
            this.spinMissedMinutes = new SpinEdit();
            this.lblMissedNote = new LabelControl();
            this.grpRecurrence = new GroupControl();
            this.radRecurrenceNone = new CheckEdit();
            this.radRecurrenceDaily = new CheckEdit();
            this.radRecurrenceWeekly = new CheckEdit();
            this.chkRecurMon = new CheckEdit();
            this.chkRecurTue = new CheckEdit();
            this.chkRecurWed = new CheckEdit();
            this.chkRecurThu = new CheckEdit();
            this.chkRecurFri = new CheckEdit();
            this.chkRecurSat = new CheckEdit();
            this.chkRecurSun = new CheckEdit();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();

            ((System.ComponentModel.ISupportInitialize)this.txtName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radAlive.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radCrypt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.dateScheduled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.timeScheduled.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grpQuestions).BeginInit();
            this.grpQuestions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.chkAutoAnswer.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grpStuck).BeginInit();
            this.grpStuck.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.chkStuck.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.spinStuckMinutes.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckNudge.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckKill.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckMarkAndLeave.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.memoStuckPrompt.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grpMissed).BeginInit();
            this.grpMissed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.spinMissedMinutes.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.grpRecurrence).BeginInit();
            this.grpRecurrence.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceNone.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceDaily.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceWeekly.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurMon.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurTue.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurWed.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurThu.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurFri.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurSat.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurSun.Properties).BeginInit();
            this.SuspendLayout();

            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(34, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name:";

            this.txtName.Location = new System.Drawing.Point(70, 12);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(300, 20);
            this.txtName.TabIndex = 1;

            this.lblTrigger.Location = new System.Drawing.Point(12, 47);
            this.lblTrigger.Name = "lblTrigger";
            this.lblTrigger.Size = new System.Drawing.Size(37, 13);
            this.lblTrigger.TabIndex = 2;
            this.lblTrigger.Text = "Trigger:";

            this.radAlive.Location = new System.Drawing.Point(70, 40);
            this.radAlive.Name = "radAlive";
            this.radAlive.Properties.Caption = "Alive";
            this.radAlive.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radAlive.Properties.RadioGroupIndex = 1;
            this.radAlive.Size = new System.Drawing.Size(80, 20);
            this.radAlive.TabIndex = 3;
            this.radAlive.CheckedChanged += new System.EventHandler(this.radTrigger_CheckedChanged);

            this.helpAlive.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.helpAlive.ImageOptions.Image = ImageResources.ResourceIcon33();
            this.helpAlive.Location = new System.Drawing.Point(153, 40);
            this.helpAlive.Name = "helpAlive";
            this.helpAlive.Size = new System.Drawing.Size(16, 16);
            this.helpAlive.TabIndex = 4;
            this.helpAlive.Text = "";

            this.radCrypt.Location = new System.Drawing.Point(178, 40);
            this.radCrypt.Name = "radCrypt";
            this.radCrypt.Properties.Caption = "From the Crypt";
            this.radCrypt.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radCrypt.Properties.RadioGroupIndex = 1;
            this.radCrypt.Size = new System.Drawing.Size(120, 20);
            this.radCrypt.TabIndex = 5;
            this.radCrypt.CheckedChanged += new System.EventHandler(this.radTrigger_CheckedChanged);

            this.helpCrypt.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.helpCrypt.ImageOptions.Image = ImageResources.ResourceIcon33();
            this.helpCrypt.Location = new System.Drawing.Point(301, 40);
            this.helpCrypt.Name = "helpCrypt";
            this.helpCrypt.Size = new System.Drawing.Size(16, 16);
            this.helpCrypt.TabIndex = 6;
            this.helpCrypt.Text = "";

            this.lblScheduled.Location = new System.Drawing.Point(12, 75);
            this.lblScheduled.Name = "lblScheduled";
            this.lblScheduled.Size = new System.Drawing.Size(56, 13);
            this.lblScheduled.TabIndex = 7;
            this.lblScheduled.Text = "Scheduled:";

            this.dateScheduled.EditValue = null;
            this.dateScheduled.Location = new System.Drawing.Point(75, 71);
            this.dateScheduled.Name = "dateScheduled";
            this.dateScheduled.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateScheduled.Properties.DisplayFormat.FormatString = "d";
            this.dateScheduled.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateScheduled.Properties.EditFormat.FormatString = "d";
            this.dateScheduled.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateScheduled.Properties.Mask.EditMask = "d";
            this.dateScheduled.Size = new System.Drawing.Size(120, 20);
            this.dateScheduled.TabIndex = 8;

            this.lblScheduledAt.Location = new System.Drawing.Point(202, 75);
            this.lblScheduledAt.Name = "lblScheduledAt";
            this.lblScheduledAt.Size = new System.Drawing.Size(13, 13);
            this.lblScheduledAt.TabIndex = 9;
            this.lblScheduledAt.Text = "at";

            this.timeScheduled.EditValue = null;
            this.timeScheduled.Location = new System.Drawing.Point(222, 71);
            this.timeScheduled.Name = "timeScheduled";
            this.timeScheduled.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeScheduled.Properties.Mask.EditMask = "t";
            this.timeScheduled.Size = new System.Drawing.Size(90, 20);
            this.timeScheduled.TabIndex = 10;

            this.panelSteps.AutoScroll = true;
            this.panelSteps.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.panelSteps.Location = new System.Drawing.Point(12, 105);
            this.panelSteps.Name = "panelSteps";
            this.panelSteps.Size = new System.Drawing.Size(608, 582);
            this.panelSteps.TabIndex = 11;

            this.grpRecurrence.Text = "Recurrence (Crypt only)";
            this.grpRecurrence.Location = new System.Drawing.Point(632, 105);
            this.grpRecurrence.Name = "grpRecurrence";
            this.grpRecurrence.Size = new System.Drawing.Size(400, 78);
            this.grpRecurrence.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.grpRecurrence.TabIndex = 100;
            this.grpRecurrence.Controls.Add(this.radRecurrenceNone);
            this.grpRecurrence.Controls.Add(this.radRecurrenceDaily);
            this.grpRecurrence.Controls.Add(this.radRecurrenceWeekly);
            this.grpRecurrence.Controls.Add(this.chkRecurMon);
            this.grpRecurrence.Controls.Add(this.chkRecurTue);
            this.grpRecurrence.Controls.Add(this.chkRecurWed);
            this.grpRecurrence.Controls.Add(this.chkRecurThu);
            this.grpRecurrence.Controls.Add(this.chkRecurFri);
            this.grpRecurrence.Controls.Add(this.chkRecurSat);
            this.grpRecurrence.Controls.Add(this.chkRecurSun);

            this.radRecurrenceNone.Location = new System.Drawing.Point(10, 24);
            this.radRecurrenceNone.Name = "radRecurrenceNone";
            this.radRecurrenceNone.Properties.Caption = "Does not repeat";
            this.radRecurrenceNone.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radRecurrenceNone.Properties.RadioGroupIndex = 3;
            this.radRecurrenceNone.Size = new System.Drawing.Size(110, 20);
            this.radRecurrenceNone.TabIndex = 0;
            this.radRecurrenceNone.CheckedChanged += new System.EventHandler(this.radRecurrence_CheckedChanged);

            this.radRecurrenceDaily.Location = new System.Drawing.Point(120, 24);
            this.radRecurrenceDaily.Name = "radRecurrenceDaily";
            this.radRecurrenceDaily.Properties.Caption = "Daily";
            this.radRecurrenceDaily.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radRecurrenceDaily.Properties.RadioGroupIndex = 3;
            this.radRecurrenceDaily.Size = new System.Drawing.Size(60, 20);
            this.radRecurrenceDaily.TabIndex = 1;
            this.radRecurrenceDaily.CheckedChanged += new System.EventHandler(this.radRecurrence_CheckedChanged);

            this.radRecurrenceWeekly.Location = new System.Drawing.Point(190, 24);
            this.radRecurrenceWeekly.Name = "radRecurrenceWeekly";
            this.radRecurrenceWeekly.Properties.Caption = "Weekly on:";
            this.radRecurrenceWeekly.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radRecurrenceWeekly.Properties.RadioGroupIndex = 3;
            this.radRecurrenceWeekly.Size = new System.Drawing.Size(80, 20);
            this.radRecurrenceWeekly.TabIndex = 2;
            this.radRecurrenceWeekly.CheckedChanged += new System.EventHandler(this.radRecurrence_CheckedChanged);

            this.chkRecurMon.Location = new System.Drawing.Point(10, 50);
            this.chkRecurMon.Name = "chkRecurMon";
            this.chkRecurMon.Properties.Caption = "Mo";
            this.chkRecurMon.Size = new System.Drawing.Size(36, 20);
            this.chkRecurMon.TabIndex = 3;

            this.chkRecurTue.Location = new System.Drawing.Point(46, 50);
            this.chkRecurTue.Name = "chkRecurTue";
            this.chkRecurTue.Properties.Caption = "Tu";
            this.chkRecurTue.Size = new System.Drawing.Size(36, 20);
            this.chkRecurTue.TabIndex = 4;

            this.chkRecurWed.Location = new System.Drawing.Point(82, 50);
            this.chkRecurWed.Name = "chkRecurWed";
            this.chkRecurWed.Properties.Caption = "We";
            this.chkRecurWed.Size = new System.Drawing.Size(36, 20);
            this.chkRecurWed.TabIndex = 5;

            this.chkRecurThu.Location = new System.Drawing.Point(118, 50);
            this.chkRecurThu.Name = "chkRecurThu";
            this.chkRecurThu.Properties.Caption = "Th";
            this.chkRecurThu.Size = new System.Drawing.Size(36, 20);
            this.chkRecurThu.TabIndex = 6;

            this.chkRecurFri.Location = new System.Drawing.Point(154, 50);
            this.chkRecurFri.Name = "chkRecurFri";
            this.chkRecurFri.Properties.Caption = "Fr";
            this.chkRecurFri.Size = new System.Drawing.Size(36, 20);
            this.chkRecurFri.TabIndex = 7;

            this.chkRecurSat.Location = new System.Drawing.Point(190, 50);
            this.chkRecurSat.Name = "chkRecurSat";
            this.chkRecurSat.Properties.Caption = "Sa";
            this.chkRecurSat.Size = new System.Drawing.Size(36, 20);
            this.chkRecurSat.TabIndex = 8;

            this.chkRecurSun.Location = new System.Drawing.Point(226, 50);
            this.chkRecurSun.Name = "chkRecurSun";
            this.chkRecurSun.Properties.Caption = "Su";
            this.chkRecurSun.Size = new System.Drawing.Size(36, 20);
            this.chkRecurSun.TabIndex = 9;

            this.grpQuestions.Text = "Questions (auto-answer)";
            this.grpQuestions.Location = new System.Drawing.Point(632, 199);
            this.grpQuestions.Name = "grpQuestions";
            this.grpQuestions.Size = new System.Drawing.Size(400, 60);
            this.grpQuestions.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.grpQuestions.TabIndex = 12;
            this.grpQuestions.Controls.Add(this.chkAutoAnswer);

            this.chkAutoAnswer.Location = new System.Drawing.Point(12, 27);
            this.chkAutoAnswer.Name = "chkAutoAnswer";
            this.chkAutoAnswer.Properties.Caption = "Auto-answer Claude's questions (picks the first offered option)";
            this.chkAutoAnswer.Size = new System.Drawing.Size(370, 20);
            this.chkAutoAnswer.TabIndex = 0;

            this.grpStuck.Text = "Stuck / timeout handling";
            this.grpStuck.Location = new System.Drawing.Point(632, 275);
            this.grpStuck.Name = "grpStuck";
            this.grpStuck.Size = new System.Drawing.Size(400, 300);
            this.grpStuck.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.grpStuck.TabIndex = 13;
            this.grpStuck.Controls.Add(this.chkStuck);
            this.grpStuck.Controls.Add(this.lblStuckMinutes);
            this.grpStuck.Controls.Add(this.spinStuckMinutes);
            this.grpStuck.Controls.Add(this.lblStuckAction);
            this.grpStuck.Controls.Add(this.radStuckNudge);
            this.grpStuck.Controls.Add(this.radStuckKill);
            this.grpStuck.Controls.Add(this.radStuckMarkAndLeave);
            this.grpStuck.Controls.Add(this.lblStuckPromptText);
            this.grpStuck.Controls.Add(this.memoStuckPrompt);

            this.chkStuck.Location = new System.Drawing.Point(12, 27);
            this.chkStuck.Name = "chkStuck";
            this.chkStuck.Properties.Caption = "Give up after a wait is stuck too long";
            this.chkStuck.Size = new System.Drawing.Size(280, 20);
            this.chkStuck.TabIndex = 0;
            this.chkStuck.CheckedChanged += new System.EventHandler(this.chkStuck_CheckedChanged);

            this.lblStuckMinutes.Location = new System.Drawing.Point(12, 55);
            this.lblStuckMinutes.Name = "lblStuckMinutes";
            this.lblStuckMinutes.Size = new System.Drawing.Size(147, 13);
            this.lblStuckMinutes.TabIndex = 1;
            this.lblStuckMinutes.Text = "Consider stuck after (minutes)";

            this.spinStuckMinutes.EditValue = new decimal(new int[] { 30, 0, 0, 0 });
            this.spinStuckMinutes.Location = new System.Drawing.Point(165, 52);
            this.spinStuckMinutes.Name = "spinStuckMinutes";
            this.spinStuckMinutes.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinStuckMinutes.Properties.MaxValue = new decimal(new int[] { 1440, 0, 0, 0 });
            this.spinStuckMinutes.Size = new System.Drawing.Size(70, 20);
            this.spinStuckMinutes.TabIndex = 2;

            this.lblStuckAction.Location = new System.Drawing.Point(12, 80);
            this.lblStuckAction.Name = "lblStuckAction";
            this.lblStuckAction.Size = new System.Drawing.Size(83, 13);
            this.lblStuckAction.TabIndex = 3;
            this.lblStuckAction.Text = "When it happens:";

            this.radStuckNudge.Location = new System.Drawing.Point(12, 98);
            this.radStuckNudge.Name = "radStuckNudge";
            this.radStuckNudge.Properties.Caption = "Nudge (send a check-in prompt, keep waiting)";
            this.radStuckNudge.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckNudge.Properties.RadioGroupIndex = 2;
            this.radStuckNudge.Size = new System.Drawing.Size(340, 20);
            this.radStuckNudge.TabIndex = 4;
            this.radStuckNudge.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);

            this.radStuckKill.Location = new System.Drawing.Point(12, 122);
            this.radStuckKill.Name = "radStuckKill";
            this.radStuckKill.Properties.Caption = "Kill the terminal";
            this.radStuckKill.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckKill.Properties.RadioGroupIndex = 2;
            this.radStuckKill.Size = new System.Drawing.Size(340, 20);
            this.radStuckKill.TabIndex = 5;
            this.radStuckKill.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);

            this.radStuckMarkAndLeave.Location = new System.Drawing.Point(12, 146);
            this.radStuckMarkAndLeave.Name = "radStuckMarkAndLeave";
            this.radStuckMarkAndLeave.Properties.Caption = "Mark stuck and leave the terminal alone";
            this.radStuckMarkAndLeave.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            this.radStuckMarkAndLeave.Properties.RadioGroupIndex = 2;
            this.radStuckMarkAndLeave.Size = new System.Drawing.Size(340, 20);
            this.radStuckMarkAndLeave.TabIndex = 6;
            this.radStuckMarkAndLeave.CheckedChanged += new System.EventHandler(this.radStuckAction_CheckedChanged);

            this.lblStuckPromptText.Location = new System.Drawing.Point(12, 172);
            this.lblStuckPromptText.Name = "lblStuckPromptText";
            this.lblStuckPromptText.Size = new System.Drawing.Size(64, 13);
            this.lblStuckPromptText.TabIndex = 7;
            this.lblStuckPromptText.Text = "Nudge prompt";

            this.memoStuckPrompt.Location = new System.Drawing.Point(12, 188);
            this.memoStuckPrompt.Name = "memoStuckPrompt";
            this.memoStuckPrompt.Size = new System.Drawing.Size(376, 100);
            this.memoStuckPrompt.TabIndex = 8;

            this.grpMissed.Text = "Missed schedule (Alive only)";
            this.grpMissed.Location = new System.Drawing.Point(632, 591);
            this.grpMissed.Name = "grpMissed";
            this.grpMissed.Size = new System.Drawing.Size(400, 123);
            this.grpMissed.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.grpMissed.TabIndex = 14;
            this.grpMissed.Controls.Add(this.lblMissedNote);
            this.grpMissed.Controls.Add(this.spinMissedMinutes);
            this.grpMissed.Controls.Add(this.lblMissedCaption);

            this.lblMissedCaption.Location = new System.Drawing.Point(12, 30);
            this.lblMissedCaption.Name = "lblMissedCaption";
            this.lblMissedCaption.Size = new System.Drawing.Size(150, 13);
            this.lblMissedCaption.TabIndex = 0;
            this.lblMissedCaption.Text = "Still run if opened within";

            this.spinMissedMinutes.EditValue = new decimal(new int[] { 60, 0, 0, 0 });
            this.spinMissedMinutes.Location = new System.Drawing.Point(165, 27);
            this.spinMissedMinutes.Name = "spinMissedMinutes";
            this.spinMissedMinutes.Properties.MinValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.spinMissedMinutes.Properties.MaxValue = new decimal(new int[] { 1440, 0, 0, 0 });
            this.spinMissedMinutes.Size = new System.Drawing.Size(70, 20);
            this.spinMissedMinutes.TabIndex = 1;

            this.lblMissedNote.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblMissedNote.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblMissedNote.Appearance.Options.UseTextOptions = true;
            this.lblMissedNote.Location = new System.Drawing.Point(12, 55);
            this.lblMissedNote.Name = "lblMissedNote";
            this.lblMissedNote.Size = new System.Drawing.Size(376, 52);
            this.lblMissedNote.Text = "minutes of the scheduled time. If the app was closed at the scheduled time but reopened within this window, the entry still runs; past it, it is marked Expired.";
            this.lblMissedNote.TabIndex = 2;

            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(856, 715);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(90, 26);
            this.btnOk.TabIndex = 15;
            this.btnOk.Text = "OK";

            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(952, 715);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(88, 26);
            this.btnCancel.TabIndex = 16;
            this.btnCancel.Text = "Cancel";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1052, 753);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblTrigger);
            this.Controls.Add(this.radAlive);
            this.Controls.Add(this.helpAlive);
            this.Controls.Add(this.radCrypt);
            this.Controls.Add(this.helpCrypt);
            this.Controls.Add(this.lblScheduled);
            this.Controls.Add(this.dateScheduled);
            this.Controls.Add(this.lblScheduledAt);
            this.Controls.Add(this.timeScheduled);
            this.Controls.Add(this.panelSteps);
            this.Controls.Add(this.grpRecurrence);
            this.Controls.Add(this.grpQuestions);
            this.Controls.Add(this.grpStuck);
            this.Controls.Add(this.grpMissed);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.IconOptions.SvgImage = ImageResources.ResourceIcon51();
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Name = "ScheduledPromptEditorDialog";
            this.Text = "Scheduled Prompt";

            ((System.ComponentModel.ISupportInitialize)this.txtName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radAlive.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radCrypt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.dateScheduled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.timeScheduled.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grpQuestions).EndInit();
            this.grpQuestions.ResumeLayout(false);
            this.grpQuestions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.chkAutoAnswer.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grpStuck).EndInit();
            this.grpStuck.ResumeLayout(false);
            this.grpStuck.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.chkStuck.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.spinStuckMinutes.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckNudge.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckKill.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radStuckMarkAndLeave.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.memoStuckPrompt.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grpMissed).EndInit();
            this.grpMissed.ResumeLayout(false);
            this.grpMissed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.spinMissedMinutes.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.grpRecurrence).EndInit();
            this.grpRecurrence.ResumeLayout(false);
            this.grpRecurrence.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceNone.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceDaily.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.radRecurrenceWeekly.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurMon.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurTue.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurWed.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurThu.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurFri.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurSat.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkRecurSun.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
