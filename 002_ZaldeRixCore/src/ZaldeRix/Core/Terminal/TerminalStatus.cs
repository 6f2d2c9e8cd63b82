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
        Online = Idle,
        Waiting = WaitingForUser,
        WaitingForPermission = WaitingForUser,
        WaitingForInput = WaitingForUser,
    }
}
