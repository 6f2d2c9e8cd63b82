/*
 * Turns the text of guide JSON files into GuideDefinition objects and collects every fault it
 * finds as a readable message. Load hands each file to Parse, which walks document, guide and step
 * in turn through ParseGuide and ParseStep. All of them append to one problems list owned by the
 * catalog. ParseGuide and ParseStep each note the list's length on entry and give up their result
 * if it has grown. Load then drops guides whose ids are reserved or already taken, and
 * ThrowIfAnyProblem turns whatever was collected into one exception.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.Core.Guides
{
    /// <summary>
    /// Reads a documentation guide out of one JSON file. The shape mirrors tour
    /// files on purpose: an identifier, a title, an optional summary and category,
    /// plus a list of steps, where each step carries a title, a body and an
    /// optional image. A guide has no fields for actions of any kind, so the
    /// format itself forbids the thing the requirement forbids.
    /// </summary>
    public static class GuideJsonParser
    {
        private const string FieldGuides = "guides";
        private const string FieldTitle = "title";
        private const string FieldSummary = "summary";
        private const string FieldSteps = "steps";
        private const string FieldBody = "body";
        private const string FieldImage = "image";

        /// <summary>
        /// Parses one file. Never throws for bad content: every problem is
        /// accumulated with its exact location, so one malformed file cannot
        /// hide the others. Only a file that is not a JSON object with a guides
        /// array yields nothing at all.
        /// </summary>
        public static List<GuideDefinition> Parse(string fileName, string json, List<string> problems)
        {
            var definitions = new List<GuideDefinition>();

            JToken root;
            try
            {
                root = JToken.Parse(json);
            }
            catch (JsonReaderException ex)
            {
                problems.Add(fileName + ": invalid JSON (" + ex.Message + ").");
                return definitions;
            }

            JObject document = root as JObject;
            if (document == null)
            {
                problems.Add(fileName + ": the top level must be a JSON object.");
                return definitions;
            }

            // Parse never compares problem counts, so whatever this appends does not stop the
            // guides array from being read.
            TourJsonParser.WarnUnknownFields(document, DocumentFields, fileName, problems);

            // A missing key and a non-array value both end up null here, so one message covers
            // both.
            JArray entries = document[FieldGuides] as JArray;
            if (entries == null)
            {
                problems.Add(fileName + ": the \"guides\" array is missing or has the wrong type.");
                return definitions;
            }

            // Each entry is parsed on its own, so a broken guides[2] costs only that guide and the
            // rest are still returned.
            for (int index = 0; index < entries.Count; index++)
            {
                GuideDefinition definition = ParseGuide(
                    entries[index], fileName, "guides[" + index.ToString() + "]", problems);

                if (definition != null)
                {
                    definitions.Add(definition);
                }
            }

            return definitions;
        }

        private static GuideDefinition ParseGuide(JToken token, string fileName, string location, List<string> problems)
        {
            // Step problems also land in this list, so one bad step raises the count and the whole
            // guide is rejected at the end.
            int problemsAtStart = problems.Count;

            JObject guide = token as JObject;
            if (guide == null)
            {
                problems.Add(fileName + ": " + location + " is not an object.");
                return null;
            }

            string id = TourJsonParser.RequireIdentifier(guide, fileName + ": " + location, problems);
            // Later messages name the guide by id when it has one, e.g. a.json: guide "intro";
            // without an id they fall back to the position, e.g. a.json: guides[2].
            string locationOfId = fileName + ": guide " + (id != null ? "\"" + id + "\"" : location);

            // Anything appended here raises problems.Count like any other entry, so the count
            // check at the end rejects the guide for it too.
            TourJsonParser.WarnUnknownFields(guide, GuideFields, locationOfId, problems);

            string title = TourJsonParser.RequireString(guide, FieldTitle, true, locationOfId, problems);
            string summary = TourJsonParser.RequireString(guide, FieldSummary, false, locationOfId, problems);

            // A guide with no category is filed under the default "other".
            string category = TourJsonParser.RequireString(guide, TourJsonParser.FieldCategory, false, locationOfId, problems)
                              ?? FaqCategories.Default;

            // An unknown category would put the guide under a heading nobody is looking at.

            if (!FaqCategories.IsValid(category))
            {
                // Recording this raises the problem count, so a guide with a bad category is
                // rejected rather than loaded.
                problems.Add(
                    locationOfId + ": the category \"" + category + "\" is not one of "
                    + string.Join(", ", FaqCategories.All) + ".");
            }

            var steps = new List<GuideStep>();
            JArray stepsArray = guide[FieldSteps] as JArray;

            // An absent "steps", a value that is not an array, and an empty array all reach this
            // branch.
            if (stepsArray == null || stepsArray.Count == 0)
            {
                problems.Add(locationOfId + ": a guide needs at least one step in \"" + FieldSteps + "\".");
            }
            else
            {
                // Ordinal comparison, so step ids "Intro" and "intro" count as different.
                var seenStepIds = new HashSet<string>(System.StringComparer.Ordinal);

                for (int index = 0; index < stepsArray.Count; index++)
                {
                    GuideStep step = ParseStep(
                        stepsArray[index], locationOfId, FieldSteps + "[" + index.ToString() + "]", problems);

                    if (step == null)
                    {
                        continue;
                    }

                    // The duplicate step is still added, but the extra problem already dooms the
                    // guide at the final check.
                    if (!seenStepIds.Add(step.Id))
                    {
                        problems.Add(locationOfId + ": two steps use the \"" + step.Id + "\" identifier.");
                    }

                    steps.Add(step);
                }
            }

            // The null checks cover an id or title that came back missing even if no problem was
            // recorded for it.
            if (problems.Count > problemsAtStart || id == null || title == null)
            {
                return null;
            }

            return new GuideDefinition(id, title, summary, category, steps);
        }

        private static GuideStep ParseStep(JToken token, string locationOfGuide, string location, List<string> problems)
        {
            int problemsAtStart = problems.Count;

            JObject step = token as JObject;
            if (step == null)
            {
                problems.Add(locationOfGuide + ": " + location + " is not an object.");
                return null;
            }

            string id = TourJsonParser.RequireIdentifier(step, locationOfGuide + ", " + location, problems);
            // Gives names like a.json: guide "intro", step "s1", or a.json: guide "intro",
            // steps[0] when the step has no id.
            string locationOfId = locationOfGuide + ", step " + (id != null ? "\"" + id + "\"" : location);

            TourJsonParser.WarnUnknownFields(step, StepFields, locationOfId, problems);

            // Title and body are read with the flag set to true, summary and image with it set to
            // false.
            string title = TourJsonParser.RequireString(step, FieldTitle, true, locationOfId, problems);
            string body = TourJsonParser.RequireString(step, FieldBody, true, locationOfId, problems);

            string image = TourJsonParser.RequireString(step, FieldImage, false, locationOfId, problems);

            // The pattern is case-sensitive and allows no slash, so "shot.PNG" and "img/a.png" are
            // both refused.
            if (image != null && !ImageFileNamePattern.IsMatch(image))
            {
                problems.Add(locationOfId + ": the image must be a simple file name (.png, .jpg, .jpeg or .gif).");
            }

            if (problems.Count > problemsAtStart || id == null)
            {
                return null;
            }

            return new GuideStep(id, title, body, image);
        }

        // One image per step, and only a file name: the images themselves ship
        // in the package next to this file, so a path could only be a mistake.

        private static readonly Regex ImageFileNamePattern = new Regex(
            @"^[A-Za-z0-9][A-Za-z0-9._-]*\.(png|jpe?g|gif)$",
            RegexOptions.Compiled);

        /// <summary>
        /// These lists are the accepted field names handed to WarnUnknownFields; a field added to
        /// the format has to be added here as well.
        /// </summary>
        private static readonly string[] DocumentFields = { FieldGuides };

        private static readonly string[] GuideFields =
        {
            TourJsonParser.FieldId,
            FieldTitle,
            FieldSummary,
            TourJsonParser.FieldCategory,
            FieldSteps
        };

        private static readonly string[] StepFields =
        {
            TourJsonParser.FieldId,
            FieldTitle,
            FieldBody,
            FieldImage
        };
    }

    /// <summary>
    /// Every guide that loaded, plus whatever did not load and why.
    /// </summary>
    public sealed class GuideCatalog
    {
        /// <summary>
        /// Filled only by Load, and only with guides that cleared both the reserved-id check and
        /// the duplicate-id check.
        /// </summary>
        private readonly List<GuideDefinition> definitions = new List<GuideDefinition>();
        /// <summary>
        /// Load passes this very list to the parser, so parse messages and catalog messages end up
        /// in one list, in the order they were found.
        /// </summary>
        private readonly List<string> problems = new List<string>();

        /// <summary>
        /// A private constructor, so a catalog can only be obtained through Load.
        /// </summary>
        private GuideCatalog()
        {
        }

        public IReadOnlyList<string> Problems => this.problems;
        public IReadOnlyList<GuideDefinition> Definitions => this.definitions;

        public static GuideCatalog Load(
            IEnumerable<KeyValuePair<string, string>> files,
            IEnumerable<string> reservedIds)
        {
            var catalog = new GuideCatalog();
            // A null reservedIds is treated as an empty set.
            var reserved = new HashSet<string>(reservedIds ?? new string[0]);
            // Maps each accepted id to the first file that used it, across all files and within
            // one file alike.
            var seenIds = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> file in files)
            {
                foreach (GuideDefinition definition in GuideJsonParser.Parse(file.Key, file.Value, catalog.problems))
                {
                    // The reserved check comes first, so a reserved id never enters seenIds and
                    // each of its uses is reported as reserved.
                    if (reserved.Contains(definition.Id))
                    {
                        catalog.problems.Add(
                            file.Key + ": the identifier \"" + definition.Id + "\" is reserved for the application.");
                        continue;
                    }

                    string firstFile;

                    // The first file wins: a later guide with the same id is reported and dropped,
                    // e.g. b.json's "intro" after a.json's.
                    if (seenIds.TryGetValue(definition.Id, out firstFile))
                    {
                        catalog.problems.Add(
                            file.Key + ": the identifier \"" + definition.Id + "\" is already used by " + firstFile + ".");
                        continue;
                    }

                    seenIds[definition.Id] = file.Key;
                    catalog.definitions.Add(definition);
                }
            }

            return catalog;
        }

        public GuideDefinition Find(string id)
        {
            // Linear search; a null id or an id with no match both give null.
            return id == null ? null : this.definitions.FirstOrDefault(g => g.Id == id);
        }

        public void ThrowIfAnyProblem()
        {
            if (this.problems.Count > 0)
            {
                // ToList hands the exception its own copy of the messages.
                throw new TourFormatException(this.problems.ToList());
            }
        }
    }
}
