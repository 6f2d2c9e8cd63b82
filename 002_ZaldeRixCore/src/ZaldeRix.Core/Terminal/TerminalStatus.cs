/*
 * Activity states a terminal can report, from Idle and Working to Completed.
 */
namespace ZaldeRix.Core.Terminal
{
    public enum TerminalStatus
    {
        Idle,
        Working,
        WaitingForUser,
        BackgroundActive,
        Error,
        Completed,
    }
}
