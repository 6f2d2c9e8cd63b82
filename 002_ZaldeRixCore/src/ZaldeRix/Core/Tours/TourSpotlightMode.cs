/*
 * Spotlight styles for a tour step: Neutral, Click or Look.
 */
namespace ZaldeRix.Core.Tours
{
    public enum TourSpotlightMode
    {
        Neutral,
        Click,
        Look,
    }
}
