using System;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// Memoizes the result of an expensive, side-effect-free probe for a time-to-live.
    /// </summary>
    /// <remarks>
    /// A probe may be asked on the UI thread on every presentation event, so it must not run
    /// more than once per burst of events. The time source is injected so the policy is
    /// testable without real clocks.
    /// </remarks>
    public sealed class TourProbeCache<T>
    {
        private readonly Func<T> load;
        private readonly TimeSpan ttl;
        private readonly Func<DateTime> now;

        private T value;
        private DateTime capturedAt;
        private bool hasValue;

        public TourProbeCache(Func<T> load, TimeSpan ttl, Func<DateTime> now)
        {
            this.load = load;
            this.ttl = ttl;
            this.now = now;
        }

        public T Value
        {
            get
            {
                DateTime current = this.now();

                // With a 2 s ttl, a read at 0 s loads, a read at 1.5 s returns the cached value,
                // and a read at 2.0 s loads again. A zero ttl loads on every read.
                if (!this.hasValue || current - this.capturedAt >= this.ttl)
                {
                    // If load throws, nothing is updated, so the previous value stays and the next
                    // read tries again.
                    this.value = this.load();
                    this.capturedAt = current;
                    this.hasValue = true;
                }

                return this.value;
            }
        }
    }
}
