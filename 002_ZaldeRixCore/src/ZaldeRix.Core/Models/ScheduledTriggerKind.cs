/*
 * Trigger kinds for a scheduled entry: Online, Alive and Crypt.
 */
namespace ZaldeRix.Core.Models
{
    public enum ScheduledTriggerKind
    {
        Online,
        Alive,
        Crypt,
    }
}
