using System;
using System.Drawing;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Faq;

namespace ZaldeRix.App.Forms.Faq
{
    /// <summary>
    /// One card on the FAQ page: a guide or a registered tour, shown with a description,
    /// whether a tour's prerequisites are met, whether the user has completed it, and a start/replay/open button.
    /// </summary>
    public partial class FaqCard : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>Colour of a "Ready" chip.</summary>
        private static readonly Color ReadyColor = Color.SeaGreen;
        /// <summary>Colour of a chip that names what is stopping a tour from starting.</summary>
        private static readonly Color UnmetColor = Color.DarkOrange;

        public FaqCard()
        {
            InitializeComponent();
        }

        /// <summary>The tour's or guide's identifier.</summary>
        public string EntryId { get; private set; }
        /// <summary>Which kind of entry this card shows.</summary>
        public FaqKind Kind { get; private set; }
        /// <summary>Raised when the card's start / replay / open button is clicked.</summary>
        public event EventHandler ActionClicked;

        /// <summary>Binds the card to one FAQ entry, everything that does not depend on the current state of the data.</summary>
        public void Bind(FaqEntry entry)
        {
            // Bind must run before SetStatus, because SetStatus decides between tour and guide
            // behaviour from Kind, which is set here.
            EntryId = entry.Id;
            Kind = entry.Kind;
            lblTitle.Text = entry.Title;
            lblSummary.Text = entry.Summary;
            lblKind.Text = entry.Kind == FaqKind.Tour ? Localizer2.Get("Faq.kind.Tour", "Tour") : Localizer2.Get("Faq.kind.Guide", "Guide");
            lblChip.Visible = entry.Kind == FaqKind.Tour;
            // lblKind auto-sizes to its localized text, so the marker is placed 12 px after it.
            // For example, a kind label ending at x = 50 puts the marker at x = 62.
            lblCompleted.Left = lblKind.Right + 12;
        }

        /// <summary>
        /// Applies the state that can change while the page is open: the prerequisite chip, the "Completed" marker,
        /// and whether the button offers to start or to replay.
        /// </summary>
        public void SetStatus(string chipText, bool chipIsReady, bool completed)
        {
            // Guide cards receive a null chip text; it becomes empty, and their chip is hidden by
            // Bind anyway.
            lblChip.Text = chipText ?? string.Empty;
            lblChip.Appearance.ForeColor = chipIsReady ? ReadyColor : UnmetColor;

            lblCompleted.Text = Localizer2.Get("Faq.completed", "✔ Completed");
            // A guide never shows the marker, even when completed is true.
            lblCompleted.Visible = Kind == FaqKind.Tour && completed;

            // Guides always read "Open"; only tours switch between Start and Replay.
            if (Kind == FaqKind.Guide)
            {
                btnAction.Text = Localizer2.Get("Faq.action.Open", "Open");
                return;
            }
            btnAction.Text = completed ? Localizer2.Get("Faq.action.Replay", "Replay") : Localizer2.Get("Faq.action.Start", "Start");
        }

        private void btnAction_Click(object sender, EventArgs e)
        {
            // With no subscriber, a click does nothing.
            if (ActionClicked != null)
                ActionClicked(this, EventArgs.Empty);
        }
    }
}
