using System.Collections.Generic;

namespace ZaldeRix.Core.Guides
{
    /// <summary>
    /// One paragraph of a guide: a short title and a body, with an optional
    /// image displayed before the body. Steps never take user input and carry
    /// no action: a guide only teaches, it does not drive the interface.
    /// </summary>
    public sealed class GuideStep
    {
        public GuideStep(string id, string title, string body, string image)
        {
            Id = id;
            this.Title = title;
            this.Body = body;
            this.Image = image;
        }

        public string Id { get; }
        public string Title { get; }
        public string Body { get; }

        /// <summary>Image name as written in the package (for example "schedule.png"); null when the step has none.</summary>
        public string Image { get; }
    }

    /// <summary>
    /// A documentation guide as authored: read-only content that explains the
    /// application's concepts, without performing actions. Tours are the place
    /// that drives the interface; a guide only describes it.
    /// </summary>
    public sealed class GuideDefinition
    {
        public GuideDefinition(string id, string title, string summary, string category, IReadOnlyList<GuideStep> steps)
        {
            Id = id;
            this.Title = title;
            this.Summary = summary;
            this.Category = category;
            this.Steps = steps;
        }

        public string Id { get; }
        public string Title { get; }
        /// <summary>
        /// Null when the file gave no summary.
        /// </summary>
        public string Summary { get; }
        public string Category { get; }
        /// <summary>
        /// Nothing is checked here. Only the parser ensures a non-null id and title and at least
        /// one step.
        /// </summary>
        public IReadOnlyList<GuideStep> Steps { get; }
    }

    /// <summary>
    /// Keys live under "guide.", so a guide and a tour with the same id never share a translation
    /// key.
    /// </summary>
    public static class GuideTextKeys
    {
        public static string GuideTitle(string guideId) => "guide." + guideId + ".title";

        public static string GuideSummary(string guideId) => "guide." + guideId + ".summary";

        /// <summary>
        /// For example, guide "intro" and step "s1" give "guide.intro.step.s1.title".
        /// </summary>
        public static string StepTitle(string guideId, string stepId) => "guide." + guideId + ".step." + stepId + ".title";

        public static string StepBody(string guideId, string stepId) => "guide." + guideId + ".step." + stepId + ".body";
    }
}
