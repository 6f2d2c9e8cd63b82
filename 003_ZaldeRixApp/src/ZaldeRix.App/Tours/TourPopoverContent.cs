/*
 * Holds the text, step counter, button flags and spotlight mode for one tour step. TourService
 * fills it from the runner's view and passes it to the popover's Present method.
 */
using System.Windows.Forms;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.App.Tours
{
    /// <summary>Text content for one tour step shown in the popover.</summary>
    public sealed class TourPopoverContent
    {
        public string Title { get; set; }
        public string Body { get; set; }
        public int StepNumber { get; set; }
        public int StepCount { get; set; }
        public bool ShowBack { get; set; }
        public bool ShowNext { get; set; }
        public string NextText { get; set; }
        public bool ShowSkip { get; set; }
        public bool ShowExit { get; set; } = true;
        public TourSpotlightMode Mode { get; set; }
    }
}
