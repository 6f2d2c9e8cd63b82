/*
 * Shows one prompt and the terminal's last reply in two read-only memo boxes, with the prompt
 * label as the window title and a translated header naming the project and its path. The Close
 * button is both the accept and the cancel button, so Enter and Escape each close the dialog with
 * OK.
 */
using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.ScheduledPrompts
{
    /// <summary>
    /// Read-only view of one step of a run: which prompt went to which project, and the
    /// terminal's last reply to it.
    /// </summary>
    public class PromptDetailsDialog : XtraForm
    {
        private LabelControl lblHeader;
        private MemoEdit txtPrompt;
        private LabelControl lblReply;
        private MemoEdit txtReply;
        private SimpleButton btnClose;

        public PromptDetailsDialog(string promptLabel, string projectName, string projectPath, string promptText, string lastReplyText)
        {
            this.InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            this.Text = promptLabel;
            this.lblHeader.Text = Localizer2.Translate("PromptDetailsDialog.label.Project", "Project: {0}   ({1})", projectName, projectPath);
            this.txtPrompt.Text = promptText;
            this.txtReply.Text = lastReplyText;
        }

        private void InitializeComponent()
        {
            this.lblHeader = new LabelControl();
            this.txtPrompt = new MemoEdit();
            this.lblReply = new LabelControl();
            this.txtReply = new MemoEdit();
            this.btnClose = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtPrompt.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReply.Properties)).BeginInit();
            this.SuspendLayout();
            // lblHeader
            this.lblHeader.Location = new System.Drawing.Point(12, 12);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(560, 16);
            // txtPrompt
            this.txtPrompt.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtPrompt.Location = new System.Drawing.Point(12, 34);
            this.txtPrompt.Name = "txtPrompt";
            this.txtPrompt.Properties.ReadOnly = true;
            this.txtPrompt.Size = new System.Drawing.Size(560, 160);
            this.txtPrompt.TabIndex = 0;
            // lblReply
            this.lblReply.Location = new System.Drawing.Point(12, 204);
            this.lblReply.Name = "lblReply";
            this.lblReply.Size = new System.Drawing.Size(560, 16);
            this.lblReply.Text = "Last reply:";
            // txtReply
            this.txtReply.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtReply.Location = new System.Drawing.Point(12, 226);
            this.txtReply.Name = "txtReply";
            this.txtReply.Properties.ReadOnly = true;
            this.txtReply.Size = new System.Drawing.Size(560, 166);
            this.txtReply.TabIndex = 1;
            // btnClose
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(477, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 28);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "Close";
            // Form
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(584, 440);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtReply);
            this.Controls.Add(this.lblReply);
            this.Controls.Add(this.txtPrompt);
            this.Controls.Add(this.lblHeader);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptDetailsDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.txtPrompt.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtReply.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
