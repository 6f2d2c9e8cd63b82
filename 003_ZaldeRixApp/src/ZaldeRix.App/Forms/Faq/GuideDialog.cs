/*
 * Shows a guide's steps one at a time in a dialog. ShowStep keeps the current index, fills in the
 * localized title and body, swaps the step image, and resizes the window to fit. Back and Next
 * move the index by one, and Next on the last step closes the dialog.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Guides;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Guides;

namespace ZaldeRix.App.Forms.Faq
{
    /// <summary>
    /// Shows a <c>GuideDefinition</c>'s steps one at a time: a numbered walkthrough with back, next and close buttons.
    /// </summary>
    public partial class GuideDialog : DevExpress.XtraEditors.XtraForm
    {
        private readonly GuideDefinition _guide;
        private int _index;

        public GuideDialog(GuideDefinition guide)
        {
            _guide = guide;
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            Text = Localizer2.Get(GuideTextKeys.GuideTitle(guide.Id), guide.Title);
            ShowStep(0);
        }

        private void ShowStep(int index)
        {
            // The index is clamped to the valid step range. With 3 steps, -1 becomes 0 and 5
            // becomes 2.
            _index = Math.Max(0, Math.Min(index, _guide.Steps.Count - 1));
            GuideStep step = _guide.Steps[_index];
            lblStepTitle.Text = Localizer2.Get(GuideTextKeys.StepTitle(_guide.Id, step.Id), step.Title);
            lblBody.Text = Localizer2.Get(GuideTextKeys.StepBody(_guide.Id, step.Id), step.Body);

            // The old image is only disposed after the new one has been assigned, so the control
            // never shows a disposed image.
            Image oldImage = picStep.Image;
            Image image = GuideCatalogLoader.LoadImage(step.Image);
            picStep.Image = image;
            bool hasImage = image != null;
            if (hasImage)
            {
                // The image is capped at 828 by 460 and centred. A 400×300 image gets left 16 +
                // (828 − 400) / 2 = 230.
                const int maxWidth = 828, maxHeight = 460;
                int width = Math.Min(image.Width, maxWidth), height = Math.Min(image.Height, maxHeight);
                picStep.Size = new Size(width, height);
                picStep.Left = 16 + (maxWidth - width) / 2;
            }
            picStep.Visible = hasImage;
            if (oldImage != null)
                oldImage.Dispose();
            // When there is no image, the body moves up into the picture's place at top 46.
            lblBody.Top = hasImage ? picStep.Bottom + 10 : picStep.Top;

            int footerTop = lblBody.Bottom + 10;
            btnBack.Top = btnNext.Top = btnClose.Top = footerTop;
            lblProgress.Top = footerTop + 6;
            // The window height follows the body. A body at 46 with height 110 puts the footer at
            // 166, giving a client height of 166 + 26 + 14 = 206.
            ClientSize = new Size(ClientSize.Width, footerTop + btnNext.Height + 14);

            lblProgress.Text = (_index + 1) + " / " + _guide.Steps.Count;
            btnBack.Enabled = _index > 0;
            bool last = _index == _guide.Steps.Count - 1;
            btnNext.Text = last ? Localizer2.Get("GuideDialog.btnNext.Finish", "Finish") : Localizer2.Get("GuideDialog.btnNext.Text", "Next");
        }

        private void btnBack_Click(object sender, EventArgs e) { ShowStep(_index - 1); }
        private void btnNext_Click(object sender, EventArgs e)
        {
            // On the last step this button reads Finish and closes the dialog instead of moving
            // on.
            if (_index >= _guide.Steps.Count - 1)
            {
                Close();
                return;
            }
            ShowStep(_index + 1);
        }
        private void btnClose_Click(object sender, EventArgs e) { Close(); }

        /// <summary>Opens a web link from the body in the default browser.</summary>
        private void lblBody_HyperlinkClick(object sender, DevExpress.Utils.HyperlinkClickEventArgs e)
        {
            Uri uri;
            // Only http and https links are opened.
            if (Uri.TryCreate(e.Link, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps))
                Process.Start(uri.AbsoluteUri);
        }
    }
}
