/*
 * Drives the note edit dialog against a throwaway database. Each test stores a note first, opens
 * the dialog on a copy read back by id, fills its editors and checks what the repositories and
 * files hold after Save. The first test then passes the saved note to a post-it card and a search
 * filter, following one edit through storage, display and search. ModalAnswers answers the file
 * chooser, and Ui.Pump lets the shown dialog settle before its controls are touched.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.CustomControls.PostIt;
using ZaldeRix.App.Forms.ProjectNotes;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Search;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class NoteEditorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so each test gets its own TempDatabase
        /// and stored note, and Dispose releases it.
        /// </summary>
        private readonly TempDatabase db = new TempDatabase();
        private readonly NoteRepository notes;
        private readonly TagRepository tags;
        private readonly Note note;

        public NoteEditorTests()
        {
            notes = new NoteRepository(db.Factory);
            tags = new TagRepository(db.Factory);
            // As ProjectNotesPanel's Add does: the note is stored first, then edited.
            note = new Note { Id = Guid.NewGuid(), ProjectId = Guid.NewGuid(), Title = "New Note", CreatedAt = DateTime.UtcNow, UpdatedAt = DateTime.UtcNow };
            notes.Insert(note);
        }

        public void Dispose()
        {
            db.Dispose();
        }

        private NoteEditDialog Open()
        {
            // The note is read back by id instead of reusing the field, so the second dialog in
            // the removal test sees the tags and attachment the first one saved.
            var dialog = new NoteEditDialog(notes, tags, notes.GetById(note.Id));
            dialog.Show();
            // Pumping after Show lets the dialog finish showing before the test sets or reads its
            // controls.
            Ui.Pump();
            return dialog;
        }

        [Fact]
        public void ANoteIsEditedWithTagsAndAnAttachmentThenShownAndFound()
        {
            string file = Path.Combine(db.Folder, "plan.md");
            File.WriteAllText(file, "# Plan");

            using (NoteEditDialog dialog = Open())
            {
                Ui.Find<TextEdit>(dialog, "txtTitle").Text = "Release plan";
                // The angle brackets and the CRLF are checked after Save: each line becomes its
                // own paragraph and the brackets are escaped.
                Ui.Find<MemoEdit>(dialog, "txtBody").Text = "Ship <v2>\r\nthen rest";
                // Three entries with stray spaces and a duplicate that differs only in case; the
                // stored tags come out as release and urgent, so names are trimmed and case-only
                // duplicates collapse into one.
                Ui.Find<TextEdit>(dialog, "txtTags").Text = "release, urgent , Release";
                // The using scopes the file-chooser answer to this one click; the chooser returns
                // the temp file's path.
                using (new ModalAnswers(ModalAnswers.ChooseFile(file)))
                    Ui.Click(dialog, "btnAddAttachment");
                Assert.Equal(new object[] { "plan.md" }, Ui.Find<ListBox>(dialog, "lstAttachments").Items.Cast<object>());
                // Adding only lists the file in the dialog; the repository holds no attachment
                // before Save.
                Assert.Null(notes.GetAttachments(note.Id).FirstOrDefault());
                Ui.Click(dialog, "btnSave");
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            Note stored = notes.GetById(note.Id);
            // Title and HTML body are compared together; "Ship <v2>" and "then rest" become two
            // paragraphs, with the brackets written as entities.
            Assert.Equal(("Release plan", "<p>Ship &lt;v2&gt;</p><p>then rest</p>"), (stored.Title, stored.BodyHtml));
            // The note's tag ids are mapped to names through the full tag list, then sorted so the
            // check does not depend on storage order.
            var tagNames = tags.GetAll().Where(t => notes.GetTagIds(note.Id).Contains(t.Id)).Select(t => t.Name).OrderBy(n => n).ToList();
            Assert.Equal(new[] { "release", "urgent" }, tagNames);
            NoteAttachment attachment = notes.GetAttachments(note.Id).Single();
            // The attachment is a copy inside the note's own attachments folder, not the original
            // path; the content check shows the whole file was copied.
            Assert.StartsWith(notes.GetAttachmentsFolder(note.Id), attachment.StoredPath);
            Assert.Equal("# Plan", File.ReadAllText(attachment.StoredPath));

            var card = new PostItCardControl();
            NoteAttachment opened = null;
            // Captures the attachment that the card reports when its link is clicked.
            card.AttachmentOpenRequested += a => opened = a;
            card.SetNote(stored, tags.GetAll(), notes.GetAttachments(note.Id));
            // The body label is the first descendant whose text starts with Ship, and it must also
            // hold the second line.
            Assert.Contains("then rest", Ui.Descendants(card).Select(c => c.Text).First(t => t.StartsWith("Ship")));
            Assert.Contains(Ui.Descendants(card), c => c.Text == "#release  #urgent");
            // OnLinkClicked is protected, so it is invoked by reflection to raise LinkLabel's
            // LinkClicked as a click would; Single also proves the card shows exactly one link for
            // the one attachment.
            Ui.Descendants(card).OfType<LinkLabel>().Single().GetType()
                .GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(Ui.Descendants(card).OfType<LinkLabel>().Single(), new object[] { new LinkLabelLinkClickedEventArgs(null) });
            Assert.Equal(attachment.Id, opened.Id);

            // The keyword, the urgent tag and HasAttachments must all match at once; Single fails
            // if the note is missing or returned twice.
            Assert.Equal(note.Id, notes.Search(new SearchFilter { Keyword = "then rest", TagIds = tags.GetAll().Where(t => t.Name == "urgent").Select(t => t.Id).ToList(), HasAttachments = true }).Single().Id);
        }

        [Fact]
        public void RemovingTagsAndAttachmentsTakesEffectOnSaveOnly()
        {
            string file = Path.Combine(db.Folder, "a.txt");
            File.WriteAllText(file, "a");
            using (NoteEditDialog dialog = Open())
            {
                Ui.Find<TextEdit>(dialog, "txtTags").Text = "one";
                using (new ModalAnswers(ModalAnswers.ChooseFile(file)))
                    Ui.Click(dialog, "btnAddAttachment");
                Ui.Click(dialog, "btnSave");
            }
            // The stored copy's path is kept so its deletion can be checked after the second
            // dialog saves.
            string stored = notes.GetAttachments(note.Id).Single().StoredPath;

            using (NoteEditDialog dialog = Open())
            {
                Assert.Equal("one", Ui.Find<TextEdit>(dialog, "txtTags").Text);
                // A blank tag text clears every tag of the note on Save.
                Ui.Find<TextEdit>(dialog, "txtTags").Text = " ";
                Ui.Find<ListBox>(dialog, "lstAttachments").SelectedIndex = 0;
                Ui.Click(dialog, "btnRemoveAttachment");
                // The removal is pending: storage still holds the attachment until Save.
                Assert.Single(notes.GetAttachments(note.Id));
                Ui.Click(dialog, "btnSave");
            }

            Assert.Empty(notes.GetAttachments(note.Id));
            Assert.False(File.Exists(stored));
            Assert.Empty(notes.GetTagIds(note.Id));
            // Only the stored copy is deleted; the file that was originally chosen stays.
            Assert.True(File.Exists(file));
        }
    }
}
