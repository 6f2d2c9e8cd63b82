/*
 * Result of one scheduled run: still running, completed, failed or timed out.
 */
namespace ZaldeRix.Core.Models
{
    public enum ScheduledRunOutcome
    {
        Running,
        Completed,
        Failed,
        TimedOut,
    }
}
