/*
 * Weekday bit flags from Sunday (1) to Saturday (64), combinable; e.g. Monday|Friday = 2|32 = 34.
 */
using System;

namespace ZaldeRix.Core.Models
{
    [Flags]
    public enum RecurrenceDays
    {
        None = 0,
        Sunday = 1 << 0,
        Monday = 1 << 1,
        Tuesday = 1 << 2,
        Wednesday = 1 << 3,
        Thursday = 1 << 4,
        Friday = 1 << 5,
        Saturday = 1 << 6,
    }
}
