/*
 * Reads one JSON tour file into TourDefinition objects, collecting every validation problem into a
 * caller-supplied list instead of throwing. Parse checks the root object and its tours array.
 * TourDef, TourStep, Requirement, Buttons and Ref then each validate one level: they note the
 * problem count on entry and return null if it grew, so one bad tour is dropped while its
 * neighbours still load. Messages carry a path built from the file name and the tour and step ids
 * or indexes, so each points at the offending field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace ZaldeRix.Core.Tours
{
    public static class TourJsonParser
    {
        /// <summary>
        /// A file that is not valid JSON, is not an object, or lacks the tours array returns an
        /// empty list with one problem added. Only JsonReaderException is caught here.
        /// </summary>
        public static List<TourDefinition> Parse(string fileName, string json,
            List<string> problems)
        {
            var tours = new List<TourDefinition>();
            JToken root;
            try
            {
                root = JToken.Parse(json);
            }
            catch (Newtonsoft.Json.JsonReaderException e)
            {
                problems.Add(fileName + cv.dk.d() + e.Message
                             + cv.dk.E());
                return tours;
            }

            var document = root as JObject;
            if (document == null)
            {
                problems.Add(fileName + cv.dk.ae());
                return tours;
            }

            // An unknown root key is reported, but no count check follows at this level, so the
            // tours still load.
            Unknown(document, RootKeys, fileName, problems);

            var array = document[cv.dk.aF()] as JArray;
            if (array == null)
            {
                problems.Add(fileName + cv.dk.af());
                return tours;
            }

            // Each element is parsed on its own; one that fails contributes its problems and is
            // left out while the rest are kept.
            for (int i = 0; i < array.Count; i++)
            {
                TourDefinition t = TourDef(array[i], fileName,
                    cv.dk.aG() + i + cv.dk.g(), problems);
                if (t != null) tours.Add(t);
            }
            return tours;
        }

        private static TourDefinition TourDef(JToken token, string fileName,
            string path, List<string> problems)
        {
            int before = problems.Count;
            var o = token as JObject;
            if (o == null)
            {
                problems.Add(fileName + cv.dk.H() + path + cv.dk.h());
                return null;
            }

            // When the id is missing or invalid, messages use the index path instead, so the third
            // entry is still located by index 2.
            string id = TourId(o, fileName + cv.dk.H() + path, problems);
            string tourPath = fileName + cv.dk.ag()
                + (id != null ? cv.dk.i() + id + cv.dk.i() : path);
            Unknown(o, TourKeys, tourPath, problems);

            string title = String(o, cv.dk.J(), true, tourPath, problems);
            string notice = String(o, cv.dk.aH(), false, tourPath, problems);
            bool hidden = Bool(o, cv.dk.ah(), tourPath, problems);

            // An absent category falls back to a default before validation. An empty or non-string
            // value adds a problem, and the fallback is then validated too.
            string category = String(o, cv.dk.K(), false, tourPath, problems)
                              ?? cv.dk.k();
            if (!Faq.FaqCategories.IsValid(category))
                problems.Add(tourPath + cv.dk.L() + category
                             + cv.dk.l() + string.Join(cv.dk.M(), Faq.FaqCategories.All)
                             + cv.dk.m());

            string summary = String(o, cv.dk.j(), false, tourPath, problems);

            TourRequirement requires = o[cv.dk.aI()] != null
                ? Requirement(o[cv.dk.aI()], tourPath + cv.dk.ai(),
                    problems)
                : null;

            var steps = new List<TourStep>();
            var stepArray = o[cv.dk.N()] as JArray;
            // A missing, non-array or empty steps value gives a single problem, so an accepted
            // tour has at least one step.
            if (stepArray == null || stepArray.Count == 0)
            {
                problems.Add(tourPath
                             + cv.dk.n());
            }
            else
            {
                var seenIds = new HashSet<string>();
                for (int i = 0; i < stepArray.Count; i++)
                {
                    TourStep s = TourStep(stepArray[i], tourPath,
                        cv.dk.O() + i + cv.dk.g(), problems);
                    if (s == null) continue;
                    // HashSet.Add returns false on a repeat, so ids a, b, a report once, at the
                    // third step. That step is still added, but the count check below rejects the
                    // tour.
                    if (!seenIds.Add(s.Id))
                        problems.Add(tourPath
                                     + cv.dk.o() + s.Id + cv.dk.P());
                    steps.Add(s);
                }
            }

            // Any problem added while parsing this tour, including an unknown key, drops the whole
            // tour.
            if (problems.Count > before || id == null || title == null) return null;

            return new TourDefinition(id, title, notice, hidden, requires,
                steps, category, summary);
        }

        private static TourStep TourStep(JToken token, string tourPath, string path,
            List<string> problems)
        {
            int before = problems.Count;
            var o = token as JObject;
            if (o == null)
            {
                problems.Add(tourPath + cv.dk.H() + path + cv.dk.h());
                return null;
            }

            string id = TourId(o, tourPath + cv.dk.p() + path, problems);
            string stepPath = tourPath + cv.dk.Q()
                              + (id != null ? cv.dk.i() + id + cv.dk.i() : path);
            Unknown(o, StepKeys, stepPath, problems);

            TourReference target = Ref(o[cv.dk.aJ()],
                stepPath + cv.dk.aj(), problems);
            string title = String(o, cv.dk.J(), true, stepPath, problems);
            string body = String(o, cv.dk.q(), true, stepPath, problems);
            TourRequirement requires = o[cv.dk.aI()] != null
                ? Requirement(o[cv.dk.aI()], stepPath + cv.dk.ai(), problems)
                : null;
            TourReference completes = o[cv.dk.aK()] != null
                ? Ref(o[cv.dk.aK()], stepPath + cv.dk.ak(), problems)
                : null;
            TourButtons buttons = o[cv.dk.aL()] != null
                ? Buttons(o[cv.dk.aL()], stepPath + cv.dk.al(), problems)
                : null;

            bool? interactive = Opt(o, cv.dk.aM(), stepPath, problems);

            // A step must offer a way forward. continueAllowed is the explicit Next flag when
            // given, otherwise true only without a completion condition; Skip counts as allowed
            // unless explicitly false. Example: Next and Skip both explicitly false with no
            // completion condition is rejected, but the same buttons with a completion condition
            // pass.
            bool continueAllowed = buttons != null && buttons.Next.HasValue
                ? buttons.Next.Value
                : completes == null;
            bool skipAllowed = buttons == null || buttons.Skip != false;
            if (!continueAllowed && completes == null && !skipAllowed)
                problems.Add(stepPath
                             + cv.dk.am());

            if (problems.Count > before || id == null || target == null
                || title == null || body == null) return null;

            return new TourStep(id, target, title, body, requires, completes,
                buttons, interactive);
        }

        private static TourButtons Buttons(JToken token, string path,
            List<string> problems)
        {
            int before = problems.Count;
            var o = token as JObject;
            if (o == null)
            {
                problems.Add(path + cv.dk.aN());
                return null;
            }
            Unknown(o, ButtonKeys, path, problems);
            bool? exit = Opt(o, cv.dk.an(), path, problems);
            bool? back = Opt(o, cv.dk.aO(), path, problems);
            bool? next = Opt(o, cv.dk.ao(), path, problems);
            bool? skip = Opt(o, cv.dk.aP(), path, problems);
            // A bad flag or unknown key discards the whole buttons object. TourStep then sees null
            // buttons, but the added problem still rejects the step.
            return problems.Count > before ? null : new TourButtons(exit, back, next, skip);
        }

        private static TourRequirement Requirement(JToken token, string path,
            List<string> problems)
        {
            int before = problems.Count;
            var o = token as JObject;
            if (o == null)
            {
                problems.Add(path + cv.dk.aN());
                return null;
            }
            Unknown(o, RequireKeys, path, problems);
            TourReference check = Ref(o[cv.dk.ap()],
                path + cv.dk.aQ(), problems);
            TourRemedy remedy = null;
            var remedyObject = o[cv.dk.aq()] as JObject;
            if (remedyObject == null)
            {
                problems.Add(path + cv.dk.aR());
            }
            else
            {
                string remedyPath = path + cv.dk.ar();
                Unknown(remedyObject, RemedyKeys, remedyPath, problems);
                TourReference remedyTarget = Ref(remedyObject[cv.dk.aJ()],
                    remedyPath + cv.dk.aj(), problems);
                string remedyTitle = String(remedyObject, cv.dk.J(), true,
                    remedyPath, problems);
                string remedyBody = String(remedyObject, cv.dk.q(), true,
                    remedyPath, problems);
                // The remedy is built only if nothing in this requirement has failed so far,
                // including a bad check reference. A returned TourRequirement therefore has a
                // check and a remedy with non-null target, title and body.
                if (problems.Count == before)
                    remedy = new TourRemedy(remedyTarget, remedyTitle, remedyBody);
            }
            return problems.Count > before
                ? null : new TourRequirement(check, remedy);
        }

        /// <summary>
        /// Accepts three forms: a non-blank string becomes a name with no arguments, an object with
        /// either control-form key becomes a form and control pair, and any other object becomes a
        /// name with optional scalar arguments. A JSON null value arrives as a Null token rather
        /// than C# null, so it is reported as the wrong type, not as missing.
        /// </summary>
        private static TourReference Ref(JToken token, string path, List<string> problems)
        {
            if (token == null)
            {
                problems.Add(path + cv.dk.aS());
                return null;
            }

            if (token.Type == JTokenType.String)
            {
                string name = ((string)token).Trim();
                if (name.Length == 0)
                {
                    problems.Add(path + cv.dk.@as());
                    return null;
                }
                return TourReference.ForName(name, null);
            }

            var o = token as JObject;
            if (o == null)
            {
                problems.Add(path + cv.dk.aT());
                return null;
            }

            int before = problems.Count;

            // Either key selects the control form, and both are then required, so an object with
            // only the form key reports the missing control key and returns null.
            if (o[cv.dk.at()] != null || o[cv.dk.aU()] != null)
            {
                Unknown(o, RefControlKeys, path, problems);
                string form = String(o, cv.dk.at(), true, path, problems);
                string control = String(o, cv.dk.aU(), true, path, problems);
                return problems.Count <= before
                    ? TourReference.ForControl(form, control) : null;
            }

            Unknown(o, RefNameKeys, path, problems);
            string name2 = String(o, cv.dk.au(), true, path, problems);
            var args = new List<object>();
            JToken argsToken = o[cv.dk.aV()];
            if (argsToken != null)
            {
                var argsArray = argsToken as JArray;
                if (argsArray == null)
                {
                    problems.Add(path + cv.dk.av());
                }
                else
                {
                    // Each argument must be a string, number or boolean. Objects, arrays and null
                    // are reported with their index and left out.
                    for (int i = 0; i < argsArray.Count; i++)
                    {
                        object value = Scalar(argsArray[i]);
                        if (value == null)
                            problems.Add(path + cv.dk.aW() + i
                                         + cv.dk.aw());
                        else
                            args.Add(value);
                    }
                }
            }
            return problems.Count <= before ? TourReference.ForName(name2, args) : null;
        }

        /// <summary>
        /// Integers come back as long and other numbers as double, so 3 and 3.0 give different
        /// types. Any other token type gives null, which Ref reports as invalid.
        /// </summary>
        private static object Scalar(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.String: return (string)token;
                case JTokenType.Integer: return (long)token;
                case JTokenType.Float: return (double)token;
                case JTokenType.Boolean: return (bool)token;
                default: return null;
            }
        }

        /// <summary>
        /// The id must be a non-blank string matching IdPattern. A mismatch adds a problem quoting
        /// the value and returns null, so callers fall back to the index path.
        /// </summary>
        internal static string TourId(JObject o, string path, List<string> problems)
        {
            string value = String(o, cv.dk.s(), true, path, problems);
            if (value != null && !IdPattern.IsMatch(value))
            {
                problems.Add(path + cv.dk.aX() + value
                             + cv.dk.ax());
                return null;
            }
            return value;
        }

        /// <summary>
        /// Values are trimmed, and a whitespace-only value counts as empty and is reported even for
        /// optional keys. Only an absent key passes silently when required is false; an explicit
        /// JSON null is reported as the wrong type.
        /// </summary>
        internal static string String(JObject o, string key, bool required,
            string path, List<string> problems)
        {
            JToken token = o[key];
            if (token == null)
            {
                if (required) problems.Add(path + cv.dk.aY() + key + cv.dk.ay());
                return null;
            }
            if (token.Type != JTokenType.String)
            {
                problems.Add(path + cv.dk.aZ() + key + cv.dk.az());
                return null;
            }
            string value = ((string)token).Trim();
            if (value.Length == 0)
            {
                problems.Add(path + cv.dk.aZ() + key + cv.dk.BA());
                return null;
            }
            return value;
        }

        /// <summary>
        /// An absent key gives null, a boolean gives its value, and anything else adds a problem
        /// and gives null. Bool below differs only in returning false for absent.
        /// </summary>
        private static bool? Opt(JObject o, string key, string path, List<string> problems)
        {
            JToken token = o[key];
            if (token == null) return null;
            if (token.Type != JTokenType.Boolean)
            {
                problems.Add(path + cv.dk.aZ() + key + cv.dk.Ba());
                return null;
            }
            return (bool)token;
        }

        private static bool Bool(JObject o, string key, string path,
            List<string> problems)
        {
            JToken token = o[key];
            if (token == null) return false;
            if (token.Type != JTokenType.Boolean)
            {
                problems.Add(path + cv.dk.aZ() + key + cv.dk.Ba());
                return false;
            }
            return (bool)token;
        }

        /// <summary>
        /// Each property not in allowed gets its own message listing the allowed keys. Parsing
        /// continues, but below the root the added problems make the enclosing level return null.
        /// </summary>
        internal static void Unknown(JObject o, string[] allowed, string path,
            List<string> problems)
        {
            foreach (JProperty prop in o.Properties())
            {
                if (!allowed.Contains(prop.Name))
                    problems.Add(path + cv.dk.BB() + prop.Name
                                 + cv.dk.Bb() + string.Join(cv.dk.M(), allowed)
                                 + cv.dk.m());
            }
        }

        // The names under which GuideJsonParser, which shares this format, calls the members above.
        internal static readonly string FieldId = cv.dk.s(), FieldCategory = cv.dk.K();
        internal static string RequireIdentifier(JObject o, string path, List<string> problems) => TourId(o, path, problems);
        internal static string RequireString(JObject o, string key, bool required, string path, List<string> problems) => String(o, key, required, path, problems);
        internal static void WarnUnknownFields(JObject o, string[] allowed, string path, List<string> problems) => Unknown(o, allowed, path, problems);

        private static readonly Regex IdPattern = new Regex(cv.dk.BC(),
            RegexOptions.Compiled);

        private static readonly string[] RootKeys =
        {
            cv.dk.aF()
        };

        /// <summary>
        /// These key arrays must match the keys each method reads. A key read in TourDef but
        /// missing here would be reported as unknown and reject every tour that uses it.
        /// </summary>
        private static readonly string[] TourKeys =
        {
            cv.dk.s(), cv.dk.J(), cv.dk.aH(), cv.dk.ah(),
            cv.dk.aI(), cv.dk.N(), cv.dk.K(), cv.dk.j()
        };

        private static readonly string[] StepKeys =
        {
            cv.dk.s(), cv.dk.aJ(), cv.dk.J(), cv.dk.q(),
            cv.dk.aI(), cv.dk.aK(), cv.dk.aL(), cv.dk.aM()
        };
        private static readonly string[] ButtonKeys =
        {
            cv.dk.an(), cv.dk.aO(), cv.dk.ao(), cv.dk.aP()
        };
        private static readonly string[] RequireKeys =
        {
            cv.dk.ap(), cv.dk.aq()
        };
        private static readonly string[] RemedyKeys =
        {
            cv.dk.aJ(), cv.dk.J(), cv.dk.q()
        };

        private static readonly string[] RefControlKeys =
        {
            cv.dk.at(), cv.dk.aU()
        };
        private static readonly string[] RefNameKeys =
        {
            cv.dk.au(), cv.dk.aV()
        };
    }
}
