/*
 * Drives the project manager dialog over a temp database, checking each button of the groups tree
 * against what the group and project repositories hold afterwards. Focus walks every node of the
 * tree depth-first through Flatten and focuses the first whose Tag passes a test, which is how
 * later steps pick the root, a group or a project to act on. Dialogs opened by buttons, such as
 * the move-target picker, the confirmations and the icon gallery, are driven through ModalAnswers
 * callbacks.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using Xunit;
using ZaldeRix.App.Forms.ProjectManager;
using ZaldeRix.Core.Models;
using ZaldeRix.Data.Repositories;

namespace ZaldeRix.Tests.App
{
    public class ProjectManagerDialogTests : IDisposable
    {
        private readonly TempDatabase db = new TempDatabase();
        private readonly GroupRepository groups;
        private readonly ProjectRepository projects;
        private readonly ProjectManagerDialog dialog;

        public ProjectManagerDialogTests()
        {
            groups = new GroupRepository(db.Factory);
            projects = new ProjectRepository(db.Factory);
            // Every repository the dialog takes is built on the same database factory, so the
            // test's own repositories see its writes.
            dialog = new ProjectManagerDialog(groups, projects, new NoteRepository(db.Factory), new PromptHistoryRepository(db.Factory),
                new TerminalSessionRepository(db.Factory), new ScheduledPromptRepository(db.Factory));
            dialog.Show();
            Ui.Pump();
        }

        public void Dispose()
        {
            // The dialog is disposed before the database it reads from.
            dialog.Dispose();
            db.Dispose();
        }

        private void Focus(Func<object, bool> isTag)
        {
            var tree = Ui.Find<TreeList>(dialog, "treeGroups");
            // First fails if no node's Tag passes the test.
            tree.FocusedNode = tree.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>()
                .SelectMany(Flatten).First(n => isTag(n.Tag));
            Ui.Pump();
        }

        /// <summary>
        /// Yields a node before its children, recursively, so nested groups and projects are all
        /// reached.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> Flatten(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            yield return node;
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode child in node.Nodes)
                foreach (var inner in Flatten(child))
                    yield return inner;
        }

        [Fact]
        public void GroupsAndProjectsAreAddedRenamedMovedAndDeleted()
        {
            Ui.Click(dialog, "btnAddGroup");
            Group first = Assert.Single(groups.GetAll());
            // A new group is named New Group.
            Assert.Equal("New Group", first.Name);

            Ui.Click(dialog, "btnAddProject");
            Project project = Assert.Single(projects.GetAll());
            // With only one group, the new project must belong to it.
            Assert.Equal(first.Id, project.GroupId);

            Ui.Find<TextEdit>(dialog, "txtName").Text = "Website";
            Ui.Find<TextEdit>(dialog, "txtPath").Text = "/src/web";
            // Save writes the edited name and path to the project.
            Ui.Click(dialog, "btnSave");
            Assert.Equal(("Website", "/src/web"), (projects.GetById(project.Id).Name, projects.GetById(project.Id).Path));

            // The root node's Tag is null or a string; with it focused, the next group is created
            // with no parent.
            Focus(tag => tag == null || tag is string);
            Ui.Click(dialog, "btnAddGroup");
            Group second = groups.GetAll().Single(g => g.Id != first.Id);
            Assert.Null(second.ParentGroupId);

            Focus(tag => tag is Project);
            // The callback picks the second group in the move dialog's own target tree and presses
            // Move.
            using (new ModalAnswers(form =>
            {
                var targets = Ui.Find<TreeList>(form, "treeTargets");
                targets.FocusedNode = targets.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().SelectMany(Flatten)
                    .First(n => n.Tag is Group g && g.Id == second.Id);
                Ui.Click(form, "btnMove");
            }))
            {
                Ui.Click(dialog, "btnMoveTo");
            }
            Assert.Equal(second.Id, projects.GetById(project.Id).GroupId);

            Focus(tag => tag is Project);
            // The first answer, No, keeps the project; the second, Yes, deletes it; both prompts
            // are captioned Confirm Delete.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No), ModalAnswers.Reply(DialogResult.Yes)))
            {
                Ui.Click(dialog, "btnDeleteNode");
                Assert.Single(projects.GetAll());
                Ui.Click(dialog, "btnDeleteNode");
                Assert.Equal(new[] { "Confirm Delete", "Confirm Delete" }, answers.Captions);
            }
            Assert.Empty(projects.GetAll());
        }

        [Fact]
        public void AnIconChosenFromTheShippedGalleryIsStoredForTheProject()
        {
            Ui.Click(dialog, "btnAddGroup");
            Ui.Click(dialog, "btnAddProject");
            string shown = null;
            // The callback reads the result count, clicks the first visible icon tile through its
            // click handler, then presses OK.
            using (new ModalAnswers(form =>
            {
                shown = Ui.Find<Label>(form, "lblResultCount").Text;
                Control first = Ui.Descendants(form).First(c => c.GetType().Name == "IconTile" && c.Visible);
                Ui.Invoke(form, "Tile_Click", first, EventArgs.Empty);
                Ui.Click(form, "btnOK");
            }))
            {
                Ui.Click(dialog, "btnChooseIcon");
            }
            Ui.Click(dialog, "btnSave");

            // The count label is read when the gallery opens, before any filter text is typed.
            Assert.Equal("Filter results: 12 icons", shown);
            Project project = Assert.Single(projects.GetAll());
            // The icon is stored by its relative gallery path with source Gallery, and GetImage
            // can load an image from it.
            Assert.Equal(("Colored/Actions/Add_32x32.png", ProjectIconSource.Gallery), (project.Icon, project.IconSource));
            Assert.NotNull(project.GetImage());
        }
    }
}
