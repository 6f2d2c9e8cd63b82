/*
 * Shows one prompt history entry read-only in a dialog: the constructor builds and localizes the
 * controls, then fills the terminal-style control with caption, prompt text, metadata and file
 * references.
 */
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using DevExpress.XtraEditors;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.PromptsHistoric
{
    public class PromptViewDialog : XtraForm
    {
        private IContainer components;
        private CustomControls.TerminalChrome.TerminalChromeControl detailControl;
        private SimpleButton btnClose;

        public PromptViewDialog(PromptHistoryEntry entry, int number)
        {
            // Must run first so the controls exist before localization and before they are filled.
            this.InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            this.detailControl.OwnerForm = this;

            this.Text = Localizer2.FormatString("PromptViewDialog.title", "Prompt #{0}", new object[] { number });
            // For number 3 the caption is "prompt-3.txt".
            this.detailControl.SetCaption("prompt-" + number + ".txt");
            this.detailControl.SetPrompt(entry.PromptText);
            this.detailControl.SetMeta(PromptMeta.Build(entry));
            this.detailControl.RenderFileReferences(entry.PromptText);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                this.components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Setting btnClose's DialogResult to OK and making it the AcceptButton lets a click or
        /// Enter close the dialog with OK without a click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.detailControl = new CustomControls.TerminalChrome.TerminalChromeControl();
            this.btnClose = new SimpleButton();
            this.SuspendLayout();
            // detailControl
            this.detailControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.detailControl.Location = new System.Drawing.Point(12, 12);
            this.detailControl.Name = "detailControl";
            this.detailControl.Size = new System.Drawing.Size(560, 380);
            this.detailControl.TabIndex = 0;
            // btnClose
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.DialogResult = DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(477, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(95, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            // Form
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.IconOptions.Image = ToolbarIcons.GetBadge();
            this.ClientSize = new System.Drawing.Size(584, 440);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.detailControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PromptViewDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Prompt";
            this.ResumeLayout(false);
        }
    }
}
