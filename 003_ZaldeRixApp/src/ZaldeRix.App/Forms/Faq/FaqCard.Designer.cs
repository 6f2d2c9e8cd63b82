using System.ComponentModel;
using ZaldeRix.Core.Faq;

namespace ZaldeRix.App.Forms.Faq
{
    partial class FaqCard
    {
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private DevExpress.XtraEditors.LabelControl lblTitle;
        private DevExpress.XtraEditors.LabelControl lblSummary;
        private DevExpress.XtraEditors.LabelControl lblKind;
        private DevExpress.XtraEditors.LabelControl lblChip;
        private DevExpress.XtraEditors.LabelControl lblCompleted;
        private DevExpress.XtraEditors.SimpleButton btnAction;

        private void InitializeComponent()
        {
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblSummary = new DevExpress.XtraEditors.LabelControl();
            this.lblKind = new DevExpress.XtraEditors.LabelControl();
            this.lblChip = new DevExpress.XtraEditors.LabelControl();
            this.lblCompleted = new DevExpress.XtraEditors.LabelControl();
            this.btnAction = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Appearance.Options.UseFont = true;
            this.lblTitle.Appearance.Options.UseTextOptions = true;
            this.lblTitle.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTitle.Location = new System.Drawing.Point(10, 8);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(280, 20);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Tag = "NoLoc";
            this.lblTitle.Text = "Title";
            //
            // lblSummary
            //
            this.lblSummary.Appearance.Options.UseTextOptions = true;
            this.lblSummary.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblSummary.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblSummary.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblSummary.Location = new System.Drawing.Point(10, 32);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(280, 54);
            this.lblSummary.TabIndex = 1;
            this.lblSummary.Tag = "NoLoc";
            this.lblSummary.Text = "Summary";
            //
            // lblKind
            //
            this.lblKind.Appearance.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Bold);
            this.lblKind.Appearance.ForeColor = System.Drawing.Color.Gray;
            this.lblKind.Appearance.Options.UseFont = true;
            this.lblKind.Appearance.Options.UseForeColor = true;
            this.lblKind.Location = new System.Drawing.Point(10, 94);
            this.lblKind.Name = "lblKind";
            this.lblKind.Size = new System.Drawing.Size(22, 13);
            this.lblKind.TabIndex = 2;
            this.lblKind.Tag = "NoLoc";
            this.lblKind.Text = "Tour";
            //
            // lblChip – coloured green when the tour's prerequisites are met and amber when they are not, see FaqCard.SetStatus.
            //
            this.lblChip.Appearance.Options.UseForeColor = true;
            this.lblChip.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblChip.Location = new System.Drawing.Point(10, 114);
            this.lblChip.Name = "lblChip";
            this.lblChip.Size = new System.Drawing.Size(190, 16);
            this.lblChip.TabIndex = 3;
            this.lblChip.Tag = "NoLoc";
            this.lblChip.Text = "Ready";
            //
            // lblCompleted
            //
            this.lblCompleted.Appearance.ForeColor = System.Drawing.Color.SeaGreen;
            this.lblCompleted.Appearance.Options.UseForeColor = true;
            this.lblCompleted.Location = new System.Drawing.Point(80, 94);
            this.lblCompleted.Name = "lblCompleted";
            this.lblCompleted.Size = new System.Drawing.Size(70, 13);
            this.lblCompleted.TabIndex = 4;
            this.lblCompleted.Tag = "NoLoc";
            this.lblCompleted.Text = "✔ Completed";
            this.lblCompleted.Visible = false;
            //
            // btnAction
            //
            this.btnAction.Location = new System.Drawing.Point(206, 108);
            this.btnAction.Name = "btnAction";
            this.btnAction.Size = new System.Drawing.Size(84, 24);
            this.btnAction.TabIndex = 5;
            this.btnAction.Tag = "NoLoc";
            this.btnAction.Text = "Start";
            this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
            //
            // FaqCard
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.btnAction);
            this.Controls.Add(this.lblCompleted);
            this.Controls.Add(this.lblChip);
            this.Controls.Add(this.lblKind);
            this.Controls.Add(this.lblSummary);
            this.Controls.Add(this.lblTitle);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "FaqCard";
            this.Size = new System.Drawing.Size(300, 140);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
