/*
 * Tests the Markdown Viewer opened from a ProjectWindow's side menu. The constructor writes
 * guide.md with one level-one and two level-two headings, opens the viewer, and answers its file
 * dialog with that file, so every test starts with it loaded. The tests check the page and its
 * outline tree, scrolling to a chosen heading, reloading after the file changes, and HTML and PDF
 * export. Dispose closes the window.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Forms.MarkdownViewer;

namespace ZaldeRix.Tests.App
{
    /// <summary>The Markdown Viewer as the main window opens it from the side menu.</summary>
    public class MarkdownViewerTests : IDisposable
    {
        private readonly ProjectWindow window = new ProjectWindow();
        private readonly string file;
        private readonly MarkdownViewerDocument viewer;

        public MarkdownViewerTests()
        {
            // Headings Guide, Install and Usage, each followed by one line of text.
            file = window.Write("guide.md", "# Guide\n\nIntro text.\n\n## Install\n\nRun the setup.\n\n## Usage\n\nStart it.\n");
            window.SideMenu("navMarkdownViewer");
            // The viewer is expected to be the last document after the side-menu click.
            viewer = Assert.IsType<MarkdownViewerDocument>(window.Documents.Last());
            using (new ModalAnswers(ModalAnswers.ChooseFile(file)))
                Ui.Click(viewer, "btnOpenFile");
        }

        public void Dispose()
        {
            window.Dispose();
        }

        /// <summary>
        /// The page is the one TextBox inside the viewer.
        /// </summary>
        private TextBox Page => Ui.Descendants(viewer).OfType<TextBox>().Single();

        private TreeList Outline => Ui.Find<TreeList>(viewer, "treeOutline");

        /// <summary>
        /// Flattens the outline depth-first with two spaces per level, giving "Guide", "  Install",
        /// "  Usage" for the starting file.
        /// </summary>
        private static IEnumerable<string> Flatten(IEnumerable<TreeListNode> nodes, string indent = "")
        {
            foreach (TreeListNode node in nodes)
            {
                yield return indent + node.Text;
                foreach (string child in Flatten(node.Nodes, indent + "  "))
                    yield return child;
            }
        }

        [Fact]
        public void AFileOpenedShowsWithItsOutlineAndAHeadingClickScrollsToIt()
        {
            Assert.Equal(file, viewer.FilePath);
            Assert.Contains("Run the setup.", Page.Lines);
            Assert.Equal(new[] { "Guide", "  Install", "  Usage" }, Flatten(Outline.Nodes));

            // Nodes[0].Nodes[1] is Usage; selecting it should move the caret to where the Usage
            // text starts.
            Outline.SelectedNode = Outline.Nodes[0].Nodes[1];
            Ui.Pump();
            Assert.StartsWith("Usage", Page.Text.Substring(Page.SelectionStart));
        }

        [Fact]
        public void ReloadShowsTheFileAsItIsNow()
        {
            // Rewriting the file leaves the page unchanged until btnReload is clicked.
            File.WriteAllText(file, "# Guide\n\n## Changes\n\nNew text.\n");
            Assert.DoesNotContain("New text.", Page.Lines);

            Ui.Click(viewer, "btnReload");
            Assert.Contains("New text.", Page.Lines);
            Assert.Equal(new[] { "Guide", "  Changes" }, Flatten(Outline.Nodes));
        }

        [Fact]
        public void ExportWritesHtmlAndPdfWhereTheSaveDialogSaysAndToastsIt()
        {
            string html = Path.Combine(window.Folder, "guide.html");
            string pdf = Path.Combine(window.Folder, "guide.pdf");

            // The save dialog is answered with the target path.
            using (new ModalAnswers(ModalAnswers.ChooseFile(html)))
                Ui.Click(viewer, "btnExportHtml");
            Assert.Contains("Run the setup.", File.ReadAllText(html));
            Assert.Contains("<h2", File.ReadAllText(html));
            // The success toast is found among the open forms by its title.
            Assert.Contains(Application.OpenForms.OfType<ClaudeToast>(), t => t.Title == "Export Successful");

            using (new ModalAnswers(ModalAnswers.ChooseFile(pdf)))
                Ui.Click(viewer, "btnExportPdf");
            // The test waits for the PDF to appear rather than expecting it at once after the
            // click.
            Ui.WaitUntil(() => File.Exists(pdf));
            string written = File.ReadAllText(pdf);
            Assert.StartsWith("%PDF", written);
            Assert.Contains("Run the setup.", written);

            File.Delete(pdf);
            // With no answer for the save dialog, the export is expected to write nothing.
            using (new ModalAnswers())
                Ui.Click(viewer, "btnExportPdf");
            Assert.False(File.Exists(pdf));
        }
    }
}
