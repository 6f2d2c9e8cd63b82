/*
 * Holds one editable scheduler step: the constructor loads every project from the default SQLite
 * connection into the picker, the value properties translate between the editors and nullable step
 * fields, and the four buttons only raise events, so adding, removing and reordering cards is left
 * to whoever subscribes. ConfigureForFirstStep hides the gate row and ConfigureForOnline locks the
 * project choice.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
    /// <summary>
    /// One card in the Prompt Scheduler's step list. Shows a Gate row: a status picker, followed by a
    /// "for ____ seconds" dwell box on the same row, then the target project and the prompt text.
    /// </summary>
    public class StepCardControl : UserControl
    {
        /// <summary>
        /// These events carry no data; the sender is this card, which is how a subscriber tells
        /// which card asked.
        /// </summary>
        public event EventHandler? AddBelowRequested;
        public event EventHandler? RemoveRequested;
        public event EventHandler? MoveUpRequested;
        public event EventHandler? MoveDownRequested;

        public StepCardControl()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            // Each card builds its own repository and list. ValueMember is "Id", so EditValue
            // holds a project Id, not a display name.
            lookProject.Properties.DataSource = new ProjectRepository(SqliteConnectionFactory.CreateDefault()).GetAll();
            WireHelpTips();
        }

        /// <summary>
        /// False whenever the picker is hidden or was made read-only by ConfigureForOnline(true).
        /// </summary>
        public bool ShowsProjectPicker => lookProject.Visible && !lookProject.Properties.ReadOnly;

        /// <summary>Null when no status has been chosen.</summary>
        public TerminalStatus? GateStatusValue
        {
            // The combo index is cast straight to the enum, so the designer's item order (Idle,
            // Working, WaitingForUser, BackgroundActive) must match the enum's numeric values;
            // index 2 reads as (TerminalStatus)2, and setting null writes -1, clearing the
            // selection.
            get => cmbGateStatus.SelectedIndex >= 0 ? (TerminalStatus)cmbGateStatus.SelectedIndex : (TerminalStatus?)null;
            set => cmbGateStatus.SelectedIndex = value.HasValue ? (int)value.Value : -1;
        }

        public int? DwellSecondsValue
        {
            // The getter never returns null and truncates the decimal spin value; a null set falls
            // back to 20, the designer's starting value, within the editor's 1 to 86400 range.
            get => (int)spinDwellSeconds.Value;
            set => spinDwellSeconds.Value = value ?? 20;
        }

        public Guid? ProjectIdValue
        {
            // Yields null until a project is picked, because EditValue is only a Guid after a
            // selection.
            get => lookProject.EditValue is Guid id ? id : (Guid?)null;
            set => lookProject.EditValue = value;
        }

        public string PromptTextValue
        {
            get => memoPrompt.Text;
            set => memoPrompt.Text = value;
        }

        /// <summary>
        /// The title and body go through Localizer2, with the English text used as the fallback.
        /// </summary>
        private void WireHelpTips()
        {
            var gate = new SuperToolTip();
            gate.Items.Add(new ToolTipTitleItem { Text = Localizer2.Translate("StepCardControl.help.Gate.Title", "Gate") });
            gate.Items.Add(new ToolTipItem
            {
                Text = Localizer2.Translate("StepCardControl.help.Gate.Body",
                       "This step fires once the PREVIOUS step's terminal holds the chosen status "
                     + "continuously for the given number of seconds. Gating only ever watches status "
                     + "(Idle/Working/etc.), never the terminal's output content — steps don't necessarily "
                     + "share a project or terminal session (a later step can target a completely different "
                     + "project), so there is no shared output the engine could inspect across steps."),
            });
            helpGate.SuperTip = gate;
        }

        /// <summary>First step has nothing before it to gate on, so its Gate row (label, help icon,
        /// status combo, the "for" label, and its seconds box) is hidden entirely.</summary>
        public void ConfigureForFirstStep(bool isFirst)
        {
            // The chained assignment gives all six gate-row controls the same visibility.
            lblGate.Visible = helpGate.Visible = cmbGateStatus.Visible = lblFor.Visible = spinDwellSeconds.Visible = lblSeconds.Visible = !isFirst;
        }

        /// <summary>When online, the Project picker becomes read-only.</summary>
        public void ConfigureForOnline(bool online)
        {
            lookProject.Properties.ReadOnly = online;
        }

        /// <summary>
        /// These handlers are attached to the buttons' Click events in InitializeComponent.
        /// </summary>
        private void btnAddBelow_Click(object sender, EventArgs e) => AddBelowRequested?.Invoke(this, EventArgs.Empty);
        private void btnRemove_Click(object sender, EventArgs e) => RemoveRequested?.Invoke(this, EventArgs.Empty);
        private void btnMoveUp_Click(object sender, EventArgs e) => MoveUpRequested?.Invoke(this, EventArgs.Empty);
        private void btnMoveDown_Click(object sender, EventArgs e) => MoveDownRequested?.Invoke(this, EventArgs.Empty);

        private IContainer components;
        private GroupControl pnlCard;
        private LabelControl lblGate;
        private LabelControl helpGate;
        private ComboBoxEdit cmbGateStatus;
        private LabelControl lblFor;
        private SpinEdit spinDwellSeconds;
        private LabelControl lblSeconds;
        private LabelControl lblProject;
        private LookUpEdit lookProject;
        private LabelControl lblPrompt;
        private MemoEdit memoPrompt;
        private SimpleButton btnMoveUp;
        private SimpleButton btnMoveDown;
        private SimpleButton btnAddBelow;
        private SimpleButton btnRemove;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Only the designer's components container is disposed here; the child controls go
                // with base.Dispose.
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Every BeginInit and SuspendLayout here is paired with an EndInit or ResumeLayout at the
        /// end, so layout runs once after all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.pnlCard = new GroupControl();
            this.lblGate = new LabelControl();
            this.helpGate = new LabelControl();
            this.cmbGateStatus = new ComboBoxEdit();
            this.lblFor = new LabelControl();
            this.spinDwellSeconds = new SpinEdit();
            this.lblSeconds = new LabelControl();
            this.lblProject = new LabelControl();
            this.lookProject = new LookUpEdit();
            this.lblPrompt = new LabelControl();
            this.memoPrompt = new MemoEdit();
            this.btnMoveUp = new SimpleButton();
            this.btnMoveDown = new SimpleButton();
            this.btnAddBelow = new SimpleButton();
            this.btnRemove = new SimpleButton();
            ((ISupportInitialize)this.pnlCard).BeginInit();
            this.pnlCard.SuspendLayout();
            ((ISupportInitialize)this.cmbGateStatus.Properties).BeginInit();
            ((ISupportInitialize)this.spinDwellSeconds.Properties).BeginInit();
            ((ISupportInitialize)this.lookProject.Properties).BeginInit();
            ((ISupportInitialize)this.memoPrompt.Properties).BeginInit();
            this.SuspendLayout();
            //
            // pnlCard
            //
            this.pnlCard.Controls.Add(this.btnRemove);
            this.pnlCard.Controls.Add(this.btnAddBelow);
            this.pnlCard.Controls.Add(this.btnMoveDown);
            this.pnlCard.Controls.Add(this.btnMoveUp);
            this.pnlCard.Controls.Add(this.memoPrompt);
            this.pnlCard.Controls.Add(this.lblPrompt);
            this.pnlCard.Controls.Add(this.lookProject);
            this.pnlCard.Controls.Add(this.lblProject);
            this.pnlCard.Controls.Add(this.spinDwellSeconds);
            this.pnlCard.Controls.Add(this.lblSeconds);
            this.pnlCard.Controls.Add(this.lblFor);
            this.pnlCard.Controls.Add(this.cmbGateStatus);
            this.pnlCard.Controls.Add(this.helpGate);
            this.pnlCard.Controls.Add(this.lblGate);
            this.pnlCard.Dock = DockStyle.Fill;
            this.pnlCard.Location = new Point(0, 0);
            this.pnlCard.Name = "pnlCard";
            this.pnlCard.Size = new Size(720, 252);
            this.pnlCard.TabIndex = 0;
            //
            // lblGate
            //
            this.lblGate.Location = new Point(12, 30);
            this.lblGate.Name = "lblGate";
            this.lblGate.Size = new Size(29, 13);
            this.lblGate.TabIndex = 0;
            this.lblGate.Text = "Gate:";
            //
            // helpGate
            //
            this.helpGate.AutoSizeMode = LabelAutoSizeMode.None;
            this.helpGate.ImageOptions.Image = ImageResources.ResourceIcon33();
            this.helpGate.Location = new Point(43, 29);
            this.helpGate.Name = "helpGate";
            this.helpGate.Size = new Size(16, 16);
            this.helpGate.TabIndex = 13;
            this.helpGate.Text = "";
            //
            // cmbGateStatus
            //
            this.cmbGateStatus.Location = new Point(60, 27);
            this.cmbGateStatus.Name = "cmbGateStatus";
            this.cmbGateStatus.Properties.Items.AddRange(new object[] { "Idle", "Working", "WaitingForUser", "BackgroundActive" });
            this.cmbGateStatus.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
            this.cmbGateStatus.Size = new Size(140, 20);
            this.cmbGateStatus.TabIndex = 1;
            //
            // lblFor
            //
            this.lblFor.Location = new Point(210, 30);
            this.lblFor.Name = "lblFor";
            this.lblFor.Size = new Size(19, 13);
            this.lblFor.TabIndex = 2;
            this.lblFor.Text = "for";
            //
            // spinDwellSeconds
            //
            this.spinDwellSeconds.EditValue = new decimal(new int[] { 20, 0, 0, 0 });
            this.spinDwellSeconds.Location = new Point(238, 27);
            this.spinDwellSeconds.Name = "spinDwellSeconds";
            this.spinDwellSeconds.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spinDwellSeconds.Properties.MaxValue = new decimal(new int[] { 86400, 0, 0, 0 });
            this.spinDwellSeconds.Size = new Size(150, 20);
            this.spinDwellSeconds.TabIndex = 3;
            //
            // lblSeconds
            //
            this.lblSeconds.Location = new Point(398, 30);
            this.lblSeconds.Name = "lblSeconds";
            this.lblSeconds.Size = new Size(45, 13);
            this.lblSeconds.TabIndex = 4;
            this.lblSeconds.Text = "seconds";
            //
            // lblProject
            //
            this.lblProject.Location = new Point(12, 60);
            this.lblProject.Name = "lblProject";
            this.lblProject.Size = new Size(39, 13);
            this.lblProject.TabIndex = 5;
            this.lblProject.Text = "Project:";
            //
            // lookProject
            //
            this.lookProject.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.lookProject.Location = new Point(60, 57);
            this.lookProject.Name = "lookProject";
            this.lookProject.Properties.Columns.AddRange(new LookUpColumnInfo[] { new LookUpColumnInfo("Name", "Project") });
            this.lookProject.Properties.DisplayMember = "Name";
            this.lookProject.Properties.NullText = "(select a project)";
            this.lookProject.Properties.ShowFooter = false;
            this.lookProject.Properties.ShowHeader = false;
            this.lookProject.Properties.ValueMember = "Id";
            this.lookProject.Size = new Size(648, 20);
            this.lookProject.TabIndex = 6;
            //
            // lblPrompt
            //
            this.lblPrompt.Location = new Point(12, 90);
            this.lblPrompt.Name = "lblPrompt";
            this.lblPrompt.Size = new Size(38, 13);
            this.lblPrompt.TabIndex = 7;
            this.lblPrompt.Text = "Prompt:";
            //
            // memoPrompt
            //
            this.memoPrompt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.memoPrompt.Location = new Point(60, 87);
            this.memoPrompt.Name = "memoPrompt";
            this.memoPrompt.Size = new Size(648, 130);
            this.memoPrompt.TabIndex = 8;
            //
            // btnMoveUp
            //
            this.btnMoveUp.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMoveUp.Location = new Point(378, 223);
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.Size = new Size(70, 24);
            this.btnMoveUp.TabIndex = 9;
            this.btnMoveUp.Text = "Move ↑";
            this.btnMoveUp.Click += new EventHandler(this.btnMoveUp_Click);
            //
            // btnMoveDown
            //
            this.btnMoveDown.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnMoveDown.Location = new Point(454, 223);
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.Size = new Size(70, 24);
            this.btnMoveDown.TabIndex = 10;
            this.btnMoveDown.Text = "Move ↓";
            this.btnMoveDown.Click += new EventHandler(this.btnMoveDown_Click);
            //
            // btnAddBelow
            //
            this.btnAddBelow.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnAddBelow.Location = new Point(530, 223);
            this.btnAddBelow.Name = "btnAddBelow";
            this.btnAddBelow.Size = new Size(88, 24);
            this.btnAddBelow.TabIndex = 11;
            this.btnAddBelow.Text = "+ Add below";
            this.btnAddBelow.Click += new EventHandler(this.btnAddBelow_Click);
            //
            // btnRemove
            //
            this.btnRemove.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.btnRemove.Location = new Point(624, 223);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new Size(84, 24);
            this.btnRemove.TabIndex = 12;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            //
            // StepCardControl
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.pnlCard);
            this.Name = "StepCardControl";
            this.Size = new Size(720, 252);
            ((ISupportInitialize)this.pnlCard).EndInit();
            this.pnlCard.ResumeLayout(false);
            this.pnlCard.PerformLayout();
            ((ISupportInitialize)this.cmbGateStatus.Properties).EndInit();
            ((ISupportInitialize)this.spinDwellSeconds.Properties).EndInit();
            ((ISupportInitialize)this.lookProject.Properties).EndInit();
            ((ISupportInitialize)this.memoPrompt.Properties).EndInit();
            this.ResumeLayout(false);
        }
    }
}
