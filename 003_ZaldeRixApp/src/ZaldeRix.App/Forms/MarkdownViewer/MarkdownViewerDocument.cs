/*
 * Shows a Markdown file as rendered HTML in a WebView2 pane beside a tree of its headings.
 * Rendering needs the WebView2 core, so a path set through LoadFile before that core exists is
 * only stored, and Load renders it once initialization finishes. RenderCurrentFile reads the file,
 * sends the HTML to the web view and rebuilds the tree from the same text. Picking a tree node
 * scrolls the page to that heading's anchor by script. Both exports end with a toast that offers
 * to open the written file.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Web.WebView2.Core;
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Markdown;
using ZaldeRix.Core.Models;

namespace ZaldeRix.App.Forms.MarkdownViewer
{
    // Document view of a .md file: a TreeList outline of its headings beside a WebView2 pane
    // showing the rendered HTML, with open, reload and HTML/PDF export buttons.
    public class MarkdownViewerDocument : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Null until LoadFile runs; rendering and reload are skipped while it is null.
        /// </summary>
        private String _filePath;
        /// <summary>
        /// Set only by BindToProject; nothing in this control clears it again.
        /// </summary>
        private Project _boundProject;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SplitContainerControl splitContainer;
        private DevExpress.XtraTreeList.TreeList treeOutline;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colOutlineText;
        private DevExpress.XtraEditors.PanelControl pnlToolbar;
        private DevExpress.XtraEditors.SimpleButton btnOpenFile;
        private DevExpress.XtraEditors.SimpleButton btnReload;
        private DevExpress.XtraEditors.SimpleButton btnExportHtml;
        private DevExpress.XtraEditors.SimpleButton btnExportPdf;
        private Microsoft.Web.WebView2.WinForms.WebView2 webView;

        public String FilePath
        {
            get { return _filePath; }
        }

        // Whether this view has been bound to a project through BindToProject.
        public Boolean IsBound
        {
            get { return _boundProject != null; }
        }

        public Project BoundProject
        {
            get { return _boundProject; }
        }

        public MarkdownViewerDocument()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);  // translates the control's captions in place.
        }

        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private async void MarkdownViewerDocument_Load(object sender, EventArgs e)
        {
            // Uses the application's shared WebView2 environment.
            DiagLog("Load entered, _filePath=[" + _filePath + "]");
            // The core cannot exist before this await completes, so LoadFile calls made earlier
            // have only stored the path.
            CoreWebView2Environment env = await Program.GetWebViewEnvironmentAsync();
            DiagLog("Load: GetSharedWebView2EnvironmentAsync returned");
            await webView.EnsureCoreWebView2Async(env);
            DiagLog("Load: EnsureCoreWebView2Async returned");
            // Renders the path that LoadFile stored before the core was ready.
            if (_filePath != null)
            {
                RenderCurrentFile();
            }
            DiagLog("Load exiting");
        }

        private void treeOutline_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            // The Tag is the MarkdownOutlineNode that AppendOutlineNode attached to this row;
            // other tags give null and are ignored.
            MarkdownOutlineNode node = e.Node == null
                ? null
                : e.Node.Tag as MarkdownOutlineNode;
            if ((node == null) || String.IsNullOrEmpty(node.AnchorId))
            {
                return;
            }

            // Before the core is ready there is no page to scroll, so the selection is dropped.
            if (webView.CoreWebView2 == null)
            {
                return;
            }

            // Backslashes are escaped before quotes so the id stays inside the single-quoted
            // script string: an id a'b becomes 'a\'b'. Escaping quotes first would double the
            // backslash just added and end the string early.
            String script =
                "document.getElementById('" + node.AnchorId.Replace("\\", "\\\\").Replace("'", "\\'") + "')."
                + "scrollIntoView({ behavior: 'smooth', block: 'start' });";
            // Not awaited; the scroll runs after the handler returns and its result is ignored.
            webView.CoreWebView2.ExecuteScriptAsync(script);
        }

        private void btnOpenFile_Click(object sender, EventArgs e)
        {
            // The button is hidden once the view is bound to a project.
            using (XtraOpenFileDialog dialog = new XtraOpenFileDialog()
            {
                Filter = Localizer2.Translate("MarkdownViewerDocument.filter.Markdown", "Markdown files|*.md|All files|*.*"),
            })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    LoadFile(dialog.FileName);
                }
            }
        }

        private void btnReload_Click(object sender, EventArgs e)
        {
            // Does nothing until a file is set and the core is ready.
            if (_filePath != null && webView.CoreWebView2 != null)
            {
                RenderCurrentFile();
            }
        }

        private void btnExportHtml_Click(object sender, EventArgs e)
        {
            using (XtraSaveFileDialog dialog = new XtraSaveFileDialog()
            {
                Filter = Localizer2.Translate("MarkdownViewerDocument.filter.Html", "HTML files|*.html"),
                DefaultExt = "html",
            })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Reads the file from disk again, so the export follows its current contents
                    // rather than the shown page. With no file or a missing one, File.Exists is
                    // false and the rendering of empty text is written.
                    String markdown = File.Exists(_filePath)
                        ? File.ReadAllText(_filePath)
                        : String.Empty;
                    File.WriteAllText(dialog.FileName, MarkdownRenderer.RenderToHtml(markdown));
                    ShowExportSuccessToast(dialog.FileName);
                }
            }
        }

        private async void btnExportPdf_Click(object sender, EventArgs e)
        {
            // Without a core there is no page to print, so the dialog is not shown.
            if (webView.CoreWebView2 == null)
            {
                return;
            }
            using (XtraSaveFileDialog dialog = new XtraSaveFileDialog()
            {
                Filter = Localizer2.Translate("MarkdownViewerDocument.filter.Pdf", "PDF files|*.pdf"),
                DefaultExt = "pdf",
            })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    // Prints the page as last rendered, which may lag behind the file if it
                    // changed after the last render or reload.
                    await webView.CoreWebView2.PrintToPdfAsync(dialog.FileName);
                    ShowExportSuccessToast(dialog.FileName);
                }
            }
        }

        public void LoadFile(String filePath)
        {
            DiagLog("LoadFile entered, filePath=[" + filePath + "], CoreWebView2 already ready=" + (webView.CoreWebView2 != null).ToString());
            // Stored even when the core is not ready, so the Load handler can render it later.
            _filePath = filePath;
            if (webView.CoreWebView2 != null)
            {
                RenderCurrentFile();
            }
        }

        // Binds the view to a project and hides the open-file button.
        public void BindToProject(Project project)
        {
            _boundProject = project;
            btnOpenFile.Visible = false;
            btnOpenFile.Enabled = false;
        }

        /// <summary>
        /// Callers must check that CoreWebView2 is non-null first; it is dereferenced without a
        /// check.
        /// </summary>
        private void RenderCurrentFile()
        {
            DiagLog("RenderCurrentFile entered for _filePath=[" + _filePath + "]");
            // A missing file gives empty text, so both the page and the outline become empty.
            String markdown = File.Exists(_filePath)
                ? File.ReadAllText(_filePath)
                : String.Empty;
            // The HTML and the outline come from the same text, so the tree matches the page
            // shown.
            webView.CoreWebView2.NavigateToString(MarkdownRenderer.RenderToHtml(markdown));
            RebuildOutline(markdown);
            DiagLog("RenderCurrentFile exiting, markdown length=" + markdown.Length.ToString());
        }

        // Appends a timestamped line to the diagnostics log in the temp folder when enabled.
        private static void DiagLog(String message)
        {
            // No logging before Program reports it is initialized.
            if (!Program.IsInitialized)
            {
                return;
            }
            try
            {
                // The empty catch keeps a failed write from breaking the viewer.
                File.AppendAllText(
                    Path.Combine(Path.GetTempPath(), "ZaldeRix_TerminalDiagnostics.log"),
                    DateTime.Now.ToString("HH:mm:ss.fff") + " [MarkdownViewerDocument] " + message + Environment.NewLine);
            }
            catch
            {
            }
        }

        private void RebuildOutline(String markdownText)
        {
            // Clearing first keeps headings of the previous file out of the tree.
            treeOutline.Nodes.Clear();
            foreach (MarkdownOutlineNode topLevel in MarkdownOutlineBuilder.BuildOutline(markdownText))
            {
                AppendOutlineNode(topLevel, null);
            }
            treeOutline.ExpandAll();
        }

        private void AppendOutlineNode(MarkdownOutlineNode node, DevExpress.XtraTreeList.Nodes.TreeListNode parentNode)
        {
            // The outline node goes in as the row's tag, which FocusedNodeChanged reads back.
            // Recursing through Children gives the tree the same nesting as the outline.
            DevExpress.XtraTreeList.Nodes.TreeListNode treeNode = treeOutline.AppendNode(
                new Object[] { node.Text },
                parentNode,
                node);
            foreach (MarkdownOutlineNode child in node.Children)
            {
                AppendOutlineNode(child, treeNode);
            }
        }

        private void ShowExportSuccessToast(String exportedFilePath)
        {
            ZaldeRix.App.CustomControls.Toast.ClaudeToast toast = ZaldeRix.App.CustomControls.Toast.ClaudeToaster.Question(
                ParentForm,
                Localizer2.Translate("MarkdownViewerDocument.toast.ExportTitle", "Export Successful"),
                Localizer2.Translate("MarkdownViewerDocument.toast.ExportBody", "The file was exported successfully. Open it now?"),
                false,
                ZaldeRix.App.CustomControls.Toast.ToastType.Success,
                ZaldeRix.App.CustomControls.Toast.HorizontalPosition.Center,
                ZaldeRix.App.CustomControls.Toast.VerticalPosition.Top,
                5000);
            // Result is read only when the toast closes; a true result starts the exported file
            // with Process.Start.
            toast.OnClose += (s, e) =>
            {
                if (toast.Result)
                {
                    Process.Start(exportedFilePath);
                }
            };
        }

        private void InitializeComponent()
        {
            this.splitContainer = new DevExpress.XtraEditors.SplitContainerControl();
            this.treeOutline = new DevExpress.XtraTreeList.TreeList();
            this.colOutlineText = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.webView = new Microsoft.Web.WebView2.WinForms.WebView2();
            this.pnlToolbar = new DevExpress.XtraEditors.PanelControl();
            this.btnOpenFile = new DevExpress.XtraEditors.SimpleButton();
            this.btnReload = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportHtml = new DevExpress.XtraEditors.SimpleButton();
            this.btnExportPdf = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).BeginInit();
            this.splitContainer.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).BeginInit();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeOutline)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.webView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlToolbar)).BeginInit();
            this.pnlToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer
            // 
            this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer.Location = new System.Drawing.Point(0, 0);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Panel1.Controls.Add(this.treeOutline);
            this.splitContainer.Panel1.Text = "Panel1";
            this.splitContainer.Panel2.Controls.Add(this.webView);
            this.splitContainer.Panel2.Controls.Add(this.pnlToolbar);
            this.splitContainer.Panel2.Text = "Panel2";
            this.splitContainer.Size = new System.Drawing.Size(800, 600);
            this.splitContainer.SplitterPosition = 220;
            this.splitContainer.TabIndex = 0;
            // 
            // treeOutline
            // 
            this.treeOutline.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colOutlineText});
            this.treeOutline.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeOutline.Location = new System.Drawing.Point(0, 0);
            this.treeOutline.Name = "treeOutline";
            this.treeOutline.OptionsBehavior.Editable = false;
            this.treeOutline.OptionsView.ShowColumns = false;
            this.treeOutline.OptionsView.ShowHorzLines = false;
            this.treeOutline.OptionsView.ShowIndicator = false;
            this.treeOutline.OptionsView.ShowVertLines = false;
            this.treeOutline.Size = new System.Drawing.Size(220, 600);
            this.treeOutline.TabIndex = 0;
            this.treeOutline.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.treeOutline_FocusedNodeChanged);
            // 
            // colOutlineText
            // 
            this.colOutlineText.Caption = "Outline";
            this.colOutlineText.FieldName = "Text";
            this.colOutlineText.Name = "colOutlineText";
            this.colOutlineText.Visible = true;
            this.colOutlineText.VisibleIndex = 0;
            this.colOutlineText.Width = 200;
            // 
            // webView
            // 
            this.webView.AllowExternalDrop = true;
            this.webView.CreationProperties = null;
            this.webView.DefaultBackgroundColor = System.Drawing.Color.White;
            this.webView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webView.Location = new System.Drawing.Point(0, 36);
            this.webView.Name = "webView";
            this.webView.Size = new System.Drawing.Size(570, 564);
            this.webView.TabIndex = 1;
            this.webView.ZoomFactor = 1D;
            // 
            // pnlToolbar
            // 
            this.pnlToolbar.Controls.Add(this.btnOpenFile);
            this.pnlToolbar.Controls.Add(this.btnReload);
            this.pnlToolbar.Controls.Add(this.btnExportHtml);
            this.pnlToolbar.Controls.Add(this.btnExportPdf);
            this.pnlToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlToolbar.Location = new System.Drawing.Point(0, 0);
            this.pnlToolbar.Name = "pnlToolbar";
            this.pnlToolbar.Size = new System.Drawing.Size(570, 36);
            this.pnlToolbar.TabIndex = 0;
            // 
            // btnOpenFile
            // 
            this.btnOpenFile.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnOpenFile.ImageOptions.SvgImage = ImageResources.ResourceIcon44();
            this.btnOpenFile.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.btnOpenFile.Location = new System.Drawing.Point(4, 4);
            this.btnOpenFile.Name = "btnOpenFile";
            this.btnOpenFile.Size = new System.Drawing.Size(32, 28);
            this.btnOpenFile.TabIndex = 0;
            this.btnOpenFile.ToolTip = "Open Markdown File";
            this.btnOpenFile.Click += new System.EventHandler(this.btnOpenFile_Click);
            // 
            // btnReload
            // 
            this.btnReload.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnReload.ImageOptions.SvgImage = ImageResources.ResourceIcon08();
            this.btnReload.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.btnReload.Location = new System.Drawing.Point(38, 4);
            this.btnReload.Name = "btnReload";
            this.btnReload.Size = new System.Drawing.Size(32, 28);
            this.btnReload.TabIndex = 1;
            this.btnReload.ToolTip = "Reload File";
            this.btnReload.Click += new System.EventHandler(this.btnReload_Click);
            // 
            // btnExportHtml
            // 
            this.btnExportHtml.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnExportHtml.ImageOptions.SvgImage = ImageResources.ResourceIcon29();
            this.btnExportHtml.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.btnExportHtml.Location = new System.Drawing.Point(72, 4);
            this.btnExportHtml.Name = "btnExportHtml";
            this.btnExportHtml.Size = new System.Drawing.Size(32, 28);
            this.btnExportHtml.TabIndex = 2;
            this.btnExportHtml.ToolTip = "Export to HTML";
            this.btnExportHtml.Click += new System.EventHandler(this.btnExportHtml_Click);
            // 
            // btnExportPdf
            // 
            this.btnExportPdf.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.TopLeft;
            this.btnExportPdf.ImageOptions.SvgImage = ImageResources.ResourceIcon30();
            this.btnExportPdf.ImageOptions.SvgImageSize = new System.Drawing.Size(24, 24);
            this.btnExportPdf.Location = new System.Drawing.Point(106, 5);
            this.btnExportPdf.Name = "btnExportPdf";
            this.btnExportPdf.Size = new System.Drawing.Size(32, 28);
            this.btnExportPdf.TabIndex = 3;
            this.btnExportPdf.ToolTip = "Export to PDF";
            this.btnExportPdf.Click += new System.EventHandler(this.btnExportPdf_Click);
            // 
            // MarkdownViewerDocument
            // 
            this.Controls.Add(this.splitContainer);
            this.Name = "MarkdownViewerDocument";
            this.Size = new System.Drawing.Size(800, 600);
            this.Load += new System.EventHandler(this.MarkdownViewerDocument_Load);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel1)).EndInit();
            this.splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer.Panel2)).EndInit();
            this.splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
            this.splitContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeOutline)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.webView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlToolbar)).EndInit();
            this.pnlToolbar.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
