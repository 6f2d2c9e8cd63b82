/*
 * Exercises the searcher document the main window opens from its side menu. It searches three
 * notes and two prompts spread over the window's "Site" project and a "Shop" project. The results
 * are read from the GridView as SearchResultRow texts, and the count label reads "Showing N of 5
 * records". Tests set filter controls directly, then pump or wait before reading the rows. Items
 * are one or more days apart (cart +8, Ideas +4, Shop notes +2, deploy +1, Release plan +0), so
 * the newest-first order is fixed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.Markdown;
using ZaldeRix.App.CustomControls.PostIt;
using ZaldeRix.App.Forms.ProjectNotes;
using ZaldeRix.App.Forms.PromptsHistoric;
using ZaldeRix.App.Forms.Searcher;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Search;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>The Searcher as the main window opens it, over the notes and prompts of two projects.</summary>
    public class SearcherTests : IDisposable
    {
        /// <summary>
        /// A fixed UTC base, so each item's date offset sets both its place in the newest-first
        /// list and its result under the date filter.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 3, 1, 10, 0, 0, DateTimeKind.Utc);

        private readonly ProjectWindow window = new ProjectWindow();
        private readonly Project shop;
        private readonly Note ideas;
        private readonly PromptHistoryEntry cart;
        private readonly SearcherDocument searcher;
        private readonly GridView view;

        public SearcherTests()
        {
            var group = new Group { Id = Guid.NewGuid(), Name = "Clients" };
            new GroupRepository(window.Factory).Insert(group);
            // A second project in its own group, giving the project filter and the go-to panel a
            // project other than window.Project.
            shop = new Project { Id = Guid.NewGuid(), GroupId = group.Id, Name = "Shop", Path = window.Folder };
            new ProjectRepository(window.Factory).Insert(shop);

            var notes = new NoteRepository(window.Factory);
            Note plan = Note(notes, window.Project.Id, "Release plan", "ship friday", Day);
            ideas = Note(notes, window.Project.Id, "Ideas", "dark mode", Day.AddDays(4));
            Note(notes, shop.Id, "Shop notes", "prices", Day.AddDays(2));
            // Only "Release plan" gets the urgent tag and an attachment, so both the tag filter
            // and the attachment filter leave just that note.
            notes.ReplaceTags(plan.Id, new[] { new TagRepository(window.Factory).GetOrCreate("urgent").Id });
            notes.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = plan.Id, FileName = "a.txt", StoredPath = window.Write("a.txt", "a"), AddedAt = Day });

            var history = new PromptHistoryRepository(window.Factory);
            history.Insert(new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = window.Project.Id, PromptText = "deploy the release", Source = PromptSource.Send, SentAt = Day.AddDays(1) });
            cart = new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = shop.Id, PromptText = "fix the cart", Source = PromptSource.Send, SentAt = Day.AddDays(8) };
            history.Insert(cart);

            window.SideMenu("navSearcher");
            searcher = Assert.IsType<SearcherDocument>(window.Documents.Last());
            view = Ui.Field<GridView>(searcher, "gridView");
        }

        public void Dispose()
        {
            window.Dispose();
        }

        /// <summary>
        /// Sets both the HTML and the plain-text body. The preview test expects the plain text
        /// ("dark mode").
        /// </summary>
        private static Note Note(NoteRepository notes, Guid projectId, string title, string body, DateTime at)
        {
            var note = new Note { Id = Guid.NewGuid(), ProjectId = projectId, Title = title, BodyHtml = "<p>" + body + "</p>", BodyPlainText = body, CreatedAt = at, UpdatedAt = at };
            notes.Insert(note);
            return note;
        }

        private string[] Texts => Enumerable.Range(0, view.RowCount).Select(i => ((SearchResultRow)view.GetRow(i)).Text).ToArray();

        private string Count => Ui.Find<LabelControl>(searcher, "lblResultCount").Text;

        /// <summary>
        /// Array.IndexOf returns -1 for text not in the list, which sets the focused handle to -1.
        /// </summary>
        private void Focus(string text)
        {
            view.FocusedRowHandle = Array.IndexOf(Texts, text);
            Ui.Pump();
        }

        private string Preview
        {
            get
            {
                // The markdown view must contain exactly one TextBox. The wait returns its text
                // only once it is filled.
                TextBox shown = Ui.Descendants(Ui.Find<MarkdownViewControl>(searcher, "markdownDetail")).OfType<TextBox>().Single();
                Ui.WaitUntil(() => shown.Text.Length > 0);
                return shown.Text;
            }
        }

        /// <summary>
        /// The focused row wraps the history entry in an Entry property, which is read by
        /// reflection to get its id.
        /// </summary>
        private static Guid FocusedEntry(PromptsHistoricPanel panel)
        {
            object row = Ui.Field<GridView>(panel, "gridViewEntries").GetFocusedRow();
            return ((PromptHistoryEntry)row.GetType().GetProperty("Entry").GetValue(row)).Id;
        }

        [Fact]
        public void AKeywordFindsNotesAndPromptsWhoseRowPreviewsAndGoesToItsPanel()
        {
            Assert.Equal(new[] { "fix the cart", "Ideas", "Shop notes", "deploy the release", "Release plan" }, Texts);
            Assert.Equal("Showing 5 of 5 records", Count);

            // Keyword filtering is checked with WaitUntil rather than a single pump, so the test
            // waits until the rows match.
            Ui.Find<WaitTextBox>(searcher, "txtKeyword").Text = "ideas";
            Ui.WaitUntil(() => Texts.SequenceEqual(new[] { "Ideas" }));
            Assert.Equal("Showing 1 of 5 records", Count);
            Focus("Ideas");
            Assert.Equal("dark mode", Preview.Trim());
            Assert.StartsWith("Project: Site", Ui.Find<LabelControl>(searcher, "lblMeta").Text);
            // Go To opens a notes panel bound to the note's project with that note selected, and a
            // prompts panel bound to Shop with the cart prompt focused.
            Ui.Click(searcher, "btnGoTo");
            ProjectNotesPanel notes = Assert.Single(window.Panels<ProjectNotesPanel>());
            Assert.Equal(window.Project.Id, notes.BoundProjectId);
            Assert.Equal(ideas.Id, Ui.Find<PostItCardControl>(notes, "detailControl").Note.Id);

            Ui.Find<WaitTextBox>(searcher, "txtKeyword").Text = "cart";
            Ui.WaitUntil(() => Texts.SequenceEqual(new[] { "fix the cart" }));
            Focus("fix the cart");
            Assert.Equal("fix the cart", Preview.Trim());
            Ui.Click(searcher, "btnGoTo");
            PromptsHistoricPanel prompts = Assert.Single(window.Panels<PromptsHistoricPanel>());
            Assert.Equal(shop.Id, prompts.BoundProjectId);
            Assert.Equal(cart.Id, FocusedEntry(prompts));
        }

        [Fact]
        public void TagAndAttachmentFiltersKeepOnlyTheNotesThatHaveThem()
        {
            Ui.Find<CheckedComboBoxEdit>(searcher, "cboTags").EditValue = "urgent";
            Ui.Pump();
            Assert.Equal(new[] { "Release plan" }, Texts);

            // Clearing the tags before checking the attachment box shows that the attachment
            // filter alone also leaves only "Release plan".
            Ui.Find<CheckedComboBoxEdit>(searcher, "cboTags").EditValue = null;
            Ui.Find<CheckEdit>(searcher, "chkHasAttachments").Checked = true;
            Ui.Pump();
            Assert.Equal(new[] { "Release plan" }, Texts);
        }

        [Fact]
        public void TheProjectFilterKeepsOneProjectUntilCleared()
        {
            var project = Ui.Find<LookUpEdit>(searcher, "cboProject");
            project.EditValue = shop.Id;
            Ui.Pump();
            Assert.Equal(new[] { "fix the cart", "Shop notes" }, Texts);

            // The lookup's private close button clears the project, which brings back all five
            // rows.
            Ui.Field<SimpleButton>(project, "_closeButton").PerformClick();
            Ui.Pump();
            Assert.Null(project.EditValue);
            Assert.Equal(5, view.RowCount);
        }

        [Fact]
        public void TheDateFilterKeepsThoseOnBeforeOrAfterTheDay()
        {
            // Mode 1 keeps items on the day (Shop notes, Day+2), mode 2 those before it (Day+1,
            // Day), and mode 3 those after it (Day+8, Day+4).
            Ui.Find<DateEdit>(searcher, "dateFilter").EditValue = Day.AddDays(2).Date;
            var mode = Ui.Find<ComboBoxEdit>(searcher, "cboDateMode");
            mode.SelectedIndex = 1;
            Ui.Pump();
            Assert.Equal(new[] { "Shop notes" }, Texts);

            mode.SelectedIndex = 2;
            Ui.Pump();
            Assert.Equal(new[] { "deploy the release", "Release plan" }, Texts);

            mode.SelectedIndex = 3;
            Ui.Pump();
            Assert.Equal(new[] { "fix the cart", "Ideas" }, Texts);
        }

        [Fact]
        public void TheTypeFiltersKeepNotesOrPromptsAndBothMeanAll()
        {
            // Only notes are left with just the note box checked. With both boxes checked, all
            // five come back, the same as with neither.
            Ui.Find<CheckEdit>(searcher, "chkIsNote").Checked = true;
            Ui.Pump();
            Assert.Equal(new[] { "Ideas", "Shop notes", "Release plan" }, Texts);

            Ui.Find<CheckEdit>(searcher, "chkIsPrompt").Checked = true;
            Ui.Pump();
            Assert.Equal(5, view.RowCount);

            Ui.Find<CheckEdit>(searcher, "chkIsNote").Checked = false;
            Ui.Pump();
            Assert.Equal(new[] { "fix the cart", "deploy the release" }, Texts);
        }
    }
}
