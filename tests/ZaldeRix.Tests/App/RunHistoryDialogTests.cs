/*
 * Checks the run-history dialog against a temporary database seeded with one entry of three steps
 * and two runs: an older Completed run with one step run, and a newer Running run with none. The
 * constructor builds that data, opens the dialog and pumps messages so both grids are filled
 * before any test reads them. Tests read grid cells as formatted strings through the DataGridView
 * that each GridControl hosts. They click cells by invoking that table's protected OnCellClick.
 * ModalAnswers answers the detail forms those clicks open, and a callback records each form's text
 * so it can be compared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.Forms.ScheduledPrompts;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class RunHistoryDialogTests : IDisposable
    {
        /// <summary>
        /// Expected timestamps are built with this pattern, so it must match the one the dialog
        /// formats its date cells with.
        /// </summary>
        private const string Format = "MM/dd/yyyy HH:mm:ss";

        /// <summary>
        /// Disposed last in Dispose, after the dialog that reads from it.
        /// </summary>
        private readonly TempDatabase db = new TempDatabase().AsDefault();
        private readonly ScheduledPromptRepository repository;
        private readonly ScheduledPrompt entry = new ScheduledPrompt { Id = Guid.NewGuid(), Name = "Nightly", TriggerKind = ScheduledTriggerKind.Crypt, CreatedAt = DateTime.UtcNow };
        private readonly ScheduledPromptStep[] steps;
        /// <summary>
        /// A fixed UTC instant, so every expected timestamp is derived from it rather than from the
        /// clock.
        /// </summary>
        private readonly DateTime day = new DateTime(2026, 5, 10, 22, 0, 0, DateTimeKind.Utc);
        private readonly ScheduledPromptRun older;
        private readonly RunHistoryDialog dialog;

        public RunHistoryDialogTests()
        {
            repository = new ScheduledPromptRepository(db.Factory);
            var project = new Project { Id = Guid.NewGuid(), GroupId = Guid.NewGuid(), Name = "Site", Path = "/src/site" };
            // The project is inserted before the steps so that step 0 resolves to a named project
            // with a path.
            new ProjectRepository(db.Factory).Insert(project);
            // Each step covers one project case the second test expects: step 0 points at the
            // inserted "Site" project, step 1 at an id never inserted (shown as "(deleted
            // project)"), and step 2 has no project (shown as "Online (pinned terminal)").
            steps = new[]
            {
                new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 0, ProjectId = project.Id, PromptText = "run the tests" },
                new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 1, ProjectId = Guid.NewGuid(), PromptText = "fix what failed" },
                new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 2, PromptText = "report" }
            };
            repository.Insert(entry, steps);
            // The older run has a finish time and a two-line Detail. The second test expects the
            // memo to show these lines joined by Environment.NewLine.
            older = new ScheduledPromptRun { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StartedAtUtc = day, FinishedAtUtc = day.AddMinutes(5), Outcome = ScheduledRunOutcome.Completed, Detail = "fired\nsent step 0" };
            repository.InsertRun(older);
            // Starts a day later, so it is listed first. It has no FinishedAtUtc, so its Finished
            // cell shows "-".
            repository.InsertRun(new ScheduledPromptRun { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StartedAtUtc = day.AddDays(1), Outcome = ScheduledRunOutcome.Running });
            // The only step run, for step 0 of the older run. Every step without a step run is
            // expected as "Pending" with "-" times.
            repository.InsertStepRun(new ScheduledPromptStepRun { Id = Guid.NewGuid(), RunId = older.Id, StepId = steps[0].Id, Status = ScheduledStepStatus.Completed, WhenSent = day.AddMinutes(1), WhenCompleted = day.AddMinutes(4), LastReplyText = "all green" });

            dialog = new RunHistoryDialog(repository, entry.Id);
            // Pumping after Show lets the grids load before any test reads them.
            dialog.Show();
            Ui.Pump();
        }

        public void Dispose()
        {
            dialog.Dispose();
            db.Dispose();
        }

        /// <summary>
        /// Converts UTC to the machine's local zone the same way the expected cells are, so the
        /// assertions do not depend on the time zone.
        /// </summary>
        private static string Local(DateTime utc) => utc.ToLocalTime().ToString(Format);

        /// <summary>
        /// Single throws unless the GridControl hosts exactly one DataGridView.
        /// </summary>
        private DataGridView Table(string grid) => Ui.Find<GridControl>(dialog, grid).Controls.OfType<DataGridView>().Single();

        /// <summary>The text cells of a grid, row by row, as shown.</summary>
        private string[][] Shown(string grid) => Table(grid).Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn is DataGridViewTextBoxColumn).Select(c => (string)c.FormattedValue).ToArray())
            .ToArray();

        /// <summary>
        /// OnCellClick is protected, so reflection calls it with the column's index looked up by
        /// name. Pumping afterwards lets the click's handlers finish before the test checks
        /// results.
        /// </summary>
        private void ClickCell(string grid, int row, string column)
        {
            DataGridView table = Table(grid);
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(table, new object[] { new DataGridViewCellEventArgs(table.Columns[column].Index, row) });
            Ui.Pump();
        }

        [Fact]
        public void RunsAreListedNewestFirstAndTheFocusedRunShowsItsSteps()
        {
            // Only text-box columns are compared. Runs have three text cells, with the Running run
            // (day+1) above the Completed one. The Running run has focus and no step runs, so all
            // three steps read Pending.
            Assert.Equal(new[]
            {
                new[] { Local(day.AddDays(1)), "-", "Running" },
                new[] { Local(day), Local(day.AddMinutes(5)), "Completed" }
            }, Shown("gridRuns"));
            Assert.Equal(new[] { "Initial", "Chain 1", "Chain 2" }, Shown("gridStepRuns").Select(r => r[0]));
            Assert.All(Shown("gridStepRuns"), r => Assert.Equal("Pending", r[1]));

            var runs = Ui.Field<GridView>(dialog, "gridViewRuns");
            // Handle 1 is the older Completed run. Its one step run fills row 0 with status and
            // both times.
            runs.FocusedRowHandle = 1;
            Ui.Pump();
            Assert.Equal(new[]
            {
                new[] { "Initial", "Completed", Local(day.AddMinutes(1)), Local(day.AddMinutes(4)) },
                new[] { "Chain 1", "Pending", "-", "-" },
                new[] { "Chain 2", "Pending", "-", "-" }
            }, Shown("gridStepRuns"));

            // Refresh re-reads the runs and keeps the focused one.
            repository.InsertRun(new ScheduledPromptRun { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StartedAtUtc = day.AddDays(2), Outcome = ScheduledRunOutcome.Failed });
            // The new Failed run starts at day+2, so after the refresh it sorts first and pushes
            // the older run from handle 1 to handle 2.
            Ui.Click(dialog, "btnRefresh");
            Assert.Equal(new[] { "Failed", "Running", "Completed" }, Shown("gridRuns").Select(r => r[2]));
            // Focus follows the same run to its new handle 2, not the old handle, so its step
            // still reads Completed.
            Assert.Equal(2, runs.FocusedRowHandle);
            Assert.Equal("Completed", Shown("gridStepRuns")[0][1]);
        }

        [Fact]
        public void TheDetailsCellsOpenTheStepAndRunDetails()
        {
            // Focuses the older run so the step grid shows its step run with reply text "all
            // green".
            Ui.Field<GridView>(dialog, "gridViewRuns").FocusedRowHandle = 1;
            Ui.Pump();
            // seen is expected to end with exactly four texts, in the order the forms opened.
            var seen = new List<string>();
            Action<Form> read = form =>
            {
                // Prompt detail forms give header, prompt and reply. Any other form is read as the
                // run details form with summary and detail. Setting DialogResult closes the modal
                // so the next click can proceed.
                seen.Add(form is PromptDetailsDialog
                    ? string.Join(" | ", form.Text, Ui.Find<LabelControl>(form, "lblHeader").Text, Ui.Find<MemoEdit>(form, "txtPrompt").Text, Ui.Find<MemoEdit>(form, "txtReply").Text)
                    : string.Join(" | ", form.Text, Ui.Find<LabelControl>(form, "lblSummary").Text, Ui.Find<MemoEdit>(form, "txtDetail").Text));
                form.DialogResult = DialogResult.OK;
            };
            using (new ModalAnswers(read, read, read, read))
            {
                ClickCell("gridStepRuns", 0, "colPromptLabel");
                for (int i = 0; i < 3; i++)
                    ClickCell("gridStepRuns", i, "colDetails");
                ClickCell("gridRuns", 1, "colRunDetail");
            }
            Assert.Equal(new[]
            {
                "Initial | Project: Site   (/src/site) | run the tests | all green",
                "Chain 1 | Project: (deleted project)   (-) | fix what failed | ",
                "Chain 2 | Project: Online (pinned terminal)   (-) | report | ",
                "Run details | Started: " + Local(day) + "   ·   Finished: " + Local(day.AddMinutes(5)) + "   ·   Outcome: Completed | fired" + Environment.NewLine + "sent step 0"
            }, seen);
        }
    }
}
