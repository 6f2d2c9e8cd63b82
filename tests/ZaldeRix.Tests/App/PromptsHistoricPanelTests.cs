/*
 * Tests the Prompts Historic panel on its own, hosted in a plain form and bound by hand to a
 * project that is never stored, over a temp database set up through AsDefault. Two terminal
 * sessions and four prompts, three of them for the project, are inserted. Rows are read by
 * reflection from the row objects' Prompt, Number and Entry properties, and the detail card's
 * private fields give its caption, prompt, meta and references. The tests cover ordering,
 * numbering, keyword filtering after the text box's pause, the no-matches state and grouping by
 * session.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.CustomControls.TerminalChrome;
using ZaldeRix.App.Forms.PromptsHistoric;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class PromptsHistoricPanelTests : IDisposable
    {
        private readonly TempDatabase db = new TempDatabase().AsDefault();
        private readonly Project project = new Project { Id = Guid.NewGuid(), GroupId = Guid.NewGuid(), Name = "Site", Path = "" };
        /// <summary>
        /// A sized and shown host gives the grid a real layout before the panel is bound.
        /// </summary>
        private readonly Form host = new Form { Size = new System.Drawing.Size(500, 700) };
        private readonly PromptsHistoricPanel panel;
        private readonly GridView view;

        // Alpha started first but its id sorts after Beta's, so ordering by id and by start differ.
        private readonly Guid alpha = new Guid("22222222-0000-0000-0000-000000000000");
        private readonly Guid beta = new Guid("11111111-0000-0000-0000-000000000000");

        public PromptsHistoricPanelTests()
        {
            var sessions = new TerminalSessionRepository(db.Factory);
            var day = new DateTime(2026, 5, 10, 9, 0, 0, DateTimeKind.Utc);
            sessions.Insert(new TerminalSession { Id = alpha, ProjectId = project.Id, Label = "Alpha", CreatedAt = day, LastActiveAt = day });
            // Beta's session is created an hour after Alpha's; in the grouping test Beta's prompt
            // is listed ahead of both of Alpha's.
            sessions.Insert(new TerminalSession { Id = beta, ProjectId = project.Id, Label = "Beta", CreatedAt = day.AddHours(1), LastActiveAt = day });
            var history = new PromptHistoryRepository(db.Factory);
            history.Insert(Entry(project.Id, alpha, "deploy the site", day.AddMinutes(10)));
            // The prompt holds a line break and an @"path" reference: the list shows it on one
            // line, the detail keeps both lines, and the reference becomes a control labelled
            // main.cs.
            history.Insert(Entry(project.Id, beta, "fix the bug in\n@\"/src/app/main.cs\"", day.AddMinutes(70)));
            history.Insert(Entry(project.Id, alpha, "deploy again", day.AddMinutes(80)));
            // Another project and no session; the panel leaves it out.
            history.Insert(Entry(Guid.NewGuid(), null, "deploy elsewhere", day.AddMinutes(90)));

            panel = new PromptsHistoricPanel { Dock = DockStyle.Fill };
            host.Controls.Add(panel);
            host.Show();
            // The panel is bound after the host is shown, and pumped, so the first load has
            // finished before the view is read.
            panel.BindToProject(project);
            Ui.Pump();
            view = Ui.Field<GridView>(panel, "gridViewEntries");
        }

        public void Dispose()
        {
            host.Dispose();
            db.Dispose();
        }

        private static PromptHistoryEntry Entry(Guid projectId, Guid? session, string text, DateTime sentAt)
        {
            return new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = projectId, TerminalSessionId = session, PromptText = text, Source = PromptSource.Send, SentAt = sentAt };
        }

        /// <summary>
        /// Prompt is the row's display text, with the line break turned into a space.
        /// </summary>
        private string[] Prompts => Enumerable.Range(0, view.RowCount).Select(i => Value<string>(i, "Prompt")).ToArray();

        /// <summary>
        /// Reads a row property by name through reflection; the cast fails if the property's type
        /// is not T.
        /// </summary>
        private T Value<T>(int row, string property) => (T)view.GetRow(row).GetType().GetProperty(property).GetValue(view.GetRow(row));

        private string Count => Ui.Find<LabelControl>(panel, "lblCount").Text;

        /// <summary>
        /// Reads a private child control of the detail card by its field name.
        /// </summary>
        private Control DetailPart(string field) => Ui.Field<Control>(Ui.Find<TerminalChromeControl>(panel, "detailControl"), field);

        private string Detail(string field) => DetailPart(field).Text;

        [Fact]
        public void ListsTheBoundProjectsPromptsNewestFirstAndShowsTheFocusedOne()
        {
            // Newest first, numbered 1 down; the caption prompt-1.txt belongs to the focused first
            // row.
            Assert.Equal(new[] { "deploy again", "fix the bug in @\"/src/app/main.cs\"", "deploy the site" }, Prompts);
            Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => Value<int>(i, "Number")));
            Assert.Equal("Showing 3 of 3 prompts", Count);
            Assert.Equal("prompt-1.txt", Detail("_caption"));

            view.FocusedRowHandle = 1;
            Ui.Pump();
            Assert.Equal("prompt-2.txt", Detail("_caption"));
            // The detail keeps the prompt's line break, written as Environment.NewLine.
            Assert.Equal("fix the bug in" + Environment.NewLine + "@\"/src/app/main.cs\"", Detail("_prompt"));
            Assert.StartsWith("Sent: ", Detail("_meta"));
            // Only the file name of the referenced path is shown.
            Assert.Equal(new[] { "main.cs" }, DetailPart("_references").Controls.Cast<Control>().Select(c => c.Text));
        }

        [Fact]
        public void TheKeywordFiltersAfterThePauseKeepingNumbersAndTellsWhenNothingMatches()
        {
            var keyword = Ui.Find<WaitTextBox>(panel, "txtKeyword");
            keyword.Text = "deploy";
            // Right after typing nothing has changed yet, because the filter waits for the pause.
            Assert.Equal(3, view.RowCount);
            // Waits until the delayed filter has left two rows.
            Ui.WaitUntil(() => view.RowCount == 2);
            Assert.Equal(new[] { "deploy again", "deploy the site" }, Prompts);
            // Filtered rows keep their numbers from the full list, 1 and 3, and are not
            // renumbered.
            Assert.Equal(new[] { 1, 3 }, Enumerable.Range(0, 2).Select(i => Value<int>(i, "Number")));
            // The count still shows the full total of 3 and marks the list as filtered.
            Assert.Equal("Showing 2 of 3 prompts  (filtered)", Count);

            keyword.Text = "nowhere";
            Ui.WaitUntil(() => view.RowCount == 0);
            // With no match the empty state shows NoMatches, and the caption falls back to
            // prompt.txt with no number.
            Assert.Equal(EmptyStateKind.NoMatches, Ui.Find<EmptyStateControl>(panel, "emptyState").State);
            Assert.Equal("prompt.txt", Detail("_caption"));
        }

        [Fact]
        public void GroupingBySessionOrdersRowsByTheSessionsStart()
        {
            var group = Ui.Find<CheckEdit>(panel, "chkGroupBySession");
            group.Checked = true;
            Ui.Pump();
            // Grouped, Beta's prompt comes first and Alpha's two follow, newest first within their
            // group; the session column is hidden.
            Assert.Equal(new[] { "fix the bug in @\"/src/app/main.cs\"", "deploy again", "deploy the site" }, Prompts);
            Assert.False(Ui.Field<GridColumn>(panel, "colSessionId").Visible);
            // Binding again keeps grouping and focuses the first grouped row, whose caption
            // prompt-2.txt keeps its number from the ungrouped list.
            panel.BindToProject(project);
            Assert.Equal("prompt-2.txt", Detail("_caption"));
            // SelectEntryById finds the row by entry id in the grouped order and focuses deploy
            // again.
            panel.SelectEntryById(Value<PromptHistoryEntry>(1, "Entry").Id);
            Assert.Equal("deploy again", Value<string>(view.FocusedRowHandle, "Prompt"));

            group.Checked = false;
            Ui.Pump();
            // Ungrouping brings back the plain newest-first order and the session column.
            Assert.Equal(new[] { "deploy again", "fix the bug in @\"/src/app/main.cs\"", "deploy the site" }, Prompts);
            Assert.True(Ui.Field<GridColumn>(panel, "colSessionId").Visible);
        }
    }
}
