/*
 * Holds the parsed, immutable shape of a tour as TourJsonParser builds it: a TourDefinition with
 * an optional start requirement and an ordered list of TourStep items. Each step points at UI
 * elements through TourReference values. A reference is either a form and control pair or a name
 * with scalar arguments, which TourBinder later turns into delegates. Nullable members such as the
 * TourButtons flags and Interactive keep "not set in the file" distinct from an explicit false.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZaldeRix.Core.Tours
{
    /// <summary>
    /// A reference to a UI element, RESOLVED BY NAME at runtime.
    ///
    /// Core never touches WinForms, so these are strings — a form + control
    /// pair for a generic control, or a NAME for an element with no control
    /// of its own. The strings are stable identifiers the UI publishes; their
    /// meaning never lives in the tour data.
    /// </summary>
    public sealed class TourReference
    {
        /// <summary>
        /// Set for control references and null for named ones; IsGenericControl tests only this
        /// member.
        /// </summary>
        public string Form { get; }
        public string Control { get; }
        public string Name { get; }

        /// <summary>
        /// The constructor is private, and both factories fill Args (ForControl with an empty
        /// array, ForName by replacing null with one), so Args.Count can be read without a null
        /// check.
        /// </summary>
        public IReadOnlyList<object> Args { get; }

        public bool IsGenericControl { get { return Form != null; } }

        private TourReference(string form, string control, string name,
            IReadOnlyList<object> args)
        {
            Form = form;
            Control = control;
            Name = name;
            Args = args;
        }

        public static TourReference ForControl(string form, string control)
        {
            return new TourReference(form, control, null,
                new object[0]);
        }

        public static TourReference ForName(string name, IReadOnlyList<object> args)
        {
            return new TourReference(null, null, name,
                args ?? new object[0]);
        }

        /// <summary>
        /// Produces one of three shapes: form and control joined, a name between delimiters when
        /// there are no arguments, or the name followed by its argument list. Arguments use the
        /// invariant culture, so the double 1.5 prints as 1.5 whatever the locale.
        /// </summary>
        public override string ToString()
        {
            if (IsGenericControl) return cv.dk.aC() + Form + cv.dk.c()
                   + Control;
            if (Args.Count == 0) return cv.dk.i() + Name + cv.dk.i();
            return cv.dk.i() + Name + cv.dk.ac()
                   + string.Join(cv.dk.M(),
                       Args.Select(a =>
                           Convert.ToString(a,
                               System.Globalization.CultureInfo.InvariantCulture)))
                   + cv.dk.E();
        }
    }

    public sealed class TourRemedy
    {
        public TourReference Target { get; }
        public string Title { get; }
        public string Body { get; }

        public TourRemedy(TourReference target, string title, string body)
        {
            Target = target;
            Title = title;
            Body = body;
        }
    }

    public sealed class TourRequirement
    {
        public TourReference Check { get; }
        public TourRemedy Remedy { get; }

        public TourRequirement(TourReference check, TourRemedy remedy)
        {
            Check = check;
            Remedy = remedy;
        }
    }

    /// <summary>
    /// Each flag is null when the tour file omitted it. TourJsonParser treats a null Next as
    /// allowed only for steps without CompletesWhen, and a null Skip as allowed.
    /// </summary>
    public sealed class TourButtons
    {
        public bool? Exit { get; }
        public bool? Back { get; }
        public bool? Next { get; }
        public bool? Skip { get; }

        public TourButtons(bool? exit, bool? back, bool? next, bool? skip)
        {
            Exit = exit;
            Back = back;
            Next = next;
            Skip = skip;
        }
    }

    public sealed class TourStep
    {
        public string Id { get; }
        public TourReference Target { get; }
        public string Title { get; }
        public string Body { get; }

        public TourRequirement Requires { get; }

        public TourReference CompletesWhen { get; }

        public TourButtons Buttons { get; }

        public bool? Interactive { get; }

        public TourStep(string id, TourReference target, string title, string body,
            TourRequirement requires, TourReference completesWhen,
            TourButtons buttons = null, bool? interactive = null)
        {
            Id = id;
            Target = target;
            Title = title;
            Body = body;
            Requires = requires;
            CompletesWhen = completesWhen;
            Buttons = buttons;
            Interactive = interactive;
        }
    }

    public sealed class TourDefinition
    {
        public string Category { get; }

        public string Summary { get; }
        public string Id { get; }
        public string Title { get; }

        public string StartNotice { get; }

        /// <summary>
        /// False when the key is absent, because TourJsonParser's Bool returns false for a missing
        /// key.
        /// </summary>
        public bool Hidden { get; }

        public TourRequirement Requires { get; }
        public IReadOnlyList<TourStep> Steps { get; }

        /// <summary>
        /// A direct caller that passes no category gets "other". TourJsonParser always passes its
        /// own value, falling back to its own default when the file has none.
        /// </summary>
        public TourDefinition(string id, string title, string startNotice,
            bool hidden, TourRequirement requires, IReadOnlyList<TourStep> steps,
            string category = "other", string summary = null)
        {
            Id = id;
            Title = title;
            StartNotice = startNotice;
            Hidden = hidden;
            Requires = requires;
            Steps = steps;
            Category = category;
            Summary = summary;
        }
    }
}
