/*
 * Defines three distinct empty-state values; every other member is an alias equal to None or
 * NothingYet.
 */
namespace ZaldeRix.App.CustomControls.EmptyState
{
    public enum EmptyStateKind
    {
        None,
        NothingYet,
        NoMatches,
        Hidden = None,
        Filled = None,
        HasData = None,
        Empty = None,
        NoContent = NothingYet,
        Nothing = NothingYet,
        NoData = NothingYet,
    }
}
