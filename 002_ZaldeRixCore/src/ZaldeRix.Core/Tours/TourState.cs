/*
 * Tour progress states; Idle, AwaitingStartNotice and FaultPause share values with NotStarted,
 * StartNotice and LostTarget.
 */
namespace ZaldeRix.Core.Tours
{
    public enum TourState
    {
        NotStarted,
        StartNotice,
        Remedy,
        ShowingStep,
        LostTarget,
        Completed,
        Exited,
        Idle = NotStarted,
        AwaitingStartNotice = StartNotice,
        FaultPause = LostTarget,
    }
}
