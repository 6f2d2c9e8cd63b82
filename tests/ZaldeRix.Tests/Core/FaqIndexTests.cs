/*
 * Checks how FaqIndex turns tours and guides into FAQ entries, filters them by a query and groups
 * them by category. It also checks how FaqRequirementStatus reports a bound tour's requirement. A
 * translate callback supplies localized titles, and a heading function lets the filter match
 * category names.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.Tests.Core
{
    public class FaqIndexTests
    {
        /// <summary>
        /// Builds a tour with no steps and "About " plus the title as its summary text.
        /// </summary>
        private static TourDefinition Tour(string id, string title, string category, bool hidden = false)
        {
            return new TourDefinition(id, title, null, hidden, null, new List<TourStep>(), category, "About " + title);
        }

        [Fact]
        public void BuildsFiltersAndGroupsByCategory()
        {
            var tours = new[]
            {
                Tour("zeta", "Zeta", "settings"),
                Tour("alpha", "Préférences", "settings"),
                Tour("secret", "Secret", "features", hidden: true),
                Tour("notes", "Notes", "features"),
            };
            var guides = new[] { new GuideDefinition("backup", "Backup", null, "other", new List<GuideStep>()) };

            // The callback translates only the key "tour.notes.title", to "Notizen", and returns
            // the English text for every other key.
            List<FaqEntry> entries = FaqIndex.Build(tours, guides, (key, english) => key == "tour.notes.title" ? "Notizen" : english);

            // The hidden tour "secret" is dropped. The remaining entries come out with features
            // first, then settings, then other, and the guide comes last.
            Assert.Equal(new[] { "notes", "alpha", "zeta", "backup" }, entries.Select(e => e.Id));
            Assert.Equal("Notizen", entries[0].Title);
            Assert.Equal(FaqKind.Guide, entries[3].Kind);
            // A guide has no summary, so its entry carries an empty string.
            Assert.Equal(string.Empty, entries[3].Summary);

            // The padded, lowercase, unaccented query still matches the title "Préférences", so
            // matching ignores case and accents and tolerates surrounding spaces.
            Assert.Equal(new[] { "alpha" }, FaqIndex.Filter(entries, " preferences ", FaqCategories.EnglishHeading).Select(e => e.Id));
            // "settings" matches both entries in the settings category through the heading
            // function, although neither title contains the word.
            Assert.Equal(new[] { "alpha", "zeta" }, FaqIndex.Filter(entries, "settings", FaqCategories.EnglishHeading).Select(e => e.Id));
            Assert.Equal(4, FaqIndex.Filter(entries, "", FaqCategories.EnglishHeading).Count);

            List<FaqGroup> groups = FaqIndex.Group(entries);
            Assert.Equal(new[] { "features", "settings", "other" }, groups.Select(g => g.Category));
            Assert.Equal(2, groups[1].Entries.Count);
            // A category that is not in FaqCategories.All sorts after all known ones: its order
            // equals the array's length.
            Assert.Equal(FaqCategories.All.Length, FaqCategories.OrderOf("unknown"));
        }
    
        [Fact]
        public void RequirementStatusLeadsToTheRemedy()
        {
            // A tour with no requirement, or with a check returning true, is met. A false check is
            // unmet and exposes the remedy's title. A check that throws counts as met and carries
            // the exception message in Error.
            var remedy = new BoundRemedy(() => null, "Open a project", "body");
            BoundTour Requiring(System.Func<bool> check) =>
                new BoundTour("t", "T", null, new BoundRequirement(check, remedy), new List<BoundStep>());

            Assert.True(FaqRequirementStatus.Evaluate(new BoundTour("t", "T", null, null, new List<BoundStep>())).IsMet);
            Assert.True(FaqRequirementStatus.Evaluate(Requiring(() => true)).IsMet);
            FaqRequirement unmet = FaqRequirementStatus.Evaluate(Requiring(() => false));
            Assert.False(unmet.IsMet);
            Assert.Equal("Open a project", unmet.RemedyTitle);
            FaqRequirement broken = FaqRequirementStatus.Evaluate(Requiring(() => throw new System.InvalidOperationException("boom")));
            Assert.True(broken.IsMet);
            Assert.Equal("boom", broken.Error);
        }
    }
}
