namespace ZaldeRix.App.Tours
{
    /// <summary>
    /// Marks the windows a tour draws (the dimming and the callouts), so that
    /// <see cref="TourTargets"/> never takes one of them for the window the tour explains.
    /// </summary>
    public interface ITourWindow
    {
    }
}
