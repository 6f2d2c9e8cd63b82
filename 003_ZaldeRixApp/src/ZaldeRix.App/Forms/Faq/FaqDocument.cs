/*
 * Lists tours and guides as cards grouped under bold category headings. RefreshAll loads the
 * entries from the service, and Rebuild filters them by the search text and lays out the cards.
 * UpdateStatuses then fills in each card's chip, colour and completed state. The search box, a
 * 2-second timer and project-change notifications re-run Rebuild or UpdateStatuses. A card's
 * button either opens a GuideDialog modally or calls the start-tour delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.Guides;
using ZaldeRix.App.Tours;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Guides;

namespace ZaldeRix.App.Forms.Faq
{
    /// <summary>The in-app FAQ and Guides page: one searchable list of the tours and the registered guides.</summary>
    public partial class FaqDocument : UserControl
    {
        private readonly FaqService _service;
        /// <summary>Starts a tour by its identifier; returns false when the tour cannot start.</summary>
        private readonly Func<string, bool> _startTour;
        /// <summary>Shows a user-facing message.</summary>
        private readonly Action<string> _showMessage;
        /// <summary>
        /// Stays empty until RefreshAll runs, so the page shows only the empty state before then.
        /// </summary>
        private List<FaqEntry> _all = new List<FaqEntry>();
        private readonly List<FaqCard> _cards = new List<FaqCard>();

        public FaqDocument(FaqService service, Func<string, bool> startTour, Action<string> showMessage)
        {
            _service = service;
            _startTour = startTour;
            _showMessage = showMessage;
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            emptyState.Icon = ImageResources.ResourceIcon31();
            emptyState.Title = Localizer2.Get("FaqDocument.empty.Title", "Nothing here yet");
            emptyState.Message = Localizer2.Get("FaqDocument.empty.Message", "Tours and guides will show up here.");
            emptyState.NoMatchesTitle = Localizer2.Get("FaqDocument.empty.NoMatchesTitle", "No matches");
            emptyState.NoMatchesMessage = Localizer2.Get("FaqDocument.empty.NoMatchesMessage", "No tour or guide matches your search.");
            statusTimer.Start();
            // The handler is removed when the control is disposed, so the program does not keep
            // calling a dead page.
            Program.AddProjectChanged(Program_ActiveProjectChanged);
            Disposed += (s, e) => Program.RemoveProjectChanged(Program_ActiveProjectChanged);
        }

        /// <summary>Re-reads everything – the index, what is completed, and whether a tour's prerequisites are met – and redraws.</summary>
        public void RefreshAll()
        {
            _all = _service.BuildEntries();
            Rebuild();
        }

        /// <summary>
        /// Works from the cached _all and does not call the service again, which is why search
        /// typing is cheap. Headings come from the service's CategoryHeading, which the filter also
        /// gets.
        /// </summary>
        private void Rebuild()
        {
            List<FaqEntry> shown = FaqIndex.Filter(_all, txtSearch.Text, _service.CategoryHeading);

            flow.SuspendLayout();
            // The controls are copied to a list first so removing them does not break the loop;
            // disposing them frees the old cards and headings.
            foreach (Control child in flow.Controls.Cast<Control>().ToList())
            {
                flow.Controls.Remove(child);
                child.Dispose();
            }
            _cards.Clear();

            foreach (FaqGroup group in FaqIndex.Group(shown))
            {
                // The width is the flow's client width less 40, with a floor of 300. For the
                // default 900-wide flow this gives 860.
                LabelControl heading = new LabelControl
                {
                    Text = _service.CategoryHeading(group.Category),
                    AutoSizeMode = LabelAutoSizeMode.None,
                    Width = Math.Max(300, flow.ClientSize.Width - 40),
                    Height = 26,
                    Tag = "NoLoc",
                };
                heading.Appearance.Font = new System.Drawing.Font("Segoe UI", 11.0F, System.Drawing.FontStyle.Bold);
                heading.Appearance.Options.UseFont = true;
                flow.Controls.Add(heading);
                // The flow break makes the group's cards start on a new row below its heading.
                flow.SetFlowBreak(heading, true);

                foreach (FaqEntry entry in group.Entries)
                {
                    FaqCard card = new FaqCard();
                    card.Bind(entry);
                    card.ActionClicked += card_ActionClicked;
                    flow.Controls.Add(card);
                    _cards.Add(card);
                }
            }
            flow.ResumeLayout(true);

            // Cards are built by Bind with fixed data only, so their live state has to be applied
            // here after every rebuild.
            UpdateStatuses();

            // Some entries shown gives None. Entries exist but the filter drops them all gives
            // NoMatches. No entries at all gives NoData.
            EmptyStateKind kind = shown.Count > 0 ? EmptyStateKind.None
                : (_all.Count > 0 ? EmptyStateKind.NoMatches : EmptyStateKind.NoData);
            emptyState.SetState(kind);
            emptyState.Visible = kind != EmptyStateKind.None;
            // The empty state and the flow both fill the same area, so exactly one of them is
            // visible.
            flow.Visible = kind == EmptyStateKind.None;
        }

        private void UpdateStatuses()
        {
            foreach (FaqCard card in _cards)
            {
                // Guides keep ready true and a null chip. Their chip is hidden by Bind, and
                // SetStatus turns null into an empty string.
                bool ready = true;
                string chip = null;
                if (card.Kind == FaqKind.Tour)
                    chip = _service.ChipText(card.EntryId, out ready);
                card.SetStatus(chip, ready, card.Kind == FaqKind.Tour && _service.IsCompleted(card.EntryId));
            }
        }

        private void txtSearch_TextWaitEnded(string text, int decimals) { Rebuild(); }

        /// <summary>Refreshes the cards' statuses, for example after a tour finished, while this page is shown.</summary>
        private void statusTimer_Tick(object sender, EventArgs e)
        {
            // Statuses are only polled when TourTargets.IsShown reports this page.
            if (TourTargets.IsShown(this))
                UpdateStatuses();
        }

        private void Program_ActiveProjectChanged(object sender, EventArgs e)
        {
            // The disposed check stops a late project-change notification from touching a
            // torn-down control.
            if (!IsDisposed && TourTargets.IsShown(this))
                UpdateStatuses();
        }

        private void card_ActionClicked(object sender, EventArgs e)
        {
            // The sender is the card itself, because FaqCard raises ActionClicked with this.
            FaqCard card = (FaqCard)sender;
            if (card.Kind == FaqKind.Guide)
            {
                GuideDefinition guide = _service.FindGuide(card.EntryId);
                if (guide == null)
                {
                    _showMessage(Localizer2.Get("FaqDocument.msg.Unknown", "That entry is no longer available."));
                    return;
                }
                // The dialog is modal to this page's form and is disposed once it closes.
                using (GuideDialog dialog = new GuideDialog(guide))
                    dialog.ShowDialog(FindForm());
                return;
            }

            // When the start-tour delegate returns false, the user is told why through
            // _showMessage.
            if (!_startTour(card.EntryId))
                _showMessage(Localizer2.Get("FaqDocument.msg.CannotStart", "A tour is already running or tours are not ready yet."));
        }
    }
}
