/*
 * Checks how the main window opens Prompts Historic: from the side menu, and through
 * OpenPromptsHistoric at a given entry. Two entries of the active project, an hour apart, and one
 * of another project are inserted first. The focused grid row's Entry property, read by
 * reflection, tells which entry is selected. The second test also shows that opening again reuses
 * the panel already shown instead of adding a second one.
 */
using System;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.Forms.PromptsHistoric;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    /// <summary>Prompts Historic as the main window opens it: for the active project, and at an entry.</summary>
    public class PromptsHistoricOpeningTests : IDisposable
    {
        private readonly ProjectWindow window = new ProjectWindow();
        private readonly PromptHistoryEntry older;
        private readonly PromptHistoryEntry newer;

        public PromptsHistoricOpeningTests()
        {
            var history = new PromptHistoryRepository(window.Factory);
            older = Entry(window.Project.Id, "deploy the site", DateTime.UtcNow.AddHours(-2));
            newer = Entry(window.Project.Id, "fix the bug", DateTime.UtcNow.AddHours(-1));
            // The third entry belongs to another project and must not be listed.
            foreach (PromptHistoryEntry entry in new[] { older, newer, Entry(Guid.NewGuid(), "elsewhere", DateTime.UtcNow) })
                history.Insert(entry);
        }

        public void Dispose()
        {
            window.Dispose();
        }

        private static PromptHistoryEntry Entry(Guid projectId, string text, DateTime sentAt)
        {
            return new PromptHistoryEntry { Id = Guid.NewGuid(), ProjectId = projectId, PromptText = text, Source = PromptSource.Send, SentAt = sentAt };
        }

        private static Guid Focused(PromptsHistoricPanel panel)
        {
            // The focused row object wraps the entry; its id is read through the Entry property.
            object row = Ui.Field<GridView>(panel, "gridViewEntries").GetFocusedRow();
            return ((PromptHistoryEntry)row.GetType().GetProperty("Entry").GetValue(row)).Id;
        }

        [Fact]
        public void TheSideMenuOpensTheActiveProjectsPromptHistory()
        {
            window.SideMenu("navPromptsHistoric");

            PromptsHistoricPanel panel = Assert.Single(window.Panels<PromptsHistoricPanel>());
            Assert.Equal(window.Project.Id, panel.BoundProjectId);
            Assert.Equal(2, Ui.Field<GridView>(panel, "gridViewEntries").RowCount);
            // The newest of the project's two entries is focused when the panel opens.
            Assert.Equal(newer.Id, Focused(panel));
        }

        [Fact]
        public void OpeningAtAnEntrySelectsItInANewPanelAndInTheOneAlreadyOpen()
        {
            window.Form.OpenPromptsHistoric(window.Project, older.Id);
            PromptsHistoricPanel panel = Assert.Single(window.Panels<PromptsHistoricPanel>());
            Assert.Equal(older.Id, Focused(panel));

            window.Form.OpenPromptsHistoric(window.Project, newer.Id);
            // The same panel instance is kept, now focused on the newer entry.
            Assert.Same(panel, Assert.Single(window.Panels<PromptsHistoricPanel>()));
            Assert.Equal(newer.Id, Focused(panel));
        }
    }
}
