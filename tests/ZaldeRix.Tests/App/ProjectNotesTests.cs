/*
 * Drives the Project Notes panel that the main window's side menu opens for the active project.
 * The constructor stores two notes for that project, a day apart, plus one for another project,
 * and tags the newer note ui. The tests check listing, focusing, adding, editing, deleting and
 * opening attachments through the panel's grid and its post-it detail card. Grid rows wrap a Note
 * read by reflection from a Note property, and the editor and confirmation dialogs are answered
 * through ModalAnswers.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.CustomControls.PostIt;
using ZaldeRix.App.Forms.MarkdownViewer;
using ZaldeRix.App.Forms.ProjectNotes;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>Project Notes as the main window opens it from the side menu for the active project.</summary>
    public class ProjectNotesTests : IDisposable
    {
        private readonly ProjectWindow window = new ProjectWindow();
        private readonly NoteRepository notes;
        private readonly Note plan;
        private readonly Note ideas;

        public ProjectNotesTests()
        {
            notes = new NoteRepository(window.Factory);
            plan = Add(window.Project.Id, "Plan", "ship it", DateTime.UtcNow.AddDays(-1));
            ideas = Add(window.Project.Id, "Ideas", "dark mode", DateTime.UtcNow);
            // A note of another project, which the panel has to leave out.
            Add(Guid.NewGuid(), "Elsewhere", "not ours", DateTime.UtcNow);
            Guid tag = new TagRepository(window.Factory).GetOrCreate("ui").Id;
            // Only Ideas gets a tag, so the #ui text on the card identifies it.
            notes.ReplaceTags(ideas.Id, new[] { tag });
        }

        public void Dispose()
        {
            window.Dispose();
        }

        private Note Add(Guid projectId, string title, string body, DateTime at)
        {
            // The notes go straight into the repository, so both the HTML body and the plain-text
            // body are set here.
            var note = new Note { Id = Guid.NewGuid(), ProjectId = projectId, Title = title, BodyHtml = "<p>" + body + "</p>", BodyPlainText = body, CreatedAt = at, UpdatedAt = at };
            notes.Insert(note);
            return note;
        }

        private ProjectNotesPanel Open()
        {
            window.SideMenu("navProjectNotes");
            return Assert.Single(window.Panels<ProjectNotesPanel>());
        }

        private static GridView View(ProjectNotesPanel panel) => Ui.Field<GridView>(panel, "gridViewNotes");

        private static string[] Titles(ProjectNotesPanel panel)
        {
            GridView view = View(panel);
            // Each row object wraps a note; its Note property is read by reflection, so Titles
            // follows the grid's display order.
            return Enumerable.Range(0, view.RowCount).Select(i => ((Note)view.GetRow(i).GetType().GetProperty("Note").GetValue(view.GetRow(i))).Title).ToArray();
        }

        private static PostItCardControl Card(ProjectNotesPanel panel) => Ui.Find<PostItCardControl>(panel, "detailControl");

        /// <summary>
        /// Answers the note editor by setting a title and pressing Save.
        /// </summary>
        private static Action<Form> Retitle(string title) => form =>
        {
            Ui.Find<TextEdit>(form, "txtTitle").Text = title;
            Ui.Click(form, "btnSave");
        };

        [Fact]
        public void TheSideMenuOpensTheProjectsNotesAndTheCardShowsTheFocusedOne()
        {
            ProjectNotesPanel panel = Open();

            Assert.Equal(window.Project.Id, panel.BoundProjectId);
            // Ideas, created now, is listed before Plan from a day ago, and the other project's
            // note is absent.
            Assert.Equal(new[] { "Ideas", "Plan" }, Titles(panel));
            Assert.Equal("2 notes", Ui.Find<LabelControl>(panel, "lblCount").Text);
            // The first row is focused on opening, and the card shows it along with its tag.
            Assert.Equal(ideas.Id, Card(panel).Note.Id);
            Assert.Contains(Ui.Descendants(Card(panel)), c => c.Text == "#ui");

            // Focusing row 1 and pumping switches the card to Plan and its body.
            View(panel).FocusedRowHandle = 1;
            Ui.Pump();
            Assert.Equal(plan.Id, Card(panel).Note.Id);
            Assert.Contains(Ui.Descendants(Card(panel)), c => c.Text == "ship it");
        }

        [Fact]
        public void ANoteIsAddedAndEditedThroughTheEditorAndStaysFocused()
        {
            ProjectNotesPanel panel = Open();

            using (new ModalAnswers(Retitle("Release")))
                Ui.Click(panel, "btnAdd");
            Note added = notes.GetByProjectId(window.Project.Id).Single(n => n.Title == "Release");
            // After the editor closes, the new note is focused and shown on the card.
            Assert.Equal(added.Id, Card(panel).Note.Id);
            Assert.Contains("Release", Titles(panel));

            View(panel).FocusedRowHandle = Array.IndexOf(Titles(panel), "Plan");
            using (new ModalAnswers(Retitle("Plan B")))
                Ui.Click(panel, "btnEdit");
            Assert.Equal("Plan B", notes.GetById(plan.Id).Title);
            // Editing keeps the same note focused although its title changed.
            Assert.Equal(plan.Id, Card(panel).Note.Id);
            Assert.Contains("Plan B", Titles(panel));
        }

        [Fact]
        public void DeletingAsksFirstAndNoKeepsTheNote()
        {
            ProjectNotesPanel panel = Open();

            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No)))
            {
                // Delete acts on the focused note, Ideas, which is first in the list.
                Ui.Click(panel, "btnDelete");
                Assert.Equal(new[] { "Confirm Delete" }, answers.Captions);
            }
            Assert.NotNull(notes.GetById(ideas.Id));

            using (new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
                Ui.Click(panel, "btnDelete");
            Assert.Null(notes.GetById(ideas.Id));
            Assert.Equal(new[] { "Plan" }, Titles(panel));
            // The count label switches to the singular for one note.
            Assert.Equal("1 note", Ui.Find<LabelControl>(panel, "lblCount").Text);
        }

        [Fact]
        public void AMarkdownAttachmentOfTheCardOpensInTheMarkdownViewerAndAMissingOneDoesNothing()
        {
            string readme = window.Write("readme.md", "# Readme");
            // gone.md points at a path that is never written, so its link targets a missing file.
            notes.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = ideas.Id, FileName = "gone.md", StoredPath = Path.Combine(window.Folder, "gone.md"), AddedAt = DateTime.UtcNow.AddMinutes(-1) });
            notes.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = ideas.Id, FileName = "readme.md", StoredPath = readme, AddedAt = DateTime.UtcNow });
            ProjectNotesPanel panel = Open();
            LinkLabel[] links = Ui.Descendants(Card(panel)).OfType<LinkLabel>().ToArray();
            int before = window.Documents.Count;

            // Clicking the missing file's link opens no tab.
            Click(links.Single(l => l.Text.EndsWith("gone.md")));
            Assert.Equal(before, window.Documents.Count);

            Click(links.Single(l => l.Text.EndsWith("readme.md")));
            var viewer = Assert.IsType<MarkdownViewerDocument>(window.Documents.Last());
            Assert.Equal(readme, viewer.FilePath);
        }

        private static void Click(LinkLabel link)
        {
            // OnLinkClicked is protected; invoking it by reflection raises LinkClicked as a click
            // would, and the pump lets any opened tab appear.
            typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(null) });
            Ui.Pump();
        }
    }
}
