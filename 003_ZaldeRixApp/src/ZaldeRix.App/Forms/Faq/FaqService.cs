using System;
using System.Collections.Generic;
using System.Linq;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.App.Forms.Faq
{
    // Builds the FAQ from the loaded tour and guide catalogs: localised entries and
    // category headings, readiness chips and completion state for tours, and guide lookup.
    public sealed class FaqService
    {
        private readonly TourCatalog _tours;
        private readonly GuideCatalog _guides;
        // Supplies the ids of the tours that have been completed.
        private readonly Func<System.Collections.Generic.ICollection<string>> _completed;

        public FaqService(TourCatalog tours, GuideCatalog guides, Func<System.Collections.Generic.ICollection<string>> completed)
        {
            _tours = tours;
            _guides = guides;
            _completed = completed;
        }

        public IReadOnlyList<string> Problems
        {
            // Tour problems come first, then guide problems; each read builds a new list.
            get { return _tours.Problems.Concat(_guides.Problems).ToList(); }
        }

        public List<FaqEntry> BuildEntries()
        {
            return FaqIndex.Build(_tours.Definitions, _guides.Definitions,
                (key, english) => Localizer2.Translate(key, english));
        }

        public String CategoryHeading(String category)
        {
            return Localizer2.Translate(FaqCategories.HeadingKey(category), FaqCategories.EnglishHeading(category));
        }

        /// <summary>Chip text for a tour: "Ready" when its requirements are met, otherwise the
        /// localised remedy title of the missing requirement.</summary>
        public String ChipText(String tourId, out Boolean isReady)
        {
            FaqRequirement verdict = FaqRequirementStatus.Evaluate(_tours.Find(tourId));
            isReady = verdict.IsMet;
            if (verdict.IsMet) { return Localizer2.Translate("Faq.chip.Ready", "Ready"); }
            // The lookup key joins the tour id with "start", and the evaluated remedy title is the
            // English fallback.
            return Localizer2.Translate(TourTextKeys.RemedyTitle(tourId, "start"), verdict.RemedyTitle);
        }

        /// <summary>Whether the tour is in the completed set.</summary>
        public Boolean IsCompleted(String tourId)
        {
            // The delegate runs on every call, so the answer follows the current completed set; a
            // null set means not completed.
            var completed = _completed();
            return completed != null && completed.Contains(tourId);
        }

        public GuideDefinition FindGuide(String id)
        {
            return _guides.Find(id);
        }
    }
}
