/*
 * Runs ProjectManagerService over repositories that share one TempDatabase connection factory. It
 * checks group and project editing, the localizable errors the service raises, cascading group
 * deletion with its impact counts, and the import of an icon picked from disk. Each test instance
 * gets a fresh database from the field initialiser and disposes it in Dispose. The tag repository
 * is not given to the service; tests use it only to set up and inspect data.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using ZaldeRix.Core.Localization;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.Data
{
    public class ProjectTreeTests : IDisposable
    {
        /// <summary>
        /// A new database per test instance; its Folder is also where picked files are written.
        /// </summary>
        private readonly TempDatabase db = new TempDatabase();
        private readonly GroupRepository groups;
        private readonly ProjectRepository projects;
        private readonly NoteRepository notes;
        private readonly TagRepository tags;
        private readonly PromptHistoryRepository history;
        private readonly TerminalSessionRepository sessions;
        private readonly ScheduledPromptRepository schedule;
        private readonly ProjectManagerService service;

        public ProjectTreeTests()
        {
            groups = new GroupRepository(db.Factory);
            projects = new ProjectRepository(db.Factory);
            notes = new NoteRepository(db.Factory);
            tags = new TagRepository(db.Factory);
            history = new PromptHistoryRepository(db.Factory);
            sessions = new TerminalSessionRepository(db.Factory);
            schedule = new ScheduledPromptRepository(db.Factory);
            service = new ProjectManagerService(groups, projects, notes, history, sessions, schedule);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        [Fact]
        public void GroupsAndProjectsAreCreatedRenamedAndMoved()
        {
            Group work = service.AddGroup("Work", "paid", null);
            Group clients = service.AddGroup("Clients", null, work.Id);
            Project site = service.AddProject("Site", clients.Id, "/src/site");

            // The group path joins ancestor names from the root down with " > ".
            Assert.Equal("Work > Clients", service.BuildGroupPath(clients.Id));
            service.UpdateProject(site.Id, "Website", clients.Id, "/src/web", "the site", System.Drawing.Color.Red, true, "a/b.png", ProjectIconSource.Gallery);
            Project stored = projects.GetById(site.Id);
            Assert.Equal(("Website", "/src/web", true, "a/b.png"), (stored.Name, stored.Path, stored.IsFavorite, stored.Icon));
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), stored.Color.ToArgb());
            Assert.Equal(ProjectIconSource.Gallery, stored.IconSource);
            Assert.Single(projects.GetFavorites());

            // site moves under Work, Clients moves to the root and Work is renamed Job, so the
            // root holds Clients and Job in name order.
            service.MoveProject(site.Id, work.Id);
            service.MoveGroup(clients.Id, null);
            service.UpdateGroup(work.Id, "Job", "renamed", null);
            Assert.Equal(work.Id, projects.GetById(site.Id).GroupId);
            Assert.Equal(new[] { "Clients", "Job" }, groups.GetChildren(null).Select(g => g.Name));
            // A free name comes back unchanged; "Site" is free because the project was renamed,
            // while "Website" is taken and yields "Website 2".
            Assert.Equal("Site", service.SuggestUniqueName("Site", work.Id));
            Assert.Equal("Website 2", service.SuggestUniqueName("Website", work.Id));
        }

        [Fact]
        public void DuplicatesMovesIntoOwnSubtreeAndEmptyNamesAreRefused()
        {
            Group work = service.AddGroup("Work", null, null);
            Group inner = service.AddGroup("Inner", null, work.Id);
            service.AddProject("Site", work.Id, "");

            // Sibling names are compared after trimming and ignoring case, and the message quotes
            // the trimmed name.
            var duplicate = Assert.Throws<LocalizableInvalidOperationException>(() => service.AddProject(" site ", work.Id, ""));
            Assert.Equal(LocalizationStrings.ValidationSiblingNameDuplicateTitle, duplicate.Code);
            Assert.Contains("\"site\"", duplicate.Message);
            // Groups and projects share one name space under a parent, so a group called Site
            // clashes with the project.
            Assert.Throws<LocalizableInvalidOperationException>(() => service.AddGroup("Site", null, work.Id));
            var intoSubtree = Assert.Throws<LocalizableInvalidOperationException>(() => service.MoveGroup(work.Id, inner.Id));
            Assert.Equal(LocalizationStrings.ValidationGroupMoveToDescendantTitle, intoSubtree.Code);
            // The last argument is the parent, so making a group its own parent is refused just
            // like moving it under a descendant.
            Assert.Throws<LocalizableInvalidOperationException>(() => service.UpdateGroup(work.Id, "Work", null, work.Id));
            // Blank names raise the argument exception with their own codes, while unknown group
            // or project ids raise the invalid-operation one.
            Assert.Equal(LocalizationStrings.ValidationGroupNameEmptyTitle, Assert.Throws<LocalizableArgumentException>(() => service.AddGroup(" ", null, null)).Code);
            Assert.Equal(LocalizationStrings.ValidationProjectNameEmptyTitle, Assert.Throws<LocalizableArgumentException>(() => service.AddProject("", work.Id, "")).Code);
            Assert.Throws<LocalizableInvalidOperationException>(() => service.AddProject("X", Guid.NewGuid(), ""));
            Assert.Throws<LocalizableInvalidOperationException>(() => service.DeleteProject(Guid.NewGuid()));
        }

        [Fact]
        public void DeletingAGroupCascadesAndIsCountedFirst()
        {
            Group work = service.AddGroup("Work", null, null);
            Group inner = service.AddGroup("Inner", null, work.Id);
            Project site = service.AddProject("Site", inner.Id, "");
            Project other = service.AddProject("Other", work.Id, "");

            // Data hangs off both projects: a note with a tag and an attachment and a history
            // entry on site, a terminal session on other, and a schedule step aimed at site.
            var note = new Note { Id = Guid.NewGuid(), ProjectId = site.Id, Title = "N", CreatedAt = DateTime.Now, UpdatedAt = DateTime.Now };
            notes.Insert(note);
            Tag tag = tags.GetOrCreate("todo");
            notes.ReplaceTags(note.Id, new[] { tag.Id });
            notes.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = note.Id, FileName = "a.txt", StoredPath = "/x/a.txt", AddedAt = DateTime.Now });
            history.Insert(new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = site.Id, PromptText = "hi", Source = PromptSource.Send, SentAt = DateTime.Now });
            sessions.Insert(new TerminalSession { Id = Guid.NewGuid(), ProjectId = other.Id, Label = "t", CreatedAt = DateTime.Now, LastActiveAt = DateTime.Now });
            var entry = new ScheduledPrompt { Id = Guid.NewGuid(), Name = "nightly", CreatedAt = DateTime.UtcNow };
            var step = new ScheduledPromptStep { Id = Guid.NewGuid(), ScheduledPromptId = entry.Id, StepOrder = 0, ProjectId = site.Id, PromptText = "go" };
            schedule.Insert(entry, new[] { step });

            // Counts cover the whole subtree, with Inner as the one subgroup and both projects,
            // and are available before anything is deleted.
            DeletionImpact impact = service.CountFullGroupImpact(work.Id);
            Assert.Equal((1, 2, 1, 1, 1, 1), (impact.SubGroupCount, impact.ProjectCount, impact.NoteCount,
                impact.PromptHistoryCount, impact.TerminalSessionCount, impact.ScheduledPromptStepCount));
            Assert.True(impact.HasAnyImpact);
            service.CountCascadeImpact(work.Id, out int subGroups, out int projectCount);
            Assert.Equal((1, 2), (subGroups, projectCount));

            service.DeleteGroup(work.Id);

            // Everything under the group is removed. The tag itself remains with zero usage, and
            // the schedule step is kept with its ProjectId cleared. A second delete throws because
            // the group is gone.
            Assert.Empty(groups.GetAll());
            Assert.Empty(projects.GetAll());
            Assert.Null(notes.GetById(note.Id));
            Assert.Empty(notes.GetAttachments(note.Id));
            Assert.Equal(0, tags.GetAllWithUsageCounts().Single().NoteCount);
            Assert.Empty(history.Search(site.Id));
            Assert.Empty(sessions.GetByProjectId(other.Id));
            Assert.Null(schedule.GetSteps(entry.Id).Single().ProjectId);
            Assert.Throws<LocalizableInvalidOperationException>(() => service.DeleteGroup(work.Id));
        }

        [Fact]
        public void AnIconPickedFromDiskIsImportedIntoTheStore()
        {
            Group work = service.AddGroup("Work", null, null);
            Project site = service.AddProject("Site", work.Id, "");
            string picked = Path.Combine(db.Folder, "logo.png");
            File.WriteAllBytes(picked, new byte[] { 1, 2, 3 });

            // A file chosen from outside the store is copied into it, Icon is rewritten to the
            // stored copy and the source becomes Custom.
            service.UpdateProject(site.Id, "Site", work.Id, "", null, System.Drawing.Color.Empty, false, picked, ProjectIconSource.External);

            Project stored = projects.GetById(site.Id);
            Assert.True(ProjectIconStore.IsStored(stored.Icon));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(stored.Icon));
            Assert.Equal(ProjectIconSource.Custom, stored.IconSource);

            service.DeleteProject(site.Id);
            // Deleting the project also deletes its stored icon file.
            Assert.False(File.Exists(stored.Icon));
        }
    }
}
