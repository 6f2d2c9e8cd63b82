/*
 * Exercises the SQLite repositories and the cross-repository search against a fresh database file
 * per test, since xUnit builds a new instance of the class, and so a new TempDatabase and new
 * project ids, for every test method. Each test writes rows through one repository, reads them
 * back through the query methods, and asserts on ids, order and round-tripped fields. Repositories
 * share only the connection factory, so rows written by one, such as notes and tag links, are
 * visible to the others, such as TagRepository counts and SearcherService.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZaldeRix.Core.Localization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Search;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.Data
{
    public class RepositoryTests : IDisposable
    {
        /// <summary>
        /// Disposed in Dispose, which deletes the database folder after each test.
        /// </summary>
        private readonly TempDatabase db = new TempDatabase();
        private readonly Guid projectId = Guid.NewGuid();
        /// <summary>
        /// Never inserted as a Project, so rows under it test that search still returns entries
        /// whose project is unknown to ProjectRepository.
        /// </summary>
        private readonly Guid otherProjectId = Guid.NewGuid();

        public void Dispose()
        {
            db.Dispose();
        }

        /// <summary>
        /// Inserts a note whose HTML body is the plain body wrapped in a paragraph and whose
        /// UpdatedAt equals CreatedAt, and returns it so tests can compare ids.
        /// </summary>
        private Note AddNote(NoteRepository notes, Guid project, string title, string body, DateTime created)
        {
            var note = new Note { Id = Guid.NewGuid(), ProjectId = project, Title = title, BodyPlainText = body, BodyHtml = "<p>" + body + "</p>", CreatedAt = created, UpdatedAt = created };
            notes.Insert(note);
            return note;
        }

        [Fact]
        public void NotesAndPromptsAreFoundByEveryFilter()
        {
            var notes = new NoteRepository(db.Factory);
            var tags = new TagRepository(db.Factory);
            var history = new PromptHistoryRepository(db.Factory);
            var projects = new ProjectRepository(db.Factory);
            projects.Insert(new Project { Id = projectId, GroupId = Guid.NewGuid(), Name = "Site", Path = "" });
            // Fixed noon timestamp so that day.Date filters fall cleanly on, before or after the
            // created and sent times below.
            var day = new DateTime(2026, 5, 10, 12, 0, 0);

            Note early = AddNote(notes, projectId, "Deploy plan", "ship it", day.AddDays(-3));
            Note same = AddNote(notes, projectId, "Bug list", "fix the deploy", day);
            Note late = AddNote(notes, otherProjectId, "Ideas", "later", day.AddDays(2));
            Tag urgent = tags.GetOrCreate("urgent");
            // The tag id is passed twice, and the tag filter below still expects the note exactly
            // once.
            notes.ReplaceTags(same.Id, new[] { urgent.Id, urgent.Id });
            notes.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = late.Id, FileName = "a.md", StoredPath = "/a.md", AddedAt = day });
            history.Insert(new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = projectId, PromptText = "deploy now", Source = PromptSource.Send, SentAt = day.AddDays(-1) });
            history.Insert(new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = otherProjectId, PromptText = "other", Source = PromptSource.Scheduled, SentAt = day, DurationMs = 1500, TerminalSessionId = Guid.NewGuid() });

            // Projects search results to ids so whole sequences, including their order, can be
            // compared.
            IEnumerable<Guid> Ids(SearchFilter filter) => notes.Search(filter).Select(n => n.Id);
            // "Deploy plan" matches by title and "fix the deploy" by body, so matching ignores
            // case and covers both fields; the newer note (day) comes before the older (day minus
            // 3), and "Ideas" has no match.
            Assert.Equal(new[] { same.Id, early.Id }, Ids(new SearchFilter { Keyword = "deploy" }));
            Assert.Equal(new[] { same.Id }, Ids(new SearchFilter { TagIds = new[] { urgent.Id } }));
            Assert.Equal(new[] { late.Id }, Ids(new SearchFilter { HasAttachments = true }));
            // False is a real filter, not "no filter": it drops the one note with an attachment
            // rather than returning all three.
            Assert.Equal(new[] { same.Id, early.Id }, Ids(new SearchFilter { HasAttachments = false }));
            // On compares by calendar day: same is created at noon of day.Date, early three days
            // before, late two days after, so each date kind selects exactly one note.
            Assert.Equal(new[] { same.Id }, Ids(new SearchFilter { DateKind = DateFilterKind.On, Date = day.Date }));
            Assert.Equal(new[] { early.Id }, Ids(new SearchFilter { DateKind = DateFilterKind.Before, Date = day.Date }));
            Assert.Equal(new[] { late.Id }, Ids(new SearchFilter { DateKind = DateFilterKind.After, Date = day.Date }));
            // The project filter excludes late, which belongs to otherProjectId.
            Assert.Equal(new[] { same.Id, early.Id }, Ids(new SearchFilter { ProjectId = projectId }));

            Assert.Single(history.Search(projectId));
            Assert.Equal(2, history.Search().Count);
            // Keyword "DEPLOY" finds "deploy now", so prompt search also ignores case; null skips
            // the project filter.
            Assert.Equal("deploy now", history.Search(null, "DEPLOY").Single().PromptText);
            // "other" was sent at day and "deploy now" at day minus 1, so On and Before each
            // select one entry and After selects none.
            Assert.Equal("other", history.Search(null, null, DateFilterKind.On, day.Date).Single().PromptText);
            Assert.Equal("deploy now", history.Search(null, null, DateFilterKind.Before, day.Date).Single().PromptText);
            Assert.Empty(history.Search(null, null, DateFilterKind.After, day.Date));
            PromptHistoryEntry other = history.Search(otherProjectId).Single();
            // Checks that the nullable duration and the Scheduled source survive the round trip.
            Assert.Equal((1500, PromptSource.Scheduled), (other.DurationMs.Value, other.Source));

            var searcher = new SearcherService(notes, history, projects);
            IReadOnlyList<SearchResultRow> rows = searcher.Search(new SearchFilter { Keyword = "deploy" });
            // Notes and prompts are merged by date, newest first: same (day), the prompt "deploy
            // now" (day minus 1), then early (day minus 3).
            Assert.Equal(new[] { SearchResultType.Note, SearchResultType.Prompt, SearchResultType.Note }, rows.Select(r => r.Type).ToArray());
            // The project name is resolved through ProjectRepository from the row's project id.
            Assert.Equal("Site", rows[0].ProjectName);
            Assert.All(searcher.Search(new SearchFilter { TagIds = new[] { urgent.Id } }), r => Assert.Equal(SearchResultType.Note, r.Type));
            // With notes excluded and no other filter, only the two prompt entries remain.
            Assert.Equal(2, searcher.Search(new SearchFilter { IncludeNotes = false }).Count);

            // Removes every history entry in one call, using the ids from an unfiltered search.
            history.DeleteMany(history.Search().Select(h => h.Id).ToList());
            Assert.Empty(history.Search());
        }

        [Fact]
        public void TagsCountTheirNotesRefuseDuplicateNamesAndDelete()
        {
            var notes = new NoteRepository(db.Factory);
            var tags = new TagRepository(db.Factory);
            Note note = AddNote(notes, projectId, "N", "b", DateTime.Now);
            Tag a = tags.GetOrCreate("alpha");
            Tag b = tags.GetOrCreate("beta");
            // Asking again for an existing name returns the same tag instead of creating one.
            Assert.Equal(a.Id, tags.GetOrCreate("alpha").Id);
            notes.ReplaceTags(note.Id, new[] { a.Id, b.Id });
            // ReplaceTags sets the full list, so beta is unlinked here rather than kept.
            notes.ReplaceTags(note.Id, new[] { a.Id });

            // Unused tags are still listed, with a count of zero; alpha has its one note.
            Assert.Equal(new[] { (a.Id, 1), (b.Id, 0) }, tags.GetAllWithUsageCounts().Select(t => (t.Id, t.NoteCount)));
            // Renaming onto a name already taken throws with a localizable error code instead of
            // creating a duplicate.
            var error = Assert.Throws<LocalizableInvalidOperationException>(() => tags.Rename(b.Id, "alpha"));
            Assert.Equal("Err.TagNameExists", error.Code);
            tags.Rename(b.Id, "gamma");
            Assert.Equal(new[] { "alpha", "gamma" }, tags.GetAll().Select(t => t.Name));

            tags.Delete(a.Id);
            // Deleting a tag also removes its links to notes.
            Assert.Empty(notes.GetTagIds(note.Id));
            tags.DeleteAll();
            Assert.Empty(tags.GetAll());
        }

        [Fact]
        public void NoteAttachmentsAndDeletion()
        {
            var notes = new NoteRepository(db.Factory);
            Note note = AddNote(notes, projectId, "N", "b", DateTime.Now);
            var attachment = new NoteAttachment { Id = Guid.NewGuid(), NoteId = note.Id, FileName = "a.txt", StoredPath = "/a.txt", AddedAt = DateTime.Now };
            notes.AddAttachment(attachment);
            // Creates the attachments folder on disk so the last assertion can show that deleting
            // the note removes it.
            System.IO.Directory.CreateDirectory(notes.GetAttachmentsFolder(note.Id));
            note.Title = "Renamed";
            note.UpdatedAt = note.UpdatedAt.AddHours(1);
            // Update writes the changed title, read back below through the project query.
            notes.Update(note);

            Assert.Equal("Renamed", notes.GetByProjectId(projectId).Single().Title);
            Assert.Equal("a.txt", notes.GetAttachments(note.Id).Single().FileName);
            notes.RemoveAttachment(attachment.Id);
            Assert.Empty(notes.GetAttachments(note.Id));

            notes.Delete(note.Id);
            Assert.Null(notes.GetById(note.Id));
            // Note deletion removes the attachment folder as well as the rows.
            Assert.False(System.IO.Directory.Exists(notes.GetAttachmentsFolder(note.Id)));
        }

        [Fact]
        public void TerminalSessionsKeepTheirActivity()
        {
            var sessions = new TerminalSessionRepository(db.Factory);
            var session = new TerminalSession { Id = Guid.NewGuid(), ProjectId = projectId, Label = "Site", CreatedAt = DateTime.UtcNow, LastActiveAt = DateTime.UtcNow, IsActive = true };
            sessions.Insert(session);
            DateTime later = session.LastActiveAt.AddMinutes(5);

            // Activity and the skip-permissions flag are written by separate calls; the assertion
            // checks that neither overwrites the other.
            sessions.UpdateActivity(session.Id, later, false);
            sessions.UpdateSkipPermissions(session.Id, true);

            TerminalSession stored = sessions.GetById(session.Id);
            Assert.Equal((later, false, true), (stored.LastActiveAt, stored.IsActive, stored.SkipPermissions));
            Assert.Single(sessions.GetByProjectId(projectId));
            sessions.Delete(session.Id);
            Assert.Null(sessions.GetById(session.Id));
        }

        [Fact]
        public void ScheduledEntriesAreStoredUpdatedAndRun()
        {
            var repository = new ScheduledPromptRepository(db.Factory);
            Guid sessionId = Guid.NewGuid();
            var entry = new ScheduledPrompt
            {
                Id = Guid.NewGuid(), TriggerKind = ScheduledTriggerKind.Online, Name = "nightly", Status = ScheduledEntryStatus.Scheduled,
                ScheduledAtUtc = new DateTime(2026, 12, 24, 22, 0, 0, DateTimeKind.Utc), OnlineTerminalSessionId = sessionId,
                StuckAction = StuckAction.MarkAndLeave, CreatedAt = new DateTime(2026, 12, 1, 8, 0, 0, DateTimeKind.Utc),
                RecurrenceKind = RecurrenceKind.Weekly, RecurrenceDaysOfWeek = RecurrenceDays.Monday | RecurrenceDays.Friday,
            };
            // Listed with StepOrder 1 first, so Take(1) below keeps the "second" step, which is
            // the one with a project and a gate.
            var steps = new List<ScheduledPromptStep>
            {
                new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 1, ProjectId = projectId, PromptText = "second", GateStatus = TerminalStatus.Idle, GateDwellSeconds = 30 },
                new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 0, PromptText = "first" },
            };
            // Inserts the entry together with its steps.
            repository.Insert(entry, steps);

            entry.Name = "weekly";
            entry.TriggerKind = ScheduledTriggerKind.Crypt;
            // Update replaces the step list as well as entry fields, leaving only the step passed
            // in.
            repository.Update(entry, steps.Take(1).ToList());
            // Status is set by its own call after Update; the stored row reflects both.
            repository.SetStatus(entry.Id, ScheduledEntryStatus.SystemReady);

            ScheduledPrompt stored = repository.GetById(entry.Id);
            Assert.Equal(("weekly", ScheduledTriggerKind.Crypt, ScheduledEntryStatus.SystemReady, StuckAction.MarkAndLeaveAlone), (stored.Name, stored.TriggerKind, stored.Status, stored.StuckAction));
            // UTC timestamps and the combined Monday and Friday recurrence flags must round-trip
            // unchanged.
            Assert.Equal((entry.ScheduledAtUtc, entry.CreatedAt, entry.RecurrenceDaysOfWeek), (stored.ScheduledAtUtc, stored.CreatedAt, stored.RecurrenceDaysOfWeek));
            ScheduledPromptStep step = repository.GetSteps(entry.Id).Single();
            // Nullable gate fields come back with their values on the remaining step.
            Assert.Equal((TerminalStatus.Idle, 30, "second"), (step.GateStatus.Value, step.GateDwellSeconds.Value, step.PromptText));
            Assert.Single(repository.GetByStatus(ScheduledEntryStatus.SystemReady));
            Assert.Empty(repository.GetByStatus(ScheduledEntryStatus.Scheduled));
            Assert.Single(repository.GetByOnlineTerminalSessionId(sessionId));
            // Counts 1 because only the remaining step references projectId; the removed "first"
            // step had none.
            Assert.Equal(1, repository.CountStepsReferencingProject(projectId));

            // A run starts as Running; its step run is inserted as Pending and both are then
            // updated to completed with finish times.
            var run = new ScheduledPromptRun { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StartedAtUtc = DateTime.UtcNow, Outcome = ScheduledRunOutcome.Running };
            repository.InsertRun(run);
            var stepRun = new ScheduledPromptStepRun { Id = Guid.NewGuid(), RunId = run.Id, StepId = step.Id, Status = ScheduledStepStatus.Pending };
            repository.InsertStepRun(stepRun);
            stepRun.Status = ScheduledStepStatus.Completed;
            stepRun.WhenCompleted = DateTime.UtcNow;
            stepRun.LastReplyText = "done";
            repository.UpdateStepRun(stepRun);
            run.Outcome = ScheduledRunOutcome.Completed;
            run.FinishedAtUtc = DateTime.UtcNow;
            repository.UpdateRun(run);

            Assert.Equal(ScheduledRunOutcome.Completed, repository.GetRuns(entry.Id).Single().Outcome);
            ScheduledPromptStepRun storedStep = repository.GetStepRuns(run.Id).Single();
            Assert.Equal((ScheduledStepStatus.Completed, "done"), (storedStep.Status, storedStep.LastReplyText));
            // Deleting the entry leaves no scheduled prompts at all.
            repository.Delete(entry.Id);
            Assert.Empty(repository.GetAll());
        }
    }
}
