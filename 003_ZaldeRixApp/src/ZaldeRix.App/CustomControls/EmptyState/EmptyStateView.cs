namespace ZaldeRix.App.CustomControls.EmptyState
{
    public enum EmptyStateKind
    {
        None,
        NothingYet,
        NoMatches,
    }
}
