/*
 * Progress states of a single scheduled step, from Pending through Sent onward.
 */
namespace ZaldeRix.Core.Models
{
    public enum ScheduledStepStatus
    {
        Pending,
        Sent,
        Working,
        Completed,
        Stuck,
        Failed,
    }
}
