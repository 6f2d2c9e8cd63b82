/*
 * Checks the tours and guides embedded in the app: that their catalogs load without problems, that
 * the FAQ document lists and filters them, and that tours run step by step over a live main
 * window. Each test gets one MainWindow, disposed by Dispose after any running tour has been
 * stopped. Tests reach the tour system through main.Form.Tours and read its private _runner and
 * _popover fields by name. A tour is advanced with Next, and its progress is read from the
 * runner's State and from its View's step number and target.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.Forms.Faq;
using ZaldeRix.App.Guides;
using ZaldeRix.App.Tours;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Guides;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Tours;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>The tours and guides that ship, listed in the FAQ and run over the main window.</summary>
    public class ShippedToursTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own main window.
        /// </summary>
        private readonly MainWindow main = new MainWindow();

        public void Dispose()
        {
            // A tour still running after a failed assert is stopped before the window goes away;
            // Tours may still be null, hence ?.
            main.Form.Tours?.Stop();
            main.Dispose();
        }

        private FaqDocument OpenFaq()
        {
            // Tours can be null just after the window opens, so the test waits for it before
            // opening the FAQ.
            Ui.WaitUntil(() => main.Form.Tours != null);
            Ui.Invoke(main.Form, "navFaq_Click", null, EventArgs.Empty);
            // The FAQ opens as a new document in tabbedView1, and the last document is taken as
            // the one just added.
            return (FaqDocument)Ui.Field<TabbedView>(main.Form, "tabbedView1").Documents.Last().Control;
        }

        private static FaqCard Card(FaqDocument faq, string title)
        {
            // A card is matched by its title label; Single fails if no card, or more than one,
            // carries that title.
            return Ui.Descendants(faq).OfType<FaqCard>().Single(c => Ui.Find<LabelControl>(c, "lblTitle").Text == title);
        }

        /// <summary>Clicks the tour popover's Next (or Finish) button and lets the tour follow.</summary>
        private void Next()
        {
            var popover = Ui.Field<Form>(main.Form.Tours, "_popover");
            // The popover may not be visible yet when a step changes, so the click waits for it;
            // the Pump afterwards lets the tour react to the click.
            Ui.WaitUntil(() => popover.Visible);
            Ui.Field<SimpleButton>(popover, "nextButton").PerformClick();
            Ui.Pump(50);
        }

        /// <summary>
        /// Read from the runner on each use, so it always reflects the current step.
        /// </summary>
        private TourState State => Ui.Field<TourRunner>(main.Form.Tours, "_runner").State;

        [Fact]
        public void EveryShippedTourAndGuideLoads()
        {
            TourCatalog tours = TourCatalogLoader.LoadEmbedded(TourBindings.CreateDefault());
            // The guide loader is given the ids of the loaded tours, and FaqService, built from
            // both catalogs, must also report no problems.
            GuideCatalog guides = GuideCatalogLoader.LoadEmbedded(tours.Definitions.Select(d => d.Id));

            Assert.Empty(tours.Problems);
            Assert.Empty(guides.Problems);
            // Exactly three tours and two guides ship, in this order.
            Assert.Equal(new[] { "welcome", "speed-dial", "project-notes" }, tours.Definitions.Select(d => d.Id));
            Assert.Equal(new[] { "claude-hooks", "schedule-prompts" }, guides.Definitions.Select(d => d.Id));
            // Every image that a guide step names must load through LoadImage.
            foreach (string image in guides.Definitions.SelectMany(g => g.Steps).Where(s => s.Image != null).Select(s => s.Image))
                Assert.NotNull(GuideCatalogLoader.LoadImage(image));
            Assert.Empty(new FaqService(tours, guides, () => null).Problems);
        }

        [Fact]
        public void TheFaqListsTheEntriesByCategoryAndFiltersThem()
        {
            FaqDocument faq = OpenFaq();

            // Direct children of the flow panels are either cards, read by their title label, or
            // other controls read by Text, so this one sequence checks headers and entries
            // together in display order.
            Assert.Equal(new[] { "Functions", "Find your way around", "Notes of a project", "Schedule prompts", "Library", "The Speed Dial", "Settings", "How ZaldeRix follows Claude Code" },
                Ui.Descendants(faq).Where(c => c.Parent is FlowLayoutPanel).Select(c => c is FaqCard ? Ui.Find<LabelControl>(c, "lblTitle").Text : c.Text));

            // The filter does not apply at once, so the test polls until a single card is left.
            Ui.Find<WaitTextBox>(faq, "txtSearch").Text = "speed";
            Ui.WaitUntil(() => Ui.Descendants(faq).OfType<FaqCard>().Count() == 1);
            Assert.Equal("The Speed Dial", Ui.Find<LabelControl>(Ui.Descendants(faq).OfType<FaqCard>().Single(), "lblTitle").Text);
        }

        [Fact]
        public void AGuideOpensFromTheFaqAndPagesThroughItsSteps()
        {
            FaqDocument faq = OpenFaq();
            var pages = new System.Collections.Generic.List<string>();

            // The one modal answer records progress and step title for each of three steps,
            // clicking Next after each, the last included.
            using (var answers = new ModalAnswers(dialog =>
            {
                for (int i = 0; i < 3; i++)
                {
                    pages.Add(Ui.Find<LabelControl>(dialog, "lblProgress").Text + " " + Ui.Find<LabelControl>(dialog, "lblStepTitle").Text);
                    Ui.Click(dialog, "btnNext");
                }
            }))
            {
                Ui.Click(Card(faq, "How ZaldeRix follows Claude Code"), "btnAction");
                // The guide opens as a single modal captioned with the card's title.
                Assert.Equal(new[] { "How ZaldeRix follows Claude Code" }, answers.Captions);
            }

            // Each line is the progress label followed by the step title, from 1 / 3 through 3 /
            // 3.
            Assert.Equal(new[] { "1 / 3 The hooks", "2 / 3 The relay", "3 / 3 What you see" }, pages);
        }

        [Fact]
        public void ToursStartedFromTheFaqOrTheSwitchRunToTheirEndOverTheMainWindowAndAreShownCompleted()
        {
            FaqDocument faq = OpenFaq();
            // welcome runs five steps and speed-dial three; the first is started from its FAQ
            // card, the second directly through Tours.Start.
            foreach (var (title, id, steps) in new[] { ("Find your way around", "welcome", 5), ("The Speed Dial", "speed-dial", 3) })
            {
                if (id == "welcome")
                {
                    Ui.Click(Card(faq, title), "btnAction");
                }
                else
                {
                    // As --start-tour does once the window is shown; the Speed Dial is the tab in front.
                    Ui.Field<TabbedView>(main.Form, "tabbedView1").ActivateDocument(Ui.Field<TabbedView>(main.Form, "tabbedView1").Documents.First().Control);
                    Assert.True(main.Form.Tours.Start(id));
                }
                Assert.True(main.Form.Tours.IsRunning);
                // At each step the runner must be showing the expected step number with a resolved
                // target before Next moves on; after the last Next the tour is Completed and its
                // id is stored in CompletedTours.
                for (int step = 1; step <= steps; step++)
                {
                    Assert.Equal(TourState.ShowingStep, State);
                    Assert.Equal(step, Ui.Field<TourRunner>(main.Form.Tours, "_runner").View.StepNumber);
                    Assert.NotNull(Ui.Field<TourRunner>(main.Form.Tours, "_runner").View.Target);
                    Next();
                }
                Assert.Equal(TourState.Completed, State);
                Assert.Contains(id, Program.CurrentSettings().CompletedTours);
            }

            // Back on the FAQ, the completed tour's card shows its completed label, while Notes of
            // a project, which never ran, does not.
            Ui.Field<TabbedView>(main.Form, "tabbedView1").ActivateDocument(faq);
            Ui.WaitUntil(() => Ui.Find<LabelControl>(Card(faq, "Find your way around"), "lblCompleted").Visible);
            Assert.False(Ui.Find<LabelControl>(Card(faq, "Notes of a project"), "lblCompleted").Visible);
        }

        [Fact]
        public void ATourWaitsOnItsRemedyUntilAProjectIsActiveAndFollowsTheClicks()
        {
            // A group and a project are created through ProjectManagerService, using the test
            // database folder as the project path, but no project is made current.
            var service = new ProjectManagerService(new GroupRepository(main.Database.Factory), new ProjectRepository(main.Database.Factory));
            Project site = service.AddProject("Site", service.AddGroup("Work", null, null).Id, main.Database.Folder);
            Ui.WaitUntil(() => main.Form.Tours != null);

            // Starting project-notes with no current project raises one modal, answered OK, and
            // the tour enters Remedy.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.OK)))
            {
                Assert.True(main.Form.Tours.Start("project-notes"));
                Ui.WaitUntil(() => State == TourState.Remedy);
                Assert.Single(answers.Captions);
            }
            // After a pause the tour is still in Remedy; it does not move on by itself.
            Ui.Pump(700);
            Assert.Equal(TourState.Remedy, State);

            // Making the project current is what moves the tour on to showing a step.
            Program.SetCurrentProject(site);
            Ui.WaitUntil(() => State == TourState.ShowingStep);
            // Opening Project Notes from the navigation takes the tour to step 2; two Next clicks
            // then finish it.
            Ui.Invoke(main.Form, "navProjectNotes_Click", null, EventArgs.Empty);
            Ui.WaitUntil(() => Ui.Field<TourRunner>(main.Form.Tours, "_runner").View.StepNumber == 2);
            Next();
            Next();
            Assert.Equal(TourState.Completed, State);
        }
    }
}
