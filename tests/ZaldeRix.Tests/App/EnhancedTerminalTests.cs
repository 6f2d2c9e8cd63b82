using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.Tabbed;
using DevExpress.XtraBars.Navigation;
using DevExpress.XtraEditors;
using Xunit;
using ZaldeRix.App.Forms.EnhancedTerminal;
using ZaldeRix.App.Forms.ProjectExplorer;
using ZaldeRix.App.Forms.TerminalMonitor;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Terminal;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>The Enhanced Terminal opened from the side menu, running the claude stand-in.</summary>
    public class EnhancedTerminalTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test has its own window, project and
        /// database factory.
        /// </summary>
        private readonly ProjectWindow main = new ProjectWindow();

        private Project project => main.Project;

        public void Dispose()
        {
            main.Dispose();
        }

        private TabbedView Tabs => Ui.Field<TabbedView>(main.Form, "tabbedView1");

        private EnhancedTerminalDocument OpenTerminal()
        {
            Ui.Invoke(main.Form, "navEnhancedTerminal_Click", null, EventArgs.Empty);
            // The terminal just opened is taken as the last of the form's terminal documents.
            EnhancedTerminalDocument terminal = main.Form.EnhancedTerminalDocuments.Last();
            // Both conditions are needed: the session must be alive and the prompt shown before
            // any text is sent.
            Ui.WaitUntil(() => terminal.IsSessionAlive && Screen(terminal).Contains("> "));
            return terminal;
        }

        private static string Screen(EnhancedTerminalDocument terminal)
        {
            // Joins the Text of each child and of all its descendants, each control before its
            // descendants, with no separator, so a Contains match can span two controls.
            return Ui.Find<Control>(terminal, "terminal").Controls.Cast<Control>().SelectMany(c => Ui.Descendants(c).Prepend(c)).Select(c => c.Text).Aggregate("", (a, b) => a + b);
        }

        private static void SendBuffer(EnhancedTerminalDocument terminal, string text)
        {
            // Fills the buffer and presses Send, as a user would.
            Ui.Find<MemoEdit>(terminal, "txtBuffer").Text = text;
            Ui.Click(terminal, "btnSend");
        }

        [Fact]
        public void APromptIsAnsweredFollowedAndRecordedInTheProjectsHistory()
        {
            EnhancedTerminalDocument terminal = OpenTerminal();
            var statuses = new List<TerminalStatus>();
            terminal.StatusChanged += (s, status) => statuses.Add(status);
            // The session row must belong to the project, carry the label "Site", be active and
            // have permissions not skipped.
            TerminalSession session = new TerminalSessionRepository(main.Factory).GetById(terminal.SessionId.Value);
            Assert.Equal((project.Id, "Site", true, false), (session.ProjectId, session.Label, session.IsActive, session.SkipPermissions));
            Assert.Contains("site", Screen(terminal));

            SendBuffer(terminal, "explain the build");
            Ui.WaitUntil(() => Screen(terminal).Contains("You said: explain the build"));
            // Statuses are collected from the moment of subscribing, so this requires the reply to
            // have passed through Working and settled back at Idle.
            Ui.WaitUntil(() => statuses.Contains(TerminalStatus.Working) && terminal.CurrentStatus == TerminalStatus.Idle);

            // Sending empties the buffer.
            Assert.Equal(string.Empty, Ui.Find<MemoEdit>(terminal, "txtBuffer").Text);
            Assert.Contains("You said: explain the build", terminal.LastReplyText);
            // Single requires exactly one history entry for the project, recorded as a Send and
            // linked to this session.
            PromptHistoryEntry entry = new PromptHistoryRepository(main.Factory).Search(project.Id).Single();
            Assert.Equal(("explain the build", PromptSource.Send, terminal.SessionId), (entry.PromptText, entry.Source, entry.TerminalSessionId));
            Assert.Contains(main.Form.TerminalStateRegistry.GetAll(), t => t.Label == "Site" && t.Status == TerminalStatus.Idle);

            Ui.Invoke(main.Form, "navTerminalMonitor_Click", null, EventArgs.Empty);
            var monitor = (TerminalMonitorDocument)Tabs.Documents.Last().Control;
            // Label and History are read by reflection from the grid row object.
            var rows = Ui.Field<DevExpress.XtraGrid.Views.Grid.GridView>(monitor, "gridViewTerminals");
            Ui.WaitUntil(() => rows.RowCount == 1);
            object row = rows.GetRow(0);
            Assert.Equal("Site", row.GetType().GetProperty("Label").GetValue(row));
            Assert.Contains("-> Working ", (string)row.GetType().GetProperty("History").GetValue(row));
        }

        [Fact]
        public void ALongPromptGoesAsAFileAndClosingALiveTerminalAsksFirst()
        {
            // The prompt below is 38 characters, well over the threshold of 20.
            Program.CurrentSettings().BufferToFileThresholdChars = 20;
            EnhancedTerminalDocument terminal = OpenTerminal();

            SendBuffer(terminal, "a prompt longer than twenty characters");
            Ui.WaitUntil(() => Screen(terminal).Contains("You said: @\""));

            PromptHistoryEntry entry = new PromptHistoryRepository(main.Factory).Search(project.Id).Single();
            // The recorded text has the form @"path": starting at index 2 and taking Length − 3
            // characters drops the leading @" and the closing quote. A text of 14 characters gives
            // the 11 characters at indexes 2 to 12.
            string file = entry.PromptText.Substring(2, entry.PromptText.Length - 3);
            Assert.Equal("a prompt longer than twenty characters", File.ReadAllText(file));

            Document tab = Tabs.Documents.OfType<Document>().Single(d => d.Control == terminal);
            // The replies answer the confirmation dialogs in order: the first close gets No, the
            // second Yes.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No), ModalAnswers.Reply(DialogResult.Yes)))
            {
                Tabs.Controller.Close(tab);
                Ui.Pump();
                // Answering No keeps the tab and its session.
                Assert.True(terminal.IsSessionAlive);
                Tabs.Controller.Close(tab);
                Ui.Pump();
                // Each close attempt showed its own confirmation, with the same caption both
                // times.
                Assert.Equal(new[] { "Close Terminal", "Close Terminal" }, answers.Captions);
            }
            Assert.True(terminal.IsDisposed);
            // Closing with Yes disposes the document and marks the session row inactive.
            Assert.False(new TerminalSessionRepository(main.Factory).GetById(terminal.SessionId.Value).IsActive);
        }

        [Fact]
        public void TheStatusBadgeShowsOnlyWhileItsTabIsInTheStripClearOfItsArrows()
        {
            // The two side panels leave the documents a narrow strip.
            main.Form.Width = 1400;
            Ui.Invoke(main.Form, "navProjectExplorer_Click", null, EventArgs.Empty);
            Ui.Invoke(main.Form, "navProjectNotes_Click", null, EventArgs.Empty);
            EnhancedTerminalDocument terminal = OpenTerminal();
            // The badge is the one overlay window the form owns.
            Form badge = main.Form.OwnedForms.Single(f => f is ZaldeRix.App.CustomControls.TabIconOverlayWindow);
            Assert.True(badge.Visible);

            OpenTerminal();
            foreach (string open in new[] { "navTerminalMonitor_Click", "navScheduledPrompts_Click", "navSearcher_Click" })
                Ui.Invoke(main.Form, open, null, EventArgs.Empty);
            Ui.Pump(100);
            Assert.False(badge.Visible);

            Tabs.ActivateDocument(terminal);
            Ui.Pump(100);
            // The terminal sits in a tab page whose parent is the strip.
            var strip = (TabControl)terminal.Parent.Parent;
            Assert.True(badge.Visible);
            // Once the terminal is active again, the badge must lie inside its tab header on
            // screen.
            Assert.True(strip.RectangleToScreen(strip.GetTabRect(strip.SelectedIndex)).Contains(badge.Bounds));

            // With the strip at its left end, a wider side panel leaves it ending just past the header: its scroll arrows lie over the badge's place.
            Tabs.ActivateDocument(Tabs.Documents[0].Control);
            Ui.Pump(100);
            int index = strip.TabPages.IndexOf((TabPage)terminal.Parent);
            Control explorer = main.Panels<ProjectExplorerPanel>().Single().Parent.Parent;
            // If the strip narrows by the same amount, the tab's right edge ends up 10 pixels
            // inside the strip. For example, with a width of 800 and a tab ending at 500, the
            // panel widens by 290 and the tab ends 10 pixels short of the 510 left. The tab still
            // fits, but the badge must hide under the arrows.
            int widening = strip.ClientSize.Width - strip.GetTabRect(index).Right - 10;
            explorer.Width += widening;
            Ui.Pump(100);
            Assert.True(strip.ClientRectangle.Contains(strip.GetTabRect(index)));
            Assert.False(badge.Visible);

            // A second panel squeezes the strip and moves it on screen.
            explorer.Width -= widening;
            Tabs.ActivateDocument(terminal);
            Ui.Invoke(main.Form, "navProjectExplorer_Click", null, EventArgs.Empty);
            Ui.Pump(100);
            Assert.True(badge.Visible);
            // The badge must follow the tab to its new place on screen.
            Assert.True(strip.RectangleToScreen(strip.GetTabRect(strip.SelectedIndex)).Contains(badge.Bounds));
        }

        [Fact]
        public void TheAutoTestSwitchOpensATerminalForTheProjectNamed()
        {
            // Program.Main, given --autotest <path>, finds the project of that path and does this on Shown.
            Project named = new ProjectRepository(main.Factory).GetAll().Single(p => p.Path == project.Path);
            // Clearing the current project means the binding checked below can only come from the
            // project passed in.
            Program.SetCurrentProject(null);
            main.Form.AutoTestEnhancedTerminal(named);

            EnhancedTerminalDocument terminal = main.Form.EnhancedTerminalDocuments.Single();
            Assert.Equal(project.Id, terminal.BoundProjectId);
            // The session opens in the project's folder, whose path appears on screen.
            Ui.WaitUntil(() => terminal.IsSessionAlive && Screen(terminal).Contains(project.Path));
        }
    }
}
