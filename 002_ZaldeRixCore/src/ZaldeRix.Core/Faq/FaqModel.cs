using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.Core.Faq
{
    /// <summary>
    /// The fixed set of headings the FAQ and the Tours list are organised under.
    /// The id is what a definition stores: the heading text itself lives in the
    /// translation table, so each heading is translated once and every entry
    /// filed under it moves to the user's language.
    /// </summary>
    public static class FaqCategories
    {
        /// <summary>
        /// Ordered the way the list reads: the things a user does first, then what
        /// they configure, then what is merely looked up. An unknown id sorts last.
        /// </summary>
        public static readonly string[] All = { "features", "communications", "library", "settings", "other" };

        /// <summary>
        /// Where a definition without a category is filed. It must stay one of All, or such entries
        /// would sort after every heading.
        /// </summary>
        public const string Default = "other";

        /// <summary>
        /// Exact, case-sensitive match: "Settings" is not valid.
        /// </summary>
        public static bool IsValid(string id) => Array.IndexOf(All, id) >= 0;

        public static int OrderOf(string id)
        {
            int index = Array.IndexOf(All, id);
            // An unknown id gets All.Length, 5 here, so it sorts after "other" at 4 instead of
            // failing.
            return index < 0 ? All.Length : index;
        }

        /// <summary>
        /// For example, "settings" gives "category.settings".
        /// </summary>
        public static string HeadingKey(string id) => "category." + id;

        /// <summary>
        /// The English wording, for the tests and as the last resort when the
        /// translation table does not contain the key.
        /// </summary>
        public static string EnglishHeading(string id)
        {
            // Matched by position in All, not by id, so reordering All without reordering these
            // words gives headings the wrong English name. Any unknown id reads "Other".
            return id == All[0] ? "Functions"
                : id == All[1] ? "Communications"
                : id == All[2] ? "Library"
                : id == All[3] ? "Settings"
                : "Other";
        }
    }

    /// <summary>
    /// What kind of object a help entry opens: the two share one FAQ and one
    /// search box, because asking for help should not depend on knowing which
    /// mechanism is behind it.
    /// </summary>
    public enum FaqKind
    {
        Tour,
        Guide
    }

    /// <summary>
    /// One row of the help list, already translated. <c>Id</c> is the tour's or
    /// the guide's own identifier; <see cref="Kind"/> says which of the two it is.
    /// </summary>
    public sealed class FaqEntry
    {
        public FaqEntry(string id, FaqKind kind, string category, string title, string summary)
        {
            Id = id;
            Kind = kind;
            this.Category = category;
            this.Title = title;
            // A null summary becomes empty, so display and search never see null. The title is
            // stored as given.
            this.Summary = summary ?? string.Empty;
        }

        public string Id { get; }
        public FaqKind Kind { get; }

        public string Category { get; }
        public string Title { get; }
        public string Summary { get; }
    }

    /// <summary>
    /// One heading of the help list with its entries. Group never produces an empty one.
    /// </summary>
    public sealed class FaqGroup
    {
        public FaqGroup(string category, IReadOnlyList<FaqEntry> entries)
        {
            this.Category = category;
            this.Entries = entries;
        }

        public string Category { get; }
        public IReadOnlyList<FaqEntry> Entries { get; }
    }

    /// <summary>
    /// Shapes the help list. Pure functions over translated views, so grouping,
    /// ordering and searching can be tested without a window, a network call or
    /// a running target application.
    /// </summary>
    public static class FaqIndex
    {
        /// <summary>
        /// Hidden tours are internal logic and never appear here. The order inside
        /// a category is alphabetical, which is the predictable reading for a list
        /// a user scans rather than follows.
        /// </summary>
        public static List<FaqEntry> Build(
            IEnumerable<TourDefinition> tours, IEnumerable<GuideDefinition> guides, Func<string, string, string> translate)
        {
            var entries = new List<FaqEntry>();

            foreach (TourDefinition tour in tours.Where(t => !t.Hidden))
            {
                // An entry without an authored summary is not looked up at all and shows an empty
                // summary.
                string summary = tour.Summary == null
                    ? string.Empty
                    : translate(TourTextKeys.TourSummary(tour.Id), tour.Summary);

                entries.Add(new FaqEntry(
                    tour.Id,
                    FaqKind.Tour,
                    tour.Category,
                    translate(TourTextKeys.TourTitle(tour.Id), tour.Title),
                    summary));
            }

            foreach (GuideDefinition guide in guides)
            {
                string summary = guide.Summary == null
                    ? string.Empty
                    : translate(GuideTextKeys.GuideSummary(guide.Id), guide.Summary);

                entries.Add(new FaqEntry(
                    guide.Id,
                    FaqKind.Guide,
                    guide.Category,
                    translate(GuideTextKeys.GuideTitle(guide.Id), guide.Title),
                    summary));
            }

            // Unknown categories come last. Titles compare ignoring case in the current culture.
            // Equal titles keep insertion order, so a tour stays ahead of a guide with the same
            // title.
            return entries
                .OrderBy(e => FaqCategories.OrderOf(e.Category))
                .ThenBy(e => e.Title, StringComparer.CurrentCultureIgnoreCase)
                .ToList();
        }

        /// <summary>
        /// Keeps the entries that match the search text. The match looks at the
        /// title, the summary and the category heading at once, because a user who
        /// types "news" is looking for News even before knowing it is in Settings.
        /// </summary>
        public static List<FaqEntry> Filter(IEnumerable<FaqEntry> entries, string text, Func<string, string> categoryHeading)
        {
            string needle = Normalize(text);

            // Empty or whitespace-only text keeps every entry, returned as a new list.
            if (needle.Length == 0)
            {
                return entries.ToList();
            }

            // A plain substring match after both sides are normalized. categoryHeading is only
            // called for entries whose title and summary did not match.
            return entries
                .Where(e => Normalize(e.Title).Contains(needle)
                            || Normalize(e.Summary).Contains(needle)
                            || Normalize(categoryHeading(e.Category)).Contains(needle))
                .ToList();
        }

        /// <summary>
        /// Groups already-ordered entries under their category, in category order.
        /// A guide and a tour of the same category land in the same group: the
        /// split between the two is something the user never has to know about.
        /// </summary>
        public static List<FaqGroup> Group(IEnumerable<FaqEntry> entries)
        {
            // GroupBy keeps each entry's relative order, so the alphabetical order from Build
            // survives. The OrderBy only puts the groups in category order, with unknown
            // categories last.
            return entries
                .GroupBy(e => e.Category)
                .OrderBy(g => FaqCategories.OrderOf(g.Key))
                .Select(g => new FaqGroup(g.Key, g.ToList()))
                .ToList();
        }

        /// <summary>
        /// Lower case and without accents, so "Préférences" is findable by typing
        /// "preferences" and vice versa.
        /// </summary>
        private static string Normalize(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
            {
                return string.Empty;
            }

            // Decomposing splits "é" into "e" plus a combining accent, which the loop then drops.
            string decomposed = text.Trim().ToLowerInvariant().Normalize(NormalizationForm.FormD);
            var builder = new StringBuilder(decomposed.Length);

            foreach (char ch in decomposed)
            {
                if (CharUnicodeInfo.GetUnicodeCategory(ch) != UnicodeCategory.NonSpacingMark)
                {
                    builder.Append(ch);
                }
            }

            // Recomposes what is left, so characters that lost no mark come back in their usual
            // composed form.
            return builder.ToString().Normalize(NormalizationForm.FormC);
        }
    }
}
