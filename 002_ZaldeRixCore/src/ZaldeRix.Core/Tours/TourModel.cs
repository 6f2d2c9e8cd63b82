/*
 * Builds the translation keys for a tour and its steps by joining the tour id and step id into
 * dotted paths; FaqIndex.Build passes the title and summary keys to its translate callback.
 */
namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// Translation keys associated with a tour or one of its steps.
    /// Values are supplied by the caller.
    /// </summary>
    public static class TourTextKeys
    {
        public const string StartStepId = "start";

        /// <summary>
        /// StartId is bound to the same constant, so both names mean the literal "start".
        /// </summary>
        public const string StartId = StartStepId;

        public static string TourTitle(string tourId) => "tour." + tourId + ".title";

        public static string TourSummary(string tourId) => "tour." + tourId + ".summary";

        public static string StartNotice(string tourId) => "tour." + tourId + ".notice";

        /// <summary>
        /// For example StepTitle("intro", "s1") gives "tour.intro.step.s1.title".
        /// </summary>
        public static string StepTitle(string tourId, string stepId) => "tour." + tourId + ".step." + stepId + ".title";

        public static string StepBody(string tourId, string stepId) => "tour." + tourId + ".step." + stepId + ".body";

        public static string RemedyTitle(string tourId, string stepId) => "tour." + tourId + ".step." + stepId + ".remedy.title";

        public static string RemedyBody(string tourId, string stepId) => "tour." + tourId + ".step." + stepId + ".remedy.body";
    }
}
