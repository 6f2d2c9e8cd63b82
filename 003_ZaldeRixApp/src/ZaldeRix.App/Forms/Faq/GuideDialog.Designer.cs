using System.ComponentModel;

namespace ZaldeRix.App.Forms.Faq
{
    partial class GuideDialog
    {
        private IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private DevExpress.XtraEditors.LabelControl lblStepTitle;
        private DevExpress.XtraEditors.PictureEdit picStep;
        private DevExpress.XtraEditors.LabelControl lblBody;
        private DevExpress.XtraEditors.LabelControl lblProgress;
        private DevExpress.XtraEditors.SimpleButton btnBack;
        private DevExpress.XtraEditors.SimpleButton btnNext;
        private DevExpress.XtraEditors.SimpleButton btnClose;

        private void InitializeComponent()
        {
            this.lblStepTitle = new DevExpress.XtraEditors.LabelControl();
            this.picStep = new DevExpress.XtraEditors.PictureEdit();
            this.lblBody = new DevExpress.XtraEditors.LabelControl();
            this.lblProgress = new DevExpress.XtraEditors.LabelControl();
            this.btnBack = new DevExpress.XtraEditors.SimpleButton();
            this.btnNext = new DevExpress.XtraEditors.SimpleButton();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.picStep.Properties)).BeginInit();
            this.SuspendLayout();
            //
            // lblStepTitle
            //
            this.lblStepTitle.Appearance.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Bold);
            this.lblStepTitle.Appearance.Options.UseFont = true;
            this.lblStepTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblStepTitle.Location = new System.Drawing.Point(16, 14);
            this.lblStepTitle.Name = "lblStepTitle";
            this.lblStepTitle.Size = new System.Drawing.Size(828, 24);
            this.lblStepTitle.TabIndex = 0;
            this.lblStepTitle.Tag = "NoLoc";
            this.lblStepTitle.Text = "Step title";
            //
            // picStep
            //
            this.picStep.Location = new System.Drawing.Point(16, 46);
            this.picStep.Name = "picStep";
            this.picStep.Properties.ReadOnly = true;
            this.picStep.Properties.ShowMenu = false;
            this.picStep.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picStep.Size = new System.Drawing.Size(828, 460);
            this.picStep.TabIndex = 1;
            this.picStep.Visible = false;
            //
            // lblBody
            //
            this.lblBody.AllowHtmlString = true;
            this.lblBody.Appearance.Options.UseTextOptions = true;
            this.lblBody.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblBody.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblBody.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblBody.Location = new System.Drawing.Point(16, 516);
            this.lblBody.Name = "lblBody";
            this.lblBody.Size = new System.Drawing.Size(828, 110);
            this.lblBody.TabIndex = 2;
            this.lblBody.Tag = "NoLoc";
            this.lblBody.Text = "Body";
            this.lblBody.HyperlinkClick += new DevExpress.Utils.HyperlinkClickEventHandler(this.lblBody_HyperlinkClick);
            //
            // lblProgress
            //
            this.lblProgress.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblProgress.Location = new System.Drawing.Point(16, 650);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(80, 16);
            this.lblProgress.TabIndex = 3;
            this.lblProgress.Tag = "NoLoc";
            this.lblProgress.Text = "1 / 1";
            //
            // btnBack
            //
            this.btnBack.Location = new System.Drawing.Point(592, 644);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(80, 26);
            this.btnBack.TabIndex = 4;
            this.btnBack.Text = "Back";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            //
            // btnNext
            //
            this.btnNext.Location = new System.Drawing.Point(678, 644);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(84, 26);
            this.btnNext.TabIndex = 5;
            this.btnNext.Text = "Next";
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            //
            // btnClose
            //
            this.btnClose.Location = new System.Drawing.Point(768, 644);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(76, 26);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            //
            // GuideDialog
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(860, 684);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.btnBack);
            this.Controls.Add(this.lblProgress);
            this.Controls.Add(this.lblBody);
            this.Controls.Add(this.picStep);
            this.Controls.Add(this.lblStepTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuideDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Guide";
            ((System.ComponentModel.ISupportInitialize)(this.picStep.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
