/*
 * Declares an upsert taking a ScheduledPrompt and a delete taking only a Guid.
 */
using ZaldeRix.Core.Models;

namespace ZaldeRix.App.Scheduling
{
    public interface IWindowsTaskSchedulerGateway
    {
        void CreateOrUpdate(ScheduledPrompt cryptEntry);

        void Delete(System.Guid entryId);
    }
}
