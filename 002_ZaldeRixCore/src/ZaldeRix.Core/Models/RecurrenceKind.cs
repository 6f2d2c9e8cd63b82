/*
 * How a schedule repeats: not at all, every day, or weekly.
 */
namespace ZaldeRix.Core.Models
{
    public enum RecurrenceKind
    {
        None,
        Daily,
        Weekly,
    }
}
