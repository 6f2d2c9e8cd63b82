namespace ZaldeRix.Core.Models
{
    public enum StuckAction
    {
        Nudge,
        Kill,
        MarkAndLeaveAlone,
    }
}
