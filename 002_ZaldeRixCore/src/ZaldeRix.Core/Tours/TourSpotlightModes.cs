using System.Drawing;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// How the tour should dim everything that is not the thing being explained.
    /// </summary>
    public enum TourSpotlightMode
    {
        /// <summary>No spotlight, or one that spans the host: nothing to point at.</summary>
        Neutral,

        /// <summary>Only the target is lit; everything else is darkened. The usual case.</summary>
        Look,

        /// <summary>
        /// Like <see cref="Look"/>, plus a keyhole through which the target stays visible and
        /// operable. Only ever combined with <see cref="TourView.IsInteractive"/>.
        /// </summary>
        Click,

        /// <summary>
        /// Aliases share the underlying value. A switch cannot list both Look and Info, and
        /// ToString on such a value may give either name.
        /// </summary>
        None = Neutral,
        Modal = Click,
        Simulated = Click,
        Info = Look,
        RealArea = Look
    }

    public static class TourSpotlightModes
    {
        /// <summary>
        /// What to show for the given spotlight and dialog.
        /// </summary>
        /// <remarks>
        /// Decided here rather than at each use site so that every caller shows the same
        /// spotlight the same way.
        /// </remarks>
        public static TourSpotlightMode For(TourView view, Rectangle host)
        {
            // The checks run in order and every early exit yields Neutral. Look and Click
            // therefore need a target, a step or remedy being shown, and a target that does not
            // cover most of the host.
            if (view == null || !view.Target.HasValue)
            {
                return TourSpotlightMode.Neutral;
            }

            // Only a step or a remedy being shown has something to point at.
            if (view.State != TourState.ShowingStep && view.State != TourState.Remedy)
            {
                return TourSpotlightMode.Neutral;
            }

            // A target covering most of the host would leave almost nothing darkened, so it gets
            // no spotlight.
            if (TourGeometry.CoversMostOf(host, view.Target.Value))
            {
                return TourSpotlightMode.Neutral;
            }

            // Click is reached only for an interactive view, which keeps the rule stated on Click.
            if (!view.IsInteractive)
            {
                return TourSpotlightMode.Look;
            }

            return TourSpotlightMode.Click;
        }
    }
}
