namespace ZaldeRix.Core.Search
{
    /// <summary>
    /// The two kinds of hit a search can return.
    /// </summary>
    public enum SearchResultType
    {
        Note,
        Prompt,
    }
}
