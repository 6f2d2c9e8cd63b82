/*
 * Drives scheduled prompt entries end to end through a real main window and its AliveScheduler.
 * Entries are created in the entry editor of the scheduled-prompts document, in a terminal's
 * schedule form, or inserted straight into the repository. Modal editors and confirmations are
 * answered by ModalAnswers callbacks that must be registered before the click that opens them.
 * Each test subscribes to EntryRunCompleted before creating or starting its entry. It then waits
 * for that event or polls the repository for status. Runs, step runs and prompt history are read
 * back through repositories that use the window's own factory, so they see what the scheduler
 * wrote.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.Forms.EnhancedTerminal;
using ZaldeRix.App.Forms.ScheduledPrompts;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>Scheduled entries made in their screens and run by the main window's AliveSchedulerService.</summary>
    public class ScheduledPromptsTests : IDisposable
    {
        /// <summary>
        /// Disposed in Dispose. xUnit builds a new class instance for each test, so each test gets
        /// its own window.
        /// </summary>
        private readonly ProjectWindow main = new ProjectWindow();
        private readonly ScheduledPromptRepository repository;

        public ScheduledPromptsTests()
        {
            // Uses the window's factory so the test reads the same data the scheduler writes.
            repository = new ScheduledPromptRepository(main.Factory);
        }

        private Project project => main.Project;

        public void Dispose()
        {
            main.Dispose();
        }

        /// <summary>
        /// Calls the navigation handler by name and takes the last tab. The cast throws if the
        /// newest tab is not a scheduled-prompts document.
        /// </summary>
        private ScheduledPromptsDocument OpenDocument()
        {
            Ui.Invoke(main.Form, "navScheduledPrompts_Click", null, EventArgs.Empty);
            return (ScheduledPromptsDocument)Ui.Field<TabbedView>(main.Form, "tabbedView1").Documents.Last().Control;
        }

        /// <summary>Fills the entry editor: due now, one step a card, each on the project.</summary>
        private Action<Form> NewEntry(string name, bool crypt, params string[] prompts) => form =>
        {
            // Setting the date to today and the time to now makes the entry due at once.
            Ui.Find<TextEdit>(form, "txtName").Text = name;
            Ui.Find<CheckEdit>(form, crypt ? "radCrypt" : "radAlive").Checked = true;
            DateTime now = DateTime.Now;
            Ui.Find<DateEdit>(form, "dateScheduled").DateTime = now.Date;
            Ui.Find<TimeEdit>(form, "timeScheduled").Time = now;
            for (int i = 0; i < prompts.Length; i++)
            {
                // The private card list is read by reflection. For each prompt after the first,
                // Add Below on the previous card creates card i before it is filled. Every card,
                // including the first, gets the project, an Idle gate and a one-second dwell.
                var cards = Ui.Field<System.Collections.Generic.List<StepCardControl>>(form, "_cards");
                if (i > 0)
                    Ui.Click(cards[i - 1], "btnAddBelow");
                cards[i].ProjectIdValue = project.Id;
                cards[i].PromptTextValue = prompts[i];
                cards[i].GateStatusValue = TerminalStatus.Idle;
                cards[i].DwellSecondsValue = 1;
            }
            Ui.Click(form, "btnOk");
        };

        /// <summary>
        /// Single asserts that exactly one terminal document exists. The wait ensures its session
        /// is alive before anything is scheduled from it.
        /// </summary>
        private EnhancedTerminalDocument OpenTerminal()
        {
            Ui.Invoke(main.Form, "navEnhancedTerminal_Click", null, EventArgs.Empty);
            EnhancedTerminalDocument terminal = main.Form.EnhancedTerminalDocuments.Single();
            Ui.WaitUntil(() => terminal.IsSessionAlive);
            return terminal;
        }

        /// <summary>Schedules the prompts from the terminal, due now; each later step gated on Idle for the dwell, or left without a gate.</summary>
        private void ScheduleNowFrom(EnhancedTerminalDocument terminal, int? dwellSeconds, params string[] prompts)
        {
            // The answer is registered before btnSchedulePrompt is clicked, so it fills the
            // schedule form that click opens.
            using (new ModalAnswers(form =>
            {
                Ui.Find<CheckEdit>(form, "radWhenSpecific").Checked = true;
                Ui.Find<DateEdit>(form, "dateAt").DateTime = DateTime.Now.Date;
                Ui.Find<TimeEdit>(form, "timeAt").Time = DateTime.Now;
                var cards = Ui.Field<System.Collections.Generic.List<StepCardControl>>(form, "_cards");
                for (int i = 0; i < prompts.Length; i++)
                {
                    if (i > 0)
                    {
                        Ui.Click(cards[i - 1], "btnAddBelow");
                    }
                    // The first step never gets a gate. With a dwell, later steps wait for Idle
                    // for that many seconds. With null, they keep no gate, which the ungated-step
                    // test checks through GateStatus.
                    if (i > 0 && dwellSeconds.HasValue)
                    {
                        cards[i].GateStatusValue = TerminalStatus.Idle;
                        cards[i].DwellSecondsValue = dwellSeconds;
                    }
                    cards[i].PromptTextValue = prompts[i];
                }
                Ui.Click(form, "btnOk");
            }))
            {
                Ui.Click(terminal, "btnSchedulePrompt");
            }
        }

        /// <summary>
        /// Single throws if no entry, or more than one entry, has the name.
        /// </summary>
        private ScheduledPrompt Created(string name) => repository.GetAll().Single(e => e.Name == name);

        [Fact]
        public void ATwoStepEntryRunsWhenDueInAChainTerminalAndItsHistoryShowsTheSteps()
        {
            ScheduledPromptsDocument document = OpenDocument();
            Guid? completed = null;
            // Subscribed before the entry is created, so a run that finishes quickly still sets
            // completed.
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;

            using (new ModalAnswers(NewEntry("nightly", false, "first task", "second task")))
                Ui.Click(document, "btnNew");

            ScheduledPrompt entry = Created("nightly");
            // The longer wait bound leaves room for a chain terminal to start and both steps to
            // finish.
            Ui.WaitUntil(() => completed == entry.Id, 90000);
            Assert.Equal(ScheduledEntryStatus.Completed, repository.GetById(entry.Id).Status);
            ScheduledPromptRun run = repository.GetRuns(entry.Id).Single();
            Assert.Equal(ScheduledRunOutcome.Completed, run.Outcome);
            Assert.Equal(2, repository.GetStepRuns(run.Id).Count(s => s.Status == ScheduledStepStatus.Completed));
            // The run opened a chain terminal of its own, the only terminal document, bound to the
            // steps' project.
            EnhancedTerminalDocument chain = main.Form.EnhancedTerminalDocuments.Single();
            Assert.Equal(project.Id, chain.BoundProjectId);
            // History lists "second task" before "first task", the reverse of the order the steps
            // were sent.
            Assert.Equal(new[] { "second task", "first task" }, new PromptHistoryRepository(main.Factory).Search(project.Id).Select(h => h.PromptText));

            // The history dialog's step grid must hold two rows. Assert.Single on Captions shows
            // the click opened exactly one modal.
            Ui.Field<TabbedView>(main.Form, "tabbedView1").ActivateDocument(document);
            Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(document, "gridViewEntries").FocusedRowHandle = 0;
            using (var answers = new ModalAnswers(form =>
            {
                var steps = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(form, "gridViewStepRuns");
                Assert.Equal(2, steps.RowCount);
                form.DialogResult = DialogResult.OK;
            }))
            {
                Ui.Click(document, "btnRunHistory");
                Assert.Single(answers.Captions);
            }
        }

        [Fact]
        public void RunNowStartsAnEntryAndCancellingItClosesTheRunOut()
        {
            ScheduledPromptsDocument document = OpenDocument();
            // Due a day ahead, so only Run Now can start it. It is inserted straight into the
            // repository, so Refresh is needed before the grid lists it.
            var entry = new ScheduledPrompt { Id = Guid.NewGuid(), TriggerKind = ScheduledTriggerKind.Alive, Name = "later", Status = ScheduledEntryStatus.Scheduled, ScheduledAtUtc = DateTime.UtcNow.AddDays(1), CreatedAt = DateTime.UtcNow };
            repository.Insert(entry, new[] { new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, ProjectId = project.Id, PromptText = "go" } });
            Ui.Click(document, "btnRefresh");
            Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(document, "gridViewEntries").FocusedRowHandle = 0;
            Guid? completed = null;
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;

            Ui.Click(document, "btnRunNow");
            // Fired with a Running run means the run is in progress when the cancel is clicked.
            Ui.WaitUntil(() => repository.GetById(entry.Id).Status == ScheduledEntryStatus.Fired);
            Assert.Equal(ScheduledRunOutcome.Running, repository.GetRuns(entry.Id).Single().Outcome);
            Ui.Field<TabbedView>(main.Form, "tabbedView1").ActivateDocument(document);
            Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(document, "gridViewEntries").FocusedRowHandle = 0;
            // Answers Yes to the cancel confirmation, the single modal asserted below.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
            {
                Ui.Click(document, "btnCancelEntry");
                Assert.Single(answers.Captions);
            }

            Ui.WaitUntil(() => completed == entry.Id);
            // After cancelling, the entry itself is gone, but its run is kept, marked Failed with
            // a detail ending in "cancelled".
            Assert.Null(repository.GetById(entry.Id));
            ScheduledPromptRun run = repository.GetRuns(entry.Id).Single();
            Assert.Equal(ScheduledRunOutcome.Failed, run.Outcome);
            Assert.EndsWith("cancelled", run.Detail);
        }

        [Fact]
        public void AnEntryEditedWhileItRunsStaysScheduledAndRunsAtItsNewTime()
        {
            ScheduledPromptsDocument document = OpenDocument();
            Guid? completed = null;
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;
            using (new ModalAnswers(NewEntry("edited", false, "go")))
                Ui.Click(document, "btnNew");
            ScheduledPrompt entry = Created("edited");
            // Waiting for Fired makes the edit land while the run is in progress.
            Ui.WaitUntil(() => repository.GetById(entry.Id).Status == ScheduledEntryStatus.Fired);

            // Edited while its chain terminal starts: the run is cancelled and the entry moved a few seconds ahead.
            DateTime later = DateTime.Now.AddSeconds(5);
            Ui.Field<TabbedView>(main.Form, "tabbedView1").ActivateDocument(document);
            Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(document, "gridViewEntries").FocusedRowHandle = 0;
            using (new ModalAnswers(form =>
            {
                Ui.Find<DateEdit>(form, "dateScheduled").DateTime = later.Date;
                Ui.Find<TimeEdit>(form, "timeScheduled").Time = later;
                Ui.Click(form, "btnOk");
            }))
            {
                Ui.Click(document, "btnEdit");
            }

            // This completion is the first run, cancelled by the edit. The entry is Scheduled
            // again at the new time, within a one-second tolerance compared in UTC.
            Ui.WaitUntil(() => completed == entry.Id);
            ScheduledPrompt edited = repository.GetById(entry.Id);
            Assert.Equal(ScheduledEntryStatus.Scheduled, edited.Status);
            Assert.Equal(later.ToUniversalTime(), edited.ScheduledAtUtc.Value, TimeSpan.FromSeconds(1));
            // The entry then runs again at its new time, leaving one Completed and one Failed run.
            // Sorting by outcome makes the check independent of the order GetRuns returns.
            Ui.WaitUntil(() => repository.GetById(entry.Id).Status == ScheduledEntryStatus.Completed, 60000);
            Assert.Equal(new[] { ScheduledRunOutcome.Completed, ScheduledRunOutcome.Failed }, repository.GetRuns(entry.Id).Select(r => r.Outcome).OrderBy(o => o).ToArray());
        }

        [Fact]
        public void AnOnlineEntryRunsInTheTerminalItWasScheduledFrom()
        {
            EnhancedTerminalDocument terminal = OpenTerminal();
            Guid? completed = null;
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;
            // The single prompt gets no gate, since gates apply only after the first step, so a
            // dwell of 0 has no effect here.
            ScheduleNowFrom(terminal, 0, "check the logs");

            ScheduledPrompt entry = repository.GetAll().Single();
            // Scheduling from a terminal makes an Online entry tied to that terminal's session id.
            Assert.Equal((ScheduledTriggerKind.Online, terminal.SessionId), (entry.TriggerKind, entry.OnlineTerminalSessionId));
            Ui.WaitUntil(() => completed == entry.Id, 60000);
            Assert.Equal(ScheduledRunOutcome.Completed, repository.GetRuns(entry.Id).Single().Outcome);
            // No chain terminal was opened: the prompt was sent in the terminal it was scheduled
            // from. History records it with Source Scheduled and that session id, and the step
            // run's reply contains the prompt text.
            Assert.Single(main.Form.EnhancedTerminalDocuments);
            PromptHistoryEntry sent = new PromptHistoryRepository(main.Factory).Search(project.Id).Single();
            Assert.Equal(("check the logs", PromptSource.Scheduled, terminal.SessionId), (sent.PromptText, sent.Source, sent.TerminalSessionId));
            Assert.Contains("You said: check the logs", repository.GetStepRuns(repository.GetRuns(entry.Id).Single().Id).Single().LastReplyText);
        }

        [Fact]
        public void ALaterStepWithoutAGateIsSentOnceThePreviousOneEnds()
        {
            EnhancedTerminalDocument terminal = OpenTerminal();
            Guid? completed = null;
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;
            ScheduleNowFrom(terminal, null, "first", "second");

            ScheduledPrompt entry = repository.GetAll().Single();
            // Step 1 was left without a gate, yet it is still sent after step 0, as the
            // newest-first history order shows.
            Assert.Null(repository.GetSteps(entry.Id)[1].GateStatus);
            Ui.WaitUntil(() => completed == entry.Id, 60000);
            Assert.Equal(ScheduledRunOutcome.Completed, repository.GetRuns(entry.Id).Single().Outcome);
            Assert.Equal(new[] { "second", "first" }, new PromptHistoryRepository(main.Factory).Search(project.Id).Select(h => h.PromptText));
        }

        [Fact]
        public void ARunCancelledAtAStepGateStaysFailedAfterItsDwellWouldHaveEnded()
        {
            EnhancedTerminalDocument terminal = OpenTerminal();
            Guid? completed = null;
            main.Form.AliveScheduler.EntryRunCompleted += (s, id) => completed = id;
            // An eight-second dwell keeps the run waiting at step 1's gate long enough to cancel
            // it there.
            ScheduleNowFrom(terminal, 8, "first", "second");

            ScheduledPrompt entry = repository.GetAll().Single();
            // The run's Detail contains "of dwell left" while it waits at the gate, which is the
            // point the cancel must hit.
            Ui.WaitUntil(() => repository.GetRuns(entry.Id).SingleOrDefault()?.Detail?.Contains("of dwell left") == true, 60000);
            ScheduledPromptsDocument document = OpenDocument();
            Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(document, "gridViewEntries").FocusedRowHandle = 0;
            using (new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
                Ui.Click(document, "btnCancelEntry");
            Ui.WaitUntil(() => completed == entry.Id);

            // Pumps for a while after the cancel so any work still tied to the dwell gets to run.
            // The run must still be Failed and finished, with a detail ending in "cancelled".
            Ui.Pump(5000);
            ScheduledPromptRun run = repository.GetRuns(entry.Id).Single();
            Assert.Equal(ScheduledRunOutcome.Failed, run.Outcome);
            Assert.NotNull(run.FinishedAtUtc);
            Assert.EndsWith("cancelled", run.Detail);
        }

        [Fact]
        public void ACryptEntryIsRegisteredAndItsSwitchQueuesAnAliveCopyThenExits()
        {
            ScheduledPromptsDocument document = OpenDocument();
            using (new ModalAnswers(NewEntry("weekly", true, "report")))
                Ui.Click(document, "btnNew");
            ScheduledPrompt crypt = Created("weekly");
            // A Crypt entry goes to SystemReady. schtasks /Query exits with 0 only when a task
            // with the given name exists.
            Assert.Equal(ScheduledEntryStatus.SystemReady, crypt.Status);
            Assert.Equal(0, RunSchtasks("/Query /TN ZaldeRix_" + crypt.Id));

            // A second launch with the switch forwards it to the running program (Program.Main's wiring).
            var primary = new SingleInstanceCoordinator();
            Assert.True(primary.TryBecomePrimary());
            primary.StartPipeServer(forwarded => main.Form.BeginInvoke(new Action(() => main.Form.HandleForwardedLaunch(forwarded))));
            // The second coordinator cannot become primary and forwards the switch with the entry
            // id to the first.
            var second = new SingleInstanceCoordinator();
            Assert.False(second.TryBecomePrimary());
            second.ForwardToPrimaryAndExit("--run-scheduled " + crypt.Id);

            // The switch creates an Alive copy in Pending status, linked by ParentPromptId, with
            // the same step. It also marks the Crypt entry Completed and removes its task, so the
            // query then fails.
            Ui.WaitUntil(() => repository.GetAll().Any(e => e.ParentPromptId == crypt.Id));
            ScheduledPrompt copy = repository.GetAll().Single(e => e.ParentPromptId == crypt.Id);
            Assert.Equal((ScheduledTriggerKind.Alive, ScheduledEntryStatus.Pending), (copy.TriggerKind, copy.Status));
            Assert.Equal("report", repository.GetSteps(copy.Id).Single().PromptText);
            Assert.Equal(ScheduledEntryStatus.Completed, repository.GetById(crypt.Id).Status);
            Assert.NotEqual(0, RunSchtasks("/Query /TN ZaldeRix_" + crypt.Id));

            // Launched by the task with the switch, the program runs the copy and then exits, asking
            // first about the chain terminal the run left open.
            main.Form.RunScheduledEntryThenMaybeExit(crypt.Id, true);
            ScheduledPrompt copy2 = repository.GetAll().Single(e => e.ParentPromptId == crypt.Id && e.Id != copy.Id);
            main.Form.AliveScheduler.RunNow(copy2.Id);
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
            {
                Ui.WaitUntil(() => main.Form.IsDisposed, 60000);
                Assert.Equal(new[] { "Live Agent Sessions" }, answers.Captions);
            }
            Assert.Equal(ScheduledEntryStatus.Completed, repository.GetById(copy2.Id).Status);
        }

        private static int RunSchtasks(string arguments)
        {
            // Standard output is read to its end before WaitForExit, so the child never blocks on
            // a full output pipe while the test waits for it to exit.
            using (var process = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("schtasks", arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true }))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
    }
}
