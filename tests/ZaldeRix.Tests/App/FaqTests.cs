/*
 * Tests the FAQ feature from the catalogs up to its dialogs. FaqService merges a tour catalog and
 * a guide catalog, each loaded from in-memory JSON files, into FaqEntry items. It collects the
 * files that fail to load and works out each tour's readiness chip and completion. FaqCard shows
 * one entry with that status and raises an action, and GuideDialog pages through one guide's
 * steps. The Tours and Guides constants are the shared fixtures, and each test builds its own
 * catalogs and controls from them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using ZaldeRix.App.Forms.Faq;
using ZaldeRix.Core.Faq;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Tours;
using ZaldeRix.Tests.Core;

namespace ZaldeRix.Tests.App
{
    public class FaqTests
    {
        /// <summary>
        /// Two tours. notes-basics requires the project-open check and names a remedy titled "Open
        /// a project". scheduler has no requirement. Every step targets "menu", which the first
        /// test binds to a rectangle.
        /// </summary>
        private const string Tours = @"{ ""tours"": [
            { ""id"": ""notes-basics"", ""title"": ""Notes"", ""category"": ""features"", ""summary"": ""Write notes"",
              ""requires"": { ""check"": ""project-open"", ""remedy"": { ""target"": ""menu"", ""title"": ""Open a project"", ""body"": ""Open one"" } },
              ""steps"": [ { ""id"": ""s"", ""target"": ""menu"", ""title"": ""S"", ""body"": ""B"" } ] },
            { ""id"": ""scheduler"", ""title"": ""Scheduler"", ""category"": ""features"",
              ""steps"": [ { ""id"": ""s"", ""target"": ""menu"", ""title"": ""S"", ""body"": ""B"" } ] } ] }";

        /// <summary>
        /// One guide in the "library" category with three steps. Only the second step names an
        /// image, yet the dialog test expects the picture to stay hidden.
        /// </summary>
        private const string Guides = @"{ ""guides"": [ { ""id"": ""backup"", ""title"": ""Backup"", ""category"": ""library"", ""steps"": [
            { ""id"": ""one"", ""title"": ""Where"", ""body"": ""The data file"" },
            { ""id"": ""two"", ""title"": ""When"", ""body"": ""Every day"", ""image"": ""two.png"" },
            { ""id"": ""three"", ""title"": ""Restore"", ""body"": ""Copy it back"" } ] } ] }";

        /// <summary>
        /// Pairs a file name with its JSON text, the shape both catalog loaders take here.
        /// </summary>
        private static KeyValuePair<string, string> File(string name, string json)
        {
            return new KeyValuePair<string, string>(name, json);
        }

        /// <summary>
        /// Guides take null as the second argument, where the tour loader takes the bindings.
        /// </summary>
        private static GuideCatalog LoadGuides(params KeyValuePair<string, string>[] files)
        {
            return GuideCatalog.Load(files, null);
        }

        [Fact]
        public void ServiceBuildsFiltersAndRatesTheEntries()
        {
            var bindings = new NamedBindings();
            bindings.Targets["menu"] = new Rectangle(0, 0, 10, 10);
            // Starts with the requirement unmet, so the chip first shows the remedy.
            bindings.Conditions["project-open"] = false;
            // The second file is not valid JSON; the load is expected to carry on and name it in
            // service.Problems rather than throw.
            TourCatalog tours = TourCatalog.Load(new[] { File("tours.json", Tours), File("bad-tours.json", "{ not json") }, bindings);
            // "[]" parses but is not a guides object, and it too is expected among the problems.
            GuideCatalog guides = LoadGuides(File("guides.json", Guides), File("bad-guides.json", "[]"));
            // The third argument returns the ids of completed tours; here only scheduler.
            var service = new FaqService(tours, guides, () => new[] { "scheduler" });

            List<FaqEntry> entries = service.BuildEntries();
            // Entries come as the tours in file order, then the guides.
            Assert.Equal(new[] { "notes-basics", "scheduler", "backup" }, entries.Select(e => e.Id));
            // Filtering by "library" through the service's category heading leaves only the guide.
            Assert.Equal(new[] { "backup" }, FaqIndex.Filter(entries, "library", service.CategoryHeading).Select(e => e.Id));
            // Each problem starts with its file name before a colon, and problems come in load
            // order, tours before guides.
            Assert.Equal(new[] { "bad-tours.json", "bad-guides.json" }, service.Problems.Select(p => p.Split(':')[0]));

            bool ready;
            // The remedy title is the chip text while the check is false, and ready comes back
            // false.
            Assert.Equal("Open a project", service.ChipText("notes-basics", out ready));
            Assert.False(ready);
            // Flipping the same dictionary after loading changes the answer, so the condition is
            // read at call time.
            bindings.Conditions["project-open"] = true;
            Assert.Equal("Ready", service.ChipText("notes-basics", out ready));
            Assert.True(ready);

            Assert.True(service.IsCompleted("scheduler"));
            Assert.False(service.IsCompleted("notes-basics"));
            // A null completion list is expected to mean nothing is completed, not an error.
            Assert.False(new FaqService(tours, guides, () => null).IsCompleted("scheduler"));
            // Steps[1] is the second step of the backup guide.
            Assert.Equal("When", service.FindGuide("backup").Steps[1].Title);
        }

        [Fact]
        public void TourCardShowsItsEntryAndStateAndRaisesItsAction()
        {
            // The card sits on a shown form so its child controls exist before their texts are
            // read.
            using (var form = new Form())
            {
                var card = new FaqCard();
                form.Controls.Add(card);
                form.Show();
                card.Bind(new FaqEntry("notes-basics", FaqKind.Tour, "features", "Notes", "Write notes"));
                // The test reads the second argument as readiness, which sets the chip colour, and
                // the third as completion, which sets lblCompleted and the button text.
                card.SetStatus("Open a project", false, false);
                Ui.Pump();

                string[] names = { "lblTitle", "lblSummary", "lblKind", "lblChip", "btnAction" };
                // A not-completed tour reads "Tour" and offers "Start".
                Assert.Equal(new[] { "Notes", "Write notes", "Tour", "Open a project", "Start" }, names.Select(n => Ui.Find<Control>(card, n).Text));
                Assert.Equal(Color.DarkOrange, Ui.Find<Control>(card, "lblChip").ForeColor);
                Assert.False(Ui.Find<Control>(card, "lblCompleted").Visible);

                // Ready and completed turns the chip from DarkOrange to SeaGreen, shows the
                // completion label and relabels the button "Replay".
                card.SetStatus("Ready", true, true);
                Assert.Equal(Color.SeaGreen, Ui.Find<Control>(card, "lblChip").ForeColor);
                Assert.True(Ui.Find<Control>(card, "lblCompleted").Visible);
                Assert.Equal("Replay", Ui.Find<Control>(card, "btnAction").Text);

                object raisedBy = null;
                // The sender is expected to be the card itself, so one handler can tell which card
                // was clicked.
                card.ActionClicked += (s, e) => raisedBy = s;
                Ui.Click(card, "btnAction");
                Assert.Same(card, raisedBy);
            }
        }

        [Fact]
        public void GuideCardOffersToOpenWithoutChipOrCompletion()
        {
            using (var form = new Form())
            {
                var card = new FaqCard();
                form.Controls.Add(card);
                form.Show();
                card.Bind(new FaqEntry("backup", FaqKind.Guide, "library", "Backup", null));
                // Even with ready and completed true, a guide card is expected to hide both the
                // chip and the completion label and to offer "Open".
                card.SetStatus(null, true, true);
                Ui.Pump();

                Assert.Equal("Guide", Ui.Find<Control>(card, "lblKind").Text);
                Assert.False(Ui.Find<Control>(card, "lblChip").Visible);
                Assert.False(Ui.Find<Control>(card, "lblCompleted").Visible);
                Assert.Equal("Open", Ui.Find<Control>(card, "btnAction").Text);
            }
        }

        [Fact]
        public void GuideDialogPagesThroughItsSteps()
        {
            // Definitions[0] is the Backup guide from the Guides fixture.
            GuideDefinition guide = LoadGuides(File("guides.json", Guides)).Definitions[0];
            using (var dialog = new GuideDialog(guide))
            {
                dialog.Show();
                Ui.Pump();
                // Reads the four texts in one fixed order, so each assertion compares a whole
                // snapshot of the page.
                string[] shown() => new[] { "lblStepTitle", "lblBody", "lblProgress", "btnNext" }.Select(n => Ui.Find<Control>(dialog, n).Text).ToArray();

                Assert.Equal("Backup", dialog.Text);
                Assert.Equal(new[] { "Where", "The data file", "1 / 3", "Next" }, shown());
                // Back is disabled on the first step.
                Assert.False(Ui.Find<Control>(dialog, "btnBack").Enabled);

                Ui.Click(dialog, "btnNext");
                Assert.Equal(new[] { "When", "Every day", "2 / 3", "Next" }, shown());
                Assert.True(Ui.Find<Control>(dialog, "btnBack").Enabled);
                // The picture stays hidden even on the step that names two.png.
                Assert.False(Ui.Find<Control>(dialog, "picStep").Visible);

                Ui.Click(dialog, "btnBack");
                Assert.Equal("1 / 3", Ui.Find<Control>(dialog, "lblProgress").Text);

                // From step 1, two Next clicks reach step 3, the last, where Next reads "Finish".
                Ui.Click(dialog, "btnNext");
                Ui.Click(dialog, "btnNext");
                Assert.Equal(new[] { "Restore", "Copy it back", "3 / 3", "Finish" }, shown());

                // Finish hides the dialog, and the using block disposes it.
                Ui.Click(dialog, "btnNext");
                Assert.False(dialog.Visible);
            }
        }
    }
}
