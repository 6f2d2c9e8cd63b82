/*
 * Loads tour and guide definitions from named JSON texts and checks what the catalogs accept,
 * reject and report. NamedBindings resolves tour references from two dictionaries, so loading can
 * bind each step's target and each condition. Problems are collected with the source name in
 * front, and a faulty tour or guide is dropped while the rest still load. GuideCatalog follows the
 * same field and file rules and is also given ids that are already taken.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Xunit;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Tours;

namespace ZaldeRix.Tests.Core
{
    /// <summary>Bindings that know a fixed set of names, as the App's registry does.</summary>
    internal sealed class NamedBindings : ITourBindings
    {
        /// <summary>
        /// Only a missing key is a resolution problem; a key present with a null rectangle still
        /// resolves.
        /// </summary>
        public readonly Dictionary<string, Rectangle?> Targets = new Dictionary<string, Rectangle?>();
        public readonly Dictionary<string, bool> Conditions = new Dictionary<string, bool>();

        public bool TryResolveTarget(TourReference reference, out Func<Rectangle?> target, out string problem)
        {
            // A generic control reference is looked up by its Control, and any other reference by
            // its Name.
            string name = reference.IsGenericControl ? reference.Control : reference.Name;
            target = null;
            problem = null;
            if (!Targets.ContainsKey(name))
            {
                problem = "unknown target " + reference;
                return false;
            }
            // The delegate reads the dictionary when called, so changes made after loading are
            // seen by the bound tour.
            target = () => Targets[name];
            return true;
        }

        public bool TryResolveCondition(TourReference reference, out Func<bool> condition, out string problem)
        {
            condition = null;
            problem = null;
            if (!Conditions.ContainsKey(reference.Name))
            {
                problem = "unknown condition " + reference;
                return false;
            }
            // Like targets, the condition is read at call time, not copied when it is resolved.
            condition = () => Conditions[reference.Name];
            return true;
        }
    }

    public class TourCatalogTests
    {
        /// <summary>
        /// One tour with a start requirement and a remedy. The first step uses the object form of
        /// target (form plus control), the second uses a plain name with completesWhen and has the
        /// back button turned off.
        /// </summary>
        private const string ValidTour = @"{ ""tours"": [ {
            ""id"": ""notes-basics"", ""title"": ""Notes"", ""category"": ""features"", ""summary"": ""Write notes"",
            ""requires"": { ""check"": ""project-open"", ""remedy"": { ""target"": ""menu"", ""title"": ""Open"", ""body"": ""Open a project"" } },
            ""steps"": [
              { ""id"": ""open"", ""target"": { ""form"": ""MainForm"", ""control"": ""menu"" }, ""title"": ""Menu"", ""body"": ""Click it"" },
              { ""id"": ""wait"", ""target"": ""menu"", ""title"": ""Wait"", ""body"": ""Do it"", ""completesWhen"": ""project-open"",
                ""buttons"": { ""back"": false } }
            ] } ] }";

        /// <summary>
        /// "menu" and "project-open" are the only names these tests can bind to; anything else
        /// fails to resolve.
        /// </summary>
        private static NamedBindings Bindings()
        {
            var bindings = new NamedBindings();
            bindings.Targets["menu"] = new Rectangle(10, 10, 50, 20);
            bindings.Conditions["project-open"] = true;
            return bindings;
        }

        private static TourCatalog Load(string json)
        {
            // The single source is named tours.json, which is the prefix any problem message would
            // carry.
            return TourCatalog.Load(new[] { new KeyValuePair<string, string>("tours.json", json) }, Bindings());
        }

        [Fact]
        public void ValidTourLoadsAndBinds()
        {
            TourCatalog catalog = Load(ValidTour);

            Assert.Empty(catalog.Problems);
            TourDefinition tour = Assert.Single(catalog.Definitions);
            Assert.Equal("features", tour.Category);
            Assert.Equal(2, tour.Steps.Count);
            Assert.True(tour.Steps[0].Target.IsGenericControl);
            Assert.Equal(false, tour.Steps[1].Buttons.Back);
            BoundTour bound = catalog.Find("notes-basics");
            // Binding turns the requirement and the step targets into callables that return the
            // live values from the bindings.
            Assert.True(bound.StartRequires.Check());
            Assert.Equal(new Rectangle(10, 10, 50, 20), bound.Steps[0].Target());
        }

        [Theory]
        [InlineData(@"""id"": ""Bad Id""", "identifier")]
        [InlineData(@"""id"": ""ok"", ""colour"": ""red""", "unknown field \"colour\"")]
        [InlineData(@"""id"": ""ok"", ""category"": ""misc""", "category \"misc\"")]
        public void BadTourIsReportedAndDropped(string head, string expected)
        {
            // The head is spliced in as the first fields of the tour. Each case breaks one rule:
            // an id with a space and capitals, an unrecognised field, or a category outside the
            // accepted set.
            string json = @"{ ""tours"": [ { " + head + @", ""title"": ""T"",
                ""steps"": [ { ""id"": ""s"", ""target"": ""menu"", ""title"": ""S"", ""body"": ""B"" } ] } ] }";

            TourCatalog catalog = Load(json);

            Assert.Empty(catalog.Definitions);
            Assert.Contains(catalog.Problems, p => p.Contains(expected));
            // ThrowIfAnyProblem turns any collected problem into a TourFormatException.
            Assert.Throws<TourFormatException>(() => catalog.ThrowIfAnyProblem());
        }

        [Fact]
        public void StepThatCannotBeLeftIsRefused()
        {
            // With next and skip both off and no completesWhen, the step has no way forward, so
            // the whole tour is refused.
            string json = @"{ ""tours"": [ { ""id"": ""stuck"", ""title"": ""T"", ""steps"": [
                { ""id"": ""s"", ""target"": ""menu"", ""title"": ""S"", ""body"": ""B"", ""buttons"": { ""next"": false, ""skip"": false } } ] } ] }";

            TourCatalog catalog = Load(json);

            Assert.Empty(catalog.Definitions);
            Assert.Contains(catalog.Problems, p => p.Contains("can't be left"));
        }

        [Fact]
        public void UnknownBindingAndDuplicateTourAreReported()
        {
            // The replacement matches only the second step, so just its target becomes the unknown
            // name "nowhere".
            string unbound = ValidTour.Replace(@"""target"": ""menu"", ""title"": ""Wait""", @"""target"": ""nowhere"", ""title"": ""Wait""");
            TourCatalog catalog = TourCatalog.Load(new[]
            {
                new KeyValuePair<string, string>("a.json", ValidTour),
                new KeyValuePair<string, string>("b.json", ValidTour),
                new KeyValuePair<string, string>("c.json", unbound.Replace("notes-basics", "other-tour")),
                new KeyValuePair<string, string>("d.json", "{ not json"),
            }, Bindings());

            // a.json defines the tour and b.json repeats its id and is reported. c.json is renamed
            // so it is not a duplicate, but it is dropped for its unknown binding. d.json fails to
            // parse. Only the first definition survives.
            Assert.Equal(new[] { "notes-basics" }, catalog.Definitions.Select(d => d.Id));
            Assert.Contains(catalog.Problems, p => p.StartsWith("b.json") && p.Contains("already defines"));
            Assert.Contains(catalog.Problems, p => p.StartsWith("c.json") && p.Contains("unknown binding"));
            Assert.Contains(catalog.Problems, p => p.StartsWith("d.json: invalid JSON"));
        }

        [Fact]
        public void GuidesParseWithTheTourRules()
        {
            // "backup" is valid with an optional image on one step. "bad" uses a path instead of a
            // file name for its image. The third reuses a tour id and carries the unknown field
            // "extra".
            string json = @"{ ""guides"": [
                { ""id"": ""backup"", ""title"": ""Backup"", ""category"": ""library"", ""steps"": [
                    { ""id"": ""one"", ""title"": ""One"", ""body"": ""First"", ""image"": ""one.png"" },
                    { ""id"": ""two"", ""title"": ""Two"", ""body"": ""Second"" } ] },
                { ""id"": ""bad"", ""title"": ""Bad"", ""steps"": [ { ""id"": ""one"", ""title"": ""One"", ""body"": ""B"", ""image"": ""../x.png"" } ] },
                { ""id"": ""notes-basics"", ""title"": ""Clash"", ""extra"": 1, ""steps"": [ { ""id"": ""one"", ""title"": ""One"", ""body"": ""B"" } ] } ] }";

            // The second argument lists ids already used elsewhere; only "backup" is kept.
            GuideCatalog catalog = GuideCatalog.Load(new[] { new KeyValuePair<string, string>("guides.json", json) }, new[] { "notes-basics" });

            GuideDefinition guide = Assert.Single(catalog.Definitions);
            Assert.Equal("backup", guide.Id);
            Assert.Equal("one.png", guide.Steps[0].Image);
            Assert.Contains(catalog.Problems, p => p.Contains("simple file name"));
            Assert.Contains(catalog.Problems, p => p.Contains("unknown field \"extra\""));
            // A guide with no category gets FaqCategories.Default, and a null list of taken ids is
            // accepted.
            Assert.Equal(FaqCategories.Default, GuideCatalog.Load(new[] { new KeyValuePair<string, string>("g.json",
                @"{ ""guides"": [ { ""id"": ""g"", ""title"": ""G"", ""steps"": [ { ""id"": ""s"", ""title"": ""S"", ""body"": ""B"" } ] } ] }") }, null)
                .Definitions[0].Category);
        }
    }
}
