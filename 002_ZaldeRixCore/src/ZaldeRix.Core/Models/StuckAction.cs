/*
 * Response to a stuck step; MarkStuckAndLeave and MarkAndLeave share MarkAndLeaveAlone's value.
 */
namespace ZaldeRix.Core.Models
{
    public enum StuckAction
    {
        Nudge,
        Kill,
        MarkAndLeaveAlone,
        MarkStuckAndLeave = MarkAndLeaveAlone,
        MarkAndLeave = MarkAndLeaveAlone,
    }
}
