using ZaldeRix.Core.Tours;

namespace ZaldeRix.Core.Faq
{
    /// <summary>
    /// Whether a help entry would start cleanly right now. A guide never needs
    /// this (nothing of it is driven); for a tour whose requirement does not
    /// hold, the title of its remedy is given as a lead.
    /// </summary>
    public sealed class FaqRequirement
    {
        public FaqRequirement(bool isMet, string remedyTitle, string error)
        {
            this.IsMet = isMet;
            this.RemedyTitle = remedyTitle;
            this.Error = error;
        }

        public bool IsMet { get; }

        /// <summary>The page to open; null when the requirement holds.</summary>
        public string RemedyTitle { get; }

        /// <summary>Why the requirement could not be evaluated; null otherwise.</summary>
        public string Error { get; }
    }

    public static class FaqRequirementStatus
    {
        /// <summary>
        /// Whether the given tour would start cleanly right now. A guide never
        /// needs this. A tour with no requirement has nothing to report.
        /// </summary>
        public static FaqRequirement Evaluate(BoundTour tour)
        {
            // A null tour and a tour without a start requirement both count as met.
            BoundRequirement requires = tour == null ? null : tour.StartRequires;

            if (requires == null)
            {
                return new FaqRequirement(true, null, null);
            }

            try
            {
                if (requires.Check())
                {
                    return new FaqRequirement(true, null, null);
                }

                return new FaqRequirement(false, requires.Remedy.Title, null);
            }
            catch (System.Exception ex)
            {
                // A failing check does not block the entry. It reports as met, with the exception
                // message in Error and no remedy, so callers must read Error separately from
                // IsMet.
                return new FaqRequirement(true, null, ex.Message);
            }
        }
    }
}
