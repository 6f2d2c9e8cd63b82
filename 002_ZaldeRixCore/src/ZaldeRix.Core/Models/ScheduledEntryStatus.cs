/*
 * Status values of a scheduled entry, used by repository status queries and updates.
 */
namespace ZaldeRix.Core.Models
{
    public enum ScheduledEntryStatus
    {
        Pending,
        Fired,
        Expired,
        Cancelled,
        Failed,
        Scheduled,
        SystemReady,
        Completed,
    }
}
