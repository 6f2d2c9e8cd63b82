using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.Startup {
    /// <summary>
    /// Shown when the Claude Code CLI cannot be found. Lists the install commands, the
    /// install locations and a PATH fix, each with a copy button.
    /// </summary>
    internal partial class ClaudeCliMissingDialog : XtraForm {
        /// <summary>
        /// Every button wired to btnCopy_Click needs an entry here; the lookup sits outside the
        /// try.
        /// </summary>
        private readonly Dictionary<SimpleButton, MemoEdit> _copyTargets;

        private SimpleButton _copiedButton;
        private string _copyCaption;

        public ClaudeCliMissingDialog() {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            _copyTargets = new Dictionary<SimpleButton, MemoEdit>() {
                { btnCopyPs, txtPs },
                { btnCopyWinget, txtWinget },
                { btnCopyNpm, txtNpm },
                { btnCopyVersion, txtVersion },
                { btnCopyLocPs, txtLocPs },
                { btnCopyLocNpm, txtLocNpm },
                { btnCopyPathCmd, txtPathCmd },
            };
        }

        private void btnCopy_Click(object sender, EventArgs e) {
            var button = (SimpleButton)sender;
            try {
                Clipboard.SetText(_copyTargets[button].Text);
            } catch (ExternalException) {
                // Clipboard busy/locked — never crash the dialog for this.
                return;
            }
            // Restore first: only one saved caption exists, so an earlier button would otherwise
            // stay stuck on "Copied", and a repeat click on the same button would save "Copied" as
            // its caption.
            RestoreCopiedButton();
            _copiedButton = button;
            _copyCaption = button.Text;
            button.Text = Localizer2.GetString("ClaudeCliMissingDialog.btn.Copied", "Copied");
            // Stop then Start restarts the 1500 ms countdown, so each click gets the full
            // interval.
            timerCopied.Stop();
            timerCopied.Start();
        }

        private void timerCopied_Tick(object sender, EventArgs e) {
            timerCopied.Stop();
            RestoreCopiedButton();
        }

        private void linkHelp_Click(object sender, EventArgs e) {
            try {
                // The label's text doubles as the link target.
                Process.Start(new ProcessStartInfo(linkHelp.Text) { UseShellExecute = true });
            } catch (Exception) {
                // Best-effort — never crash the dialog over a failed link open.
            }
        }

        private void RestoreCopiedButton() {
            if (_copiedButton == null) { return; }
            _copiedButton.Text = _copyCaption;
            _copiedButton = null;
        }
    }
}
