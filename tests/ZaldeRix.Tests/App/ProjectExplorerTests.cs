/*
 * Drives the Project Explorer panel inside a full main window whose active project points at a
 * temp folder holding readme.md, notes.txt and docs/guide.md. Rows are read back from the grid
 * view as ExplorerEntry objects, and the shown folder comes from the folder navigator's Path, so
 * every check goes through what the panel displays. Context-menu commands are run in the order a
 * user gives them: focus a row, raise the menu's Opening handler, click the item, then pump
 * messages. Input boxes and confirmations are answered through ModalAnswers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using ZaldeRix.App.CustomControls.FolderNavigator;
using ZaldeRix.App.Forms.MarkdownViewer;
using ZaldeRix.App.Forms.ProjectExplorer;

namespace ZaldeRix.Tests.App
{
    /// <summary>The Project Explorer as the main window opens it from the side menu, on the active project's folder.</summary>
    public class ProjectExplorerTests : IDisposable
    {
        /// <summary>
        /// One window per test; its constructor creates and activates the project before any file
        /// is written.
        /// </summary>
        private readonly ProjectWindow window = new ProjectWindow();
        private readonly ProjectExplorerPanel panel;

        public ProjectExplorerTests()
        {
            // The files exist before the side menu opens the explorer, so the first listing
            // already holds them.
            window.Write("readme.md", "# Readme");
            window.Write("notes.txt", "n");
            window.Write(Path.Combine("docs", "guide.md"), "# Guide");
            window.SideMenu("navProjectExplorer");
            // Assert.Single fails if the side menu showed no explorer panel or more than one.
            panel = Assert.Single(window.Panels<ProjectExplorerPanel>());
        }

        public void Dispose()
        {
            window.Dispose();
        }

        /// <summary>
        /// Designer fields are private and are read by reflection through Ui.Field; these
        /// properties re-read the grid on every use, so they always match the current listing.
        /// </summary>
        private GridView View => Ui.Field<GridView>(panel, "gridViewFiles");

        /// <summary>
        /// Rows are walked by visible index from 0 to RowCount - 1, so Names follows the grid's
        /// display order.
        /// </summary>
        private ExplorerEntry[] Entries => Enumerable.Range(0, View.RowCount).Select(i => (ExplorerEntry)View.GetRow(i)).ToArray();

        private string[] Names => Entries.Select(e => e.Name).ToArray();

        private string Shown => Ui.Field<FolderNavigatorControl>(panel, "folderNavigator").Path;

        private void Menu(string item, string entry = null)
        {
            // Without an entry the focus is left as it is, which Paste and New Folder rely on.
            if (entry != null)
                View.FocusedRowHandle = Array.IndexOf(Names, entry);
            // The Opening handler runs before the click, as a real right click would raise it,
            // with a null sender and a fresh CancelEventArgs.
            Ui.Invoke(panel, "contextMenu_Opening", null, new CancelEventArgs());
            Ui.Field<ToolStripMenuItem>(panel, item).PerformClick();
            // Pumping lets the refresh queued by the command finish before the test reads the
            // grid.
            Ui.Pump();
        }

        /// <summary>
        /// Answers an input box by typing into its only TextBox and pressing its OK button; Single
        /// fails if the box has more than one text box or more than one OK button.
        /// </summary>
        private static Action<Form> Type(string text) => form =>
        {
            Ui.Descendants(form).OfType<TextBox>().Single().Text = text;
            Ui.Descendants(form).OfType<Button>().Single(b => b.Text == "OK").PerformClick();
        };

        [Fact]
        public void TheProjectsFolderIsListedAndBrowsedIntoASubfolderBackForwardAndUp()
        {
            // The label joins the group name and the project name with " > ".
            Assert.Equal("Work > Site", Ui.Find<LabelControl>(panel, "lblGroupPath").Text);
            Assert.Equal(new[] { "docs", "notes.txt", "readme.md" }, Names);
            Assert.Equal(new[] { "File folder", "File", "File" }, Entries.Select(e => e.TypeName));
            Assert.All(Entries, e => Assert.NotNull(e.Image));
            // Up is disabled at the project's own folder.
            Assert.False(Ui.Find<Control>(panel, "btnUp").Enabled);

            // Open on a folder row browses into it instead of opening a document.
            Menu("menuOpen", "docs");
            Assert.Equal(Path.Combine(window.Folder, "docs"), Shown);
            Assert.Equal(new[] { "guide.md" }, Names);

            // Back returns to the project folder and enables Forward, which then steps into docs
            // again.
            Ui.Click(panel, "btnBack");
            Assert.Equal(window.Folder, Shown);
            Assert.True(Ui.Find<Control>(panel, "btnForward").Enabled);
            Ui.Click(panel, "btnForward");
            Assert.Equal(new[] { "guide.md" }, Names);
            // Up from docs goes to its parent, the project folder, where Up is disabled again and
            // the three root rows are back.
            Ui.Click(panel, "btnUp");
            Assert.Equal(window.Folder, Shown);
            Assert.Equal(3, View.RowCount);
            Assert.False(Ui.Find<Control>(panel, "btnUp").Enabled);
        }

        [Fact]
        public void TheNavigatorsFolderButtonListsTheSubfoldersToGoInto()
        {
            var navigator = Ui.Field<FolderNavigatorControl>(panel, "folderNavigator");
            // The left mouse-up handler is invoked directly; it fills the navigator's popup menu
            // with the shown folder's subfolders, here only docs, each with an icon.
            Ui.Invoke(navigator, "OnFolderButtonMouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            var menu = Ui.Field<ContextMenuStrip>(navigator, "_popupMenu");
            ToolStripItem docs = Assert.Single(menu.Items.Cast<ToolStripItem>());
            Assert.NotNull(docs.Image);

            docs.PerformClick();
            // The menu is closed and messages pumped before the listing is read, which by then
            // shows the inside of docs.
            menu.Close();
            Ui.Pump();
            Assert.Equal(new[] { "guide.md" }, Names);
        }

        [Fact]
        public void AMarkdownFileOpensInAMarkdownViewerTabBoundToTheProject()
        {
            // Open on a .md file adds a Markdown viewer tab to the main window's documents instead
            // of browsing.
            Menu("menuOpen", "readme.md");

            var viewer = Assert.IsType<MarkdownViewerDocument>(window.Documents.Last());
            Assert.Equal(Path.Combine(window.Folder, "readme.md"), viewer.FilePath);
            // Assert.Same: the viewer holds the very Project object of the window, not an equal
            // copy.
            Assert.Same(window.Project, viewer.BoundProject);
            // The heading line appears as Readme without its # marker.
            Assert.Contains("Readme", Ui.Descendants(viewer).OfType<TextBox>().Single().Lines);
        }

        [Fact]
        public void EntriesAreRenamedAndFoldersCreatedThroughTheInputBox()
        {
            // The typed name replaces notes.txt on disk and in the listing.
            using (new ModalAnswers(Type("todo.txt")))
                Menu("menuRename", "notes.txt");
            Assert.Equal(new[] { "docs", "readme.md", "todo.txt" }, Names);
            using (var answers = new ModalAnswers(Type("readme.md"), ModalAnswers.Reply(DialogResult.OK)))
            {
                Menu("menuRename", "todo.txt");
                Assert.Equal(new[] { "Rename", "Rename" }, answers.Captions);
            }
            Assert.Equal(new[] { "docs", "readme.md", "todo.txt" }, Names);

            // New Folder needs no focused entry; the folder is created in the shown folder and
            // listed at once.
            using (new ModalAnswers(Type("assets")))
                Menu("menuNewFolder");
            Assert.True(Directory.Exists(Path.Combine(window.Folder, "assets")));
            Assert.Equal(new[] { "assets", "docs", "readme.md", "todo.txt" }, Names);
        }

        [Fact]
        public void CopyPastesBesideUnderANewNameAndCutMovesIntoAnotherFolderOnce()
        {
            // Pasting a copy into its own folder adds " - Copy" before the extension.
            Menu("menuCopy", "notes.txt");
            Menu("menuPaste");
            Assert.Equal(new[] { "docs", "notes - Copy.txt", "notes.txt", "readme.md" }, Names);

            // Cut, browse into docs, Paste: the file is moved, so it leaves the project folder.
            Menu("menuCut", "readme.md");
            Menu("menuOpen", "docs");
            Menu("menuPaste");
            Assert.Equal(new[] { "guide.md", "readme.md" }, Names);
            Assert.False(File.Exists(Path.Combine(window.Folder, "readme.md")));
            // Reopening the menu after the move shows Paste disabled, so a cut is pasted only
            // once.
            Ui.Invoke(panel, "contextMenu_Opening", null, new CancelEventArgs());
            Assert.False(Ui.Field<ToolStripMenuItem>(panel, "menuPaste").Enabled);
        }

        [Fact]
        public void AFolderDroppedOntoItselfStaysWhereItIs()
        {
            // The grid hosts a DataGridView; the drop point is the centre of the docs row, turned
            // into screen coordinates as drag events carry them.
            DataGridView table = Ui.Find<GridControl>(panel, "gridFiles").Controls.OfType<DataGridView>().Single();
            Rectangle row = table.GetRowDisplayRectangle(Array.IndexOf(Names, "docs"), false);
            Point drop = table.PointToScreen(new Point(row.Left + row.Width / 2, row.Top + row.Height / 2));
            string docs = Path.Combine(window.Folder, "docs");
            // The drag data is docs' own path dropped onto the docs row; the folder, its file and
            // the listing stay as they were.
            Ui.Invoke(panel, "gridFiles_DragDrop", null, new DragEventArgs(new DataObject(docs), 0, drop.X, drop.Y, DragDropEffects.All, DragDropEffects.Copy));
            Ui.Pump();
            Assert.True(File.Exists(Path.Combine(docs, "guide.md")));
            Assert.Equal(new[] { "docs", "notes.txt", "readme.md" }, Names);
        }

        [Fact]
        public void DeleteAsksAndSendsToTheTrash()
        {
            // Answering No keeps the folder; the captions show exactly one confirmation was asked.
            using (var answers = new ModalAnswers(ModalAnswers.Reply(DialogResult.No)))
            {
                Menu("menuDelete", "docs");
                Assert.Equal(new[] { "Confirm Delete" }, answers.Captions);
            }
            Assert.True(Directory.Exists(Path.Combine(window.Folder, "docs")));

            using (new ModalAnswers(ModalAnswers.Reply(DialogResult.Yes)))
                Menu("menuDelete", "docs");
            Assert.Equal(new[] { "notes.txt", "readme.md" }, Names);
            // The trash is the freedesktop location: $XDG_DATA_HOME/Trash, or ~/.local/share/Trash
            // when that variable is unset.
            string trash = Path.Combine(Environment.GetEnvironmentVariable("XDG_DATA_HOME") ?? Path.Combine(Environment.GetEnvironmentVariable("HOME"), ".local", "share"), "Trash");
            Assert.Equal("# Guide", File.ReadAllText(Path.Combine(trash, "files", "docs", "guide.md")));
            // The trash spec's .trashinfo file records the original path the folder came from.
            Assert.Contains("Path=" + Path.Combine(window.Folder, "docs"), File.ReadAllText(Path.Combine(trash, "info", "docs.trashinfo")));
        }
    }
}
