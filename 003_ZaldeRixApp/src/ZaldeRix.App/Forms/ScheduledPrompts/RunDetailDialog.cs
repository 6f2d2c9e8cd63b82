/*
 * Shows a run's start, finish and outcome on one translated summary line and its detail text in a
 * read-only memo. The caller passes all four values as ready-made strings, and the single Close
 * button serves both Enter and Escape.
 */
using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
    /// <summary>
    /// Read-only view of one run of a scheduled entry: when it started and finished, how it
    /// ended, and the breadcrumbs the engine wrote along the way.
    /// </summary>
    public class RunDetailDialog : XtraForm
    {
        private LabelControl lblSummary;
        private MemoEdit txtDetail;
        private SimpleButton btnClose;

        public RunDetailDialog(string started, string finished, string outcome, string detail)
        {
            this.InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            this.lblSummary.Text = Localizer2.Translate("RunDetailDialog.label.Summary", "Started: {0}   ·   Finished: {1}   ·   Outcome: {2}", started, finished, outcome);
            this.txtDetail.Text = detail;
        }

        private void InitializeComponent()
        {
            this.lblSummary = new LabelControl();
            this.txtDetail = new MemoEdit();
            this.btnClose = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtDetail.Properties)).BeginInit();
            this.SuspendLayout();
            // lblSummary
            this.lblSummary.Location = new System.Drawing.Point(12, 12);
            this.lblSummary.Name = "lblSummary";
            this.lblSummary.Size = new System.Drawing.Size(560, 16);
            // txtDetail
            this.txtDetail.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtDetail.Location = new System.Drawing.Point(12, 34);
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.Properties.ReadOnly = true;
            this.txtDetail.Size = new System.Drawing.Size(560, 300);
            this.txtDetail.TabIndex = 0;
            // btnClose
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(477, 344);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            // Form
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 384);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.lblSummary);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RunDetailDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Run details";
            ((System.ComponentModel.ISupportInitialize)(this.txtDetail.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
