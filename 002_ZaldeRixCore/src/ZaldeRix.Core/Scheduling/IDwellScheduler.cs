/*
 * Schedules a callback to run after a delay and returns a disposable handle.
 */
using System;

namespace ZaldeRix.Core.Scheduling
{
    public interface IDwellScheduler
    {
        IDisposable Schedule(TimeSpan delay, Action callback);
    }
}
