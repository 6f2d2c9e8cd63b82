/*
 * Turns a parsed TourDefinition into a runnable BoundTour by resolving each name-based
 * TourReference into a delegate through ITourBindings. TourBinder.Bind resolves the tour-level
 * requirement first. It then resolves each step's target, completion condition and requirement,
 * adding one message per failed reference to the caller's problems list and carrying on. If any
 * message was added, it returns null, so the caller gets either a fully resolved tour or the
 * complete list of failures. The Bound types pair the resolved delegates with text, buttons and
 * flags copied unchanged from the definition.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// A remedy whose target still resolves at RUNTIME, through
    /// <see cref="Func{T}"/>, so that core takes no display-framework dependency.
    /// </summary>
    public sealed class BoundRemedy
    {
        public Func<Rectangle?> Target { get; }
        public string Title { get; }
        public string Body { get; }

        public BoundRemedy(Func<Rectangle?> target, string title, string body)
        {
            Target = target;
            Title = title;
            Body = body;
        }
    }

    /// <summary>
    /// A requirement whose predicate still resolves at RUNTIME through a delegate.
    /// </summary>
    public sealed class BoundRequirement
    {
        public Func<bool> Check { get; }
        public BoundRemedy Remedy { get; }

        public BoundRequirement(Func<bool> check, BoundRemedy remedy)
        {
            Check = check;
            Remedy = remedy;
        }
    }

    /// <summary>
    /// Runtime form of a TourStep. Target and CompletesWhen are delegates resolved by TourBinder,
    /// while Buttons and Interactive pass through as parsed, so null there still means the tour
    /// file left them unset.
    /// </summary>
    public sealed class BoundStep
    {
        public string Id { get; }
        public string Title { get; }
        public string Body { get; }

        public Func<Rectangle?> Target { get; }

        /// <summary>
        /// Null when the source step had no CompletesWhen, because Bind resolves a condition only
        /// when one is given.
        /// </summary>
        public Func<bool> CompletesWhen { get; }

        public BoundRequirement Requires { get; }
        public TourButtons Buttons { get; }
        public bool? Interactive { get; }

        public BoundStep(string id, string title, string body,
            Func<Rectangle?> target, Func<bool> completesWhen,
            BoundRequirement requires, TourButtons buttons = null, bool? interactive = null)
        {
            Id = id;
            Title = title;
            Body = body;
            Target = target;
            CompletesWhen = completesWhen;
            Requires = requires;
            Buttons = buttons;
            Interactive = interactive;
        }
    }

    public sealed class BoundTour
    {
        public string Id { get; }
        public string Title { get; }
        public string StartNotice { get; }
        public BoundRequirement StartRequires { get; }
        public IReadOnlyList<BoundStep> Steps { get; }

        public BoundTour(string id, string title, string startNotice,
            BoundRequirement startRequires, IReadOnlyList<BoundStep> steps)
        {
            Id = id;
            Title = title;
            StartNotice = startNotice;
            StartRequires = startRequires;
            Steps = steps;
        }
    }

    public static class TourBinder
    {
        /// <summary>
        /// The problems list is shared with the caller and only appended to. Success is judged
        /// against its count at entry, so earlier entries do not fail this tour. Example: 2
        /// existing entries plus one unresolved step target end at 3, more than 2, so null is
        /// returned.
        /// </summary>
        public static BoundTour Bind(TourDefinition definition,
            ITourBindings bindings, List<string> problems)
        {
            int before = problems.Count;
            // Each message for this tour starts with this prefix built around the tour Id, and
            // steps add their own Id, so a failure names its tour and step.
            string p = cv.dk.Bc() + definition.Id + cv.dk.i();

            BoundRequirement tourRequires = Require(definition.Requires,
                p + cv.dk.ai(), bindings, problems);

            var steps = new List<BoundStep>();
            // Every step is resolved even after a failure, so one pass reports every unresolved
            // reference.
            foreach (TourStep step in definition.Steps)
            {
                string sp = p + cv.dk.BD() + step.Id + cv.dk.i();
                Func<Rectangle?> target = Target(step.Target,
                    sp + cv.dk.aj(), bindings, problems);
                Func<bool> completes = step.CompletesWhen != null
                    ? Condition(step.CompletesWhen, sp + cv.dk.ak(),
                        bindings, problems) : null;
                BoundRequirement requires = Require(step.Requires, sp + cv.dk.ai(),
                    bindings, problems);
                steps.Add(new BoundStep(step.Id, step.Title, step.Body,
                    target, completes, requires, step.Buttons, step.Interactive));
            }

            // Any message added during binding discards the whole tour, so this method never
            // returns a partial BoundTour.
            return problems.Count > before ? null :
                new BoundTour(definition.Id, definition.Title, definition.StartNotice,
                    tourRequires, steps);
        }

        private static BoundRequirement Require(TourRequirement requirement, string path,
            ITourBindings bindings, List<string> problems)
        {
            if (requirement == null) return null;
            Func<bool> check = Condition(requirement.Check, path + cv.dk.aQ(),
                bindings, problems);
            // Needs a non-null Remedy. TourJsonParser returns a TourRequirement only after
            // building its remedy.
            Func<Rectangle?> target = Target(requirement.Remedy.Target,
                path + cv.dk.Bd(), bindings, problems);
            return new BoundRequirement(check, new BoundRemedy(target,
                requirement.Remedy.Title, requirement.Remedy.Body));
        }

        /// <summary>
        /// On a failed lookup, records the path plus the binding's error text. It still returns
        /// whatever TryResolveTarget put in resolved, leaving Bind's count comparison to discard
        /// the tour.
        /// </summary>
        private static Func<Rectangle?> Target(TourReference reference, string path,
            ITourBindings bindings, List<string> problems)
        {
            Func<Rectangle?> resolved;
            string error;
            if (!bindings.TryResolveTarget(reference, out resolved, out error))
                problems.Add(path + cv.dk.H() + error);
            return resolved;
        }

        /// <summary>
        /// Same contract as Target, for predicates from TryResolveCondition, used for requirement
        /// checks and step completion conditions.
        /// </summary>
        private static Func<bool> Condition(TourReference reference, string path,
            ITourBindings bindings, List<string> problems)
        {
            Func<bool> resolved;
            string error;
            if (!bindings.TryResolveCondition(reference, out resolved, out error))
                problems.Add(path + cv.dk.H() + error);
            return resolved;
        }
    }
}
