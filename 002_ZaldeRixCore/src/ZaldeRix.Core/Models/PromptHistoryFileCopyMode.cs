/*
 * Sets whether prompt history keeps only file references or also copies.
 */
namespace ZaldeRix.Core.Models
{
    public enum PromptHistoryFileCopyMode
    {
        ReferenceOnly,
        ReferenceAndCopy,
    }
}
