/*
 * Resolves tour references into callbacks: a getter for a nullable target rectangle or a boolean
 * condition, with a problem text as a second out value.
 */
using System;
using System.Drawing;

namespace ZaldeRix.Core.Tours
{
    public interface ITourBindings
    {
        bool TryResolveTarget(
            TourReference reference,
            out Func<Rectangle?> target,
            out string problem);

        bool TryResolveCondition(
            TourReference reference,
            out Func<bool> condition,
            out string problem);
    }
}
