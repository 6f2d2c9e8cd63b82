using System;
using System.Collections.Generic;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// Thrown when a tour file fails validation. Carries EVERY problem found,
    /// not just the first — a tour author should get one complete report per
    /// file-load rather than a whack-a-mole loop, and a failure is what stops
    /// a malformed tour from reaching a user.
    /// </summary>
    public sealed class TourFormatException : Exception
    {
        public IReadOnlyList<string> Problems { get; }

        public TourFormatException(IReadOnlyList<string> problems)
            : base(Format(problems))
        {
            // Kept as passed; the message is built once, at construction.
            Problems = problems;
        }

        /// <summary>
        /// One header line with the count, then each problem on its own line. An empty list gives a
        /// count of 0 and no further lines.
        /// </summary>
        private static string Format(IReadOnlyList<string> problems)
        {
            return cv.dk.aD() + problems.Count + cv.dk.ad() + Environment.NewLine
                   + cv.dk.aE() + string.Join(Environment.NewLine + cv.dk.aE(), problems);
        }
    }
}
