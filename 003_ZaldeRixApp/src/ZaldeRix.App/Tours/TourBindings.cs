/*
 * Maps symbolic names from tour references to factories that take the reference's arguments and
 * build callbacks the tour polls. Target callbacks return a screen rectangle or null, and
 * condition callbacks return whether a state holds. CreateDefault fills the two dictionaries with
 * built-in entries and then hands the instance to TourBindingRegistry for more. TryResolveTarget
 * and TryResolveCondition look up the name and run its factory once, turning ArgumentException
 * from the argument helpers into a problem message. Arguments are therefore checked at resolve
 * time, while form and control lookups rerun on every callback invocation.
 */
namespace ZaldeRix.App.Tours
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using ZaldeRix.Core.Tours;
    using DevExpress.XtraBars.Navigation;

    // Whitelist of symbolic UI names used by tour JSON. App owns this catalog so Core never references WinForms or DevExpress types.
    public sealed class TourBindings : ITourBindings
    {
        /// <summary>
        /// Pixels added on every side of control and accordion highlights: a 100x20 header at
        /// (50,50) becomes 108x28 at (46,46). Window frames built with OfForm get no padding.
        /// </summary>
        private const int HighlightPadding = 4;
        /// <summary>
        /// Keys compare ordinally and case-sensitively, so "Window-Frame" does not find
        /// "window-frame". Each factory validates the argument array and returns the rectangle
        /// callback that is polled later.
        /// </summary>
        private readonly Dictionary<string, Func<object[], Func<Rectangle?>>> _targets = new Dictionary<string, Func<object[], Func<Rectangle?>>>(StringComparer.Ordinal);
        /// <summary>
        /// Same shape as the target table, but the produced callbacks answer yes/no instead of
        /// giving a rectangle.
        /// </summary>
        private readonly Dictionary<string, Func<object[], Func<bool>>> _conditions = new Dictionary<string, Func<object[], Func<bool>>>(StringComparer.Ordinal);

        public void RegisterTarget(string name, Func<object[], Func<Rectangle?>> factory)
        {
            // Register/RegisterCondition are idempotent so the catalog can be refreshed without duplicate callbacks.
            _targets[name] = factory;
        }

        public void RegisterCondition(string name, Func<object[], Func<bool>> factory)
        {
            _conditions[name] = factory;
        }

        public static TourBindings CreateDefault()
        {
            var bindings = new TourBindings();

            // Generic frame primitives intentionally do not say "Dashboard"; they resolve whichever visible host currently owns that role.
            bindings.RegisterTarget("window-frame", args =>
            {
                // Any argument at all makes this reference fail to resolve. When ActiveHost finds
                // nothing it returns the null fallback, and OfForm turns that into a null
                // rectangle, meaning no highlight.
                RequireArgumentCount(args, 0);
                return () => TourTargets.OfForm(TourTargets.ActiveHost(null));
            });

            bindings.RegisterTarget("document-frame", args =>
            {
                // Only the presence of the text is checked here. Whether a form of that short type
                // name exists is decided anew on each invocation of the callback.
                var document = GetStringArgument(args, 0, "document type");
                return () => TourTargets.OfForm(TourTargets.FindOpenForm(document));
            });

            bindings.RegisterTarget("accordion-element", args =>
            {
                // Three text arguments in order: the owning form's type name, the control name
                // searched through the whole form tree, and the element name searched through the
                // accordion's element tree.
                var owner = GetStringArgument(args, 0, "document type");
                var control = GetStringArgument(args, 1, "control name");
                var elementName = GetStringArgument(args, 2, "element name");
                return () =>
                {
                    // The as cast yields null when the control is missing or is not an
                    // AccordionControl. FindAccordionElement and OfAccordionElement both pass null
                    // through, so the callback then returns null instead of throwing.
                    var accordion = TourTargets.FindControl(TourTargets.FindOpenForm(owner), control) as AccordionControl;
                    var element = TourTargets.FindAccordionElement(accordion, elementName);
                    return TourTargets.OfAccordionElement(element, HighlightPadding);
                };
            });

            // These callbacks share no mutable state; the TourTargets helpers re-find controls each refresh so layout changes are followed.
            bindings.RegisterCondition("document-open", args =>
            {
                var document = GetStringArgument(args, 0, "document type");
                // Uses the same lookup as document-frame, so a form that is undisposed but hidden
                // still counts as open.
                return () => TourTargets.FindOpenForm(document) != null;
            });

            bindings.RegisterCondition("document-closed", args =>
            {
                var document = GetStringArgument(args, 0, "document type");
                return () => TourTargets.FindOpenForm(document) == null;
            });

            // Runs after the built-ins. Because registration overwrites by name, an entry added
            // here under a built-in name replaces it.
            ZaldeRix.App.Windowing.TourBindingRegistry.RegisterTargets(bindings);

            return bindings;
        }

        /// <summary>
        /// On true, target is a callback to poll; on false, target is null and problem holds a
        /// message that includes the reference.
        /// </summary>
        public bool TryResolveTarget(TourReference reference, out Func<Rectangle?> target, out string problem)
        {
            target = null;
            problem = null;

            // Generic-control references skip the dictionary and the argument helpers. A wrong
            // form or control name is not reported here; it only shows up as a null rectangle when
            // the callback runs.
            if (reference.IsGenericControl)
            {
                // Generic controls are deliberately available only against a concrete document type so arbitrary reflection stays off the data path.
                var formName = reference.Form;
                var controlName = reference.Control;
                target = () => TourTargets.OfControl(TourTargets.FindControl(TourTargets.FindOpenForm(formName), controlName), HighlightPadding);
                return true;
            }

            if (!_targets.TryGetValue(reference.Name, out var factory))
            {
                problem = "Unbekanntes WindowTarget: " + reference;
                return false;
            }

            try
            {
                // The factory runs now, so argument errors surface once during resolution instead
                // of on every poll.
                target = factory(reference.Args.ToArray());
                return true;
            }
            catch (ArgumentException ex)
            {
                // Only ArgumentException, as thrown by the Require/Get helpers, becomes a problem
                // message. Any other exception from a factory reaches the caller.
                problem = "Ungültige Argumente für WindowTarget " + reference + ": " + ex.Message;
                return false;
            }
        }

        public bool TryResolveCondition(TourReference reference, out Func<bool> condition, out string problem)
        {
            condition = null;
            problem = null;

            // Conditions have no generic-control form, so such a reference is reported exactly
            // like an unregistered name.
            if (reference.IsGenericControl || !_conditions.TryGetValue(reference.Name, out var factory))
            {
                problem = "Unbekannte WindowCondition: " + reference;
                return false;
            }

            try
            {
                condition = factory(reference.Args.ToArray());
                return true;
            }
            catch (ArgumentException ex)
            {
                problem = "Ungültige Argumente für WindowCondition " + reference + ": " + ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Demands an exact count. For example, "window-frame" given one argument throws with
        /// expected 0, found 1.
        /// </summary>
        internal static void RequireArgumentCount(object[] args, int count)
        {
            // Centralized validation makes malformed screen definitions fail loudly during replay instead of scattering ad-hoc counts.
            if (args.Length != count)
            {
                throw new ArgumentException("Es werden " + count + " Argument(e) erwartet, gefunden: " + args.Length);
            }
        }

        internal static long GetLongArgument(object[] args, int index, string label)
        {
            // Only a boxed long passes. A boxed int, a numeric string or a missing index all
            // throw, and the message counts arguments from 1, so index 0 is reported as "Argument
            // 1".
            if (index >= args.Length || !(args[index] is long value))
            {
                throw new ArgumentException("Argument " + (index + 1) + " muss eine ganze Zahl sein (" + label + ").");
            }

            return value;
        }

        internal static string GetStringArgument(object[] args, int index, string label)
        {
            // A missing index or a non-string value becomes null, so null, empty and
            // whitespace-only values all raise the same error.
            var value = index < args.Length ? args[index] as string : null;
            if (string.IsNullOrWhiteSpace(value))
            {
                throw new ArgumentException("Argument " + (index + 1) + " muss ein Text sein (" + label + ").");
            }

            return value;
        }
    }
}
