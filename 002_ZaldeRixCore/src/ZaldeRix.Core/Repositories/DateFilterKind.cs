/*
 * Date comparison mode for prompt history search, where None is the default.
 */
namespace ZaldeRix.Core.Repositories
{
    public enum DateFilterKind
    {
        None,
        On,
        Before,
        After,
    }
}
