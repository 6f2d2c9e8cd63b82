/*
 * Shows the folder tree of a bound project in a DevExpress grid that switches between a details
 * table and an icon-style explorer view, and runs file operations on what it shows. BindToProject
 * hands the project folder to the folder navigator, and the navigator's path-change event drives
 * LoadEntries. LoadEntries builds one ExplorerEntry per file system item, binds the list to the
 * grid and reapplies the name filter. Rename, delete, new folder, paste and drop each end by
 * rereading the current folder from disk rather than patching the grid. Copy and cut keep their
 * source path in the panel's own fields, and icons are cached per extension and pixel size, so a
 * view-mode change sets the size before icons are fetched again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.FolderNavigator;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Data;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.WinExplorer;

namespace ZaldeRix.App.Forms.ProjectExplorer
{
    /// <summary>
    /// Panel that lets the user view and drill into the folder tree of the selected project.
    ///
    /// <para>
    /// A ComboBox switches between a details grid and a WinExplorerView that share the same
    /// data source, and a folder navigator provides the Up button plus back/forward history.
    /// On top of that the panel shows the group/project breadcrumb, opens a folder in place on
    /// double-click, filters by file name, shows or hides columns according to the user's
    /// <c>FileExplorerColumns</c> setting, shows per-type icons, opens <c>.md</c> files through
    /// <see cref="OpenMarkdownRequested"/> and other files with their registered handler, and
    /// offers a right-click context menu plus drag-and-drop for copy/move/rename/create/delete.
    /// </para>
    /// </summary>
    public class ProjectExplorerPanel : UserControl
    {
        /// <summary>
        /// Indexed by cboViewMode.SelectedIndex, so its order must match the items added to
        /// cboViewMode in InitializeComponent. Every entry after Details must also be a
        /// WinExplorerViewStyle member name, because the view-mode handler parses it with
        /// Enum.Parse.
        /// </summary>
        private static readonly string[] ViewModeNames = { "Details", "List", "Small", "Medium", "Large", "ExtraLarge", "Tiles", "Content" };

        /// <summary>
        /// Fires with the absolute path of a Markdown file the user opens, so the host can
        /// show it in its own viewer instead of launching an external handler.
        /// </summary>
        public event Action<string> OpenMarkdownRequested;

        /// <summary>
        /// Icons shared by the Details and WinExplorer views, keyed by extension (or folder key)
        /// plus the icon size the active view needs.
        /// </summary>
        private readonly Dictionary<string, Image> _iconCache = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stored even when BindToProject returns early for a null project or a missing folder.
        /// </summary>
        private Project _boundProject;
        /// <summary>
        /// The unfiltered listing of the shown folder. ApplySearchFilter derives the grid's data
        /// source from it, and RefreshEntryIcons updates the images of its entries.
        /// </summary>
        private List<ExplorerEntry> _currentEntries = new List<ExplorerEntry>();
        /// <summary>
        /// Path recorded by Copy or Cut. A null or empty value disables Paste in the context menu.
        /// It is held only in this panel, apart from the system clipboard that Copy Path writes to.
        /// </summary>
        private string _clipboardSourcePath;
        /// <summary>
        /// Chooses between a move (true) and a copy (false) when PasteInto runs.
        /// </summary>
        private bool _clipboardIsCut;
        /// <summary>
        /// Pixel size used both to fetch icons and as part of the cache key. The starting value of
        /// 16 matches the Details view that is shown first.
        /// </summary>
        private int _currentIconSize = 16;

        public ProjectExplorerPanel()
        {
            // ApplyColumnSettings must run after InitializeComponent, because it overrides the
            // Visible and VisibleIndex values set there.
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            // Index 0 is Details, which matches the grid's initial MainView.
            cboViewMode.SelectedIndex = 0;
            ApplyColumnSettings();
        }

        private void folderNavigator_OnPathChange(string newPath)
        {
            // The new folder is loaded first, and then Back, Forward and Up are updated from the
            // navigator's history state.
            LoadEntries(newPath);
            UpdateNavButtons();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
            folderNavigator.Previous();
        }

        private void btnForward_Click(object sender, EventArgs e)
        {
            folderNavigator.Next();
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            folderNavigator.GoUp();
        }

        private void cboViewMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Example: index 4 gives Large, which selects the WinExplorer view with the Large
            // style and a 48 px icon size.
            var mode = ViewModeNames[cboViewMode.SelectedIndex];
            if (mode == "Details")
            {
                // Details uses the table view at 16 px. Icons are fetched again because an earlier
                // explorer style may have left larger images on the entries.
                gridFiles.MainView = gridViewFiles;
                _currentIconSize = 16;
                RefreshEntryIcons();
                return;
            }

            // The remaining combo entries match WinExplorerViewStyle member names, so the
            // selected text doubles as the enum-member name to look up.
            var viewStyle = (WinExplorerViewStyle)Enum.Parse(typeof(WinExplorerViewStyle), mode);
            gridFiles.MainView = gridViewFilesExplorer;
            gridViewFilesExplorer.OptionsView.Style = viewStyle;
            // The size is set before RefreshEntryIcons because GetIcon reads it both for the cache
            // key and to choose which shell call to make.
            _currentIconSize = GetIconSizeForStyle(viewStyle);
            RefreshEntryIcons();
        }

        /// <summary>
        /// Runs when the WaitTextBox raises TextWaitEnded rather than on every keystroke.
        /// ApplySearchFilter reads searchBox.Text itself.
        /// </summary>
        private void searchBox_TextWaitEnded(string text, int decimals)
        {
            ApplySearchFilter();
        }

        private void gridViewFiles_DoubleClick(object sender, EventArgs e)
        {
            // MousePosition is in screen coordinates, so it is converted to grid client
            // coordinates before the hit test. A double-click on a header or on empty space hits
            // no row and does nothing.
            var pt = gridFiles.PointToClient(Control.MousePosition);
            var hit = gridViewFiles.CalcHitInfo(pt);
            if (!hit.InRow) return;
            var entry = gridViewFiles.GetRow(hit.RowHandle) as ExplorerEntry;
            OpenEntry(entry);
        }

        private void gridViewFilesExplorer_ItemClick(object sender, WinExplorerViewItemClickEventArgs e)
        {
            // A right-click on an item shows the shared context menu.
            if (e.MouseInfo.Button == MouseButtons.Right)
            {
                // Cursor.Position is converted because Show takes a point relative to the grid
                // control.
                contextMenu.Show(gridFiles, gridFiles.PointToClient(Cursor.Position));
            }
        }

        private void gridViewFilesExplorer_ItemDoubleClick(object sender, WinExplorerViewItemDoubleClickEventArgs e)
        {
            // The item carries the row object it represents, so read it directly.
            var entry = e.ItemInfo.Row.RowKey as ExplorerEntry;
            OpenEntry(entry);
        }

        private void gridViewFiles_CustomColumnSort(object sender, CustomColumnSortEventArgs e)
        {
            // Only the icon column uses custom sorting. All other columns keep the grid's default
            // comparison.
            if (e.Column != colImageDetails) return;

            var first = e.RowObject1 as ExplorerEntry;
            var second = e.RowObject2 as ExplorerEntry;
            if (first == null || second == null) return;

            // Sorting by the icon column puts folders first, then groups files by type.
            if (first.IsFolder != second.IsFolder)
            {
                // Example: comparing a folder with a file gives -1, so the folder sorts first in
                // ascending order. Two files are compared by TypeName ignoring case.
                e.Result = first.IsFolder ? -1 : 1;
            }
            else
            {
                e.Result = string.Compare(first.TypeName, second.TypeName, StringComparison.OrdinalIgnoreCase);
            }
            // Handled tells the grid to use Result instead of its own comparison.
            e.Handled = true;
        }

        private void gridViewFiles_KeyDown(object sender, KeyEventArgs e)
        {
            // This handler is wired to the KeyDown of both views, so the shortcuts work in Details
            // and WinExplorer modes. The menu handlers are called directly and do their own null
            // checks.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    OpenEntry(GetFocusedEntry());
                    break;
                case Keys.F2:
                    menuRename_Click(sender, e);
                    break;
                case Keys.Delete:
                    menuDelete_Click(sender, e);
                    break;
                // Ctrl+Shift+N creates a folder in the navigator's current path, whatever entry is
                // focused.
                case Keys.N when e.Control && e.Shift:
                    menuNewFolder_Click(sender, e);
                    break;
            }
        }

        private void contextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Item actions are enabled only when there is a focused or selected entry. Create
            // Folder is left enabled because it acts on the current folder.
            var entry = GetFocusedEntry();
            var hasSelection = entry != null;
            menuOpen.Enabled = hasSelection;
            menuCopy.Enabled = hasSelection;
            menuCut.Enabled = hasSelection;
            menuRename.Enabled = hasSelection;
            menuDelete.Enabled = hasSelection;
            menuCopyPath.Enabled = hasSelection;
            // Paste depends on the panel's recorded path, not on the contents of the system
            // clipboard.
            menuPaste.Enabled = !string.IsNullOrEmpty(_clipboardSourcePath);
        }

        private void menuOpen_Click(object sender, EventArgs e)
        {
            OpenEntry(GetFocusedEntry());
        }

        private void menuRename_Click(object sender, EventArgs e)
        {
            var entry = GetFocusedEntry();
            if (entry == null) return;

            // The prompt is prefilled with the current name. An empty, whitespace-only or
            // unchanged result leaves the item alone and skips the refresh.
            var newName = XtraInputBox.Show(
                this,
                Localizer2.Translate("ProjectExplorerPanel.msg.RenameTitle", "Rename"),
                Localizer2.Translate("ProjectExplorerPanel.msg.RenamePrompt", "New name:"),
                entry.Name);
            if (string.IsNullOrWhiteSpace(newName) || newName == entry.Name) return;

            try
            {
                if (entry.IsFolder)
                {
                    // The VisualBasic rename calls take a bare new name in the same folder, not a
                    // path. A name containing path separators raises ArgumentException, which is
                    // caught below and shown as a warning.
                    Microsoft.VisualBasic.FileIO.FileSystem.RenameDirectory(entry.FullPath, newName);
                }
                else
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.RenameFile(entry.FullPath, newName);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ArgumentException)
            {
                XtraMessageBox.Show(
                    this,
                    ex.Message,
                    Localizer2.Translate("ProjectExplorerPanel.msg.RenameTitle", "Rename"),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
            }
            // The refresh also runs after a failed rename, so the listing shows whatever is on
            // disk.
            RefreshCurrentFolder();
        }

        private void menuDelete_Click(object sender, EventArgs e)
        {
            var entry = GetFocusedEntry();
            if (entry == null) return;

            // Button2 (No) is the default button, so pressing Enter at the prompt cancels the
            // delete.
            if (XtraMessageBox.Show(
                    this,
                    Localizer2.Translate(
                        "ProjectExplorerPanel.msg.DeleteBody",
                        "Send \"{0}\" to the Recycle Bin?",
                        entry.Name),
                    Localizer2.Translate("ProjectExplorerPanel.msg.DeleteTitle", "Confirm Delete"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            if (entry.IsFolder)
            {
                // OnlyErrorDialogs limits the shell to failure dialogs, and SendToRecycleBin moves
                // the item to the Recycle Bin instead of removing it permanently.
                Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(entry.FullPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
            }
            else
            {
                Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(entry.FullPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
            }
            RefreshCurrentFolder();
        }

        private void menuCopyPath_Click(object sender, EventArgs e)
        {
            var entry = GetFocusedEntry();
            if (entry != null)
            {
                // Writes to the system clipboard, unlike Copy and Cut, which only record a path
                // inside the panel.
                Clipboard.SetText(entry.FullPath);
            }
        }

        private void menuNewFolder_Click(object sender, EventArgs e)
        {
            var name = XtraInputBox.Show(
                this,
                Localizer2.Translate("ProjectExplorerPanel.msg.NewFolderTitle", "Create Folder"),
                Localizer2.Translate("ProjectExplorerPanel.msg.NewFolderPrompt", "Folder name:"),
                Localizer2.Translate("ProjectExplorerPanel.default.NewFolder", "New folder"));
            // Empty or whitespace input cancels. Directory.CreateDirectory does nothing if the
            // folder already exists, so reusing an existing name gives no error.
            if (string.IsNullOrWhiteSpace(name)) return;

            // The folder is created in the navigator's current path, not inside the focused entry.
            Directory.CreateDirectory(Path.Combine(folderNavigator.Path, name));
            RefreshCurrentFolder();
        }

        private void menuCopy_Click(object sender, EventArgs e)
        {
            var entry = GetFocusedEntry();
            if (entry == null) return;
            // Nothing on disk changes here. The source path is read again when Paste runs, so
            // renaming or deleting the item in between affects the paste.
            _clipboardSourcePath = entry.FullPath;
            _clipboardIsCut = false;
        }

        private void menuCut_Click(object sender, EventArgs e)
        {
            var entry = GetFocusedEntry();
            if (entry == null) return;
            _clipboardSourcePath = entry.FullPath;
            _clipboardIsCut = true;
        }

        private void menuPaste_Click(object sender, EventArgs e)
        {
            // Pastes into the navigator's current folder, not into a selected folder.
            PasteInto(folderNavigator.Path);
        }

        private void gridViewFilesExplorer_ItemDrag(object sender, WinExplorerViewDragEventArgs e)
        {
            // Only the first dragged item is carried, as its full-path string. The drop handler
            // treats a string payload as an internal move.
            if (e.Items.Length == 0) return;
            var entry = gridViewFilesExplorer.GetRow(e.Items[0]) as ExplorerEntry;
            if (entry != null)
            {
                gridFiles.DoDragDrop(entry.FullPath, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        private void gridFiles_DragEnter(object sender, DragEventArgs e)
        {
            // Accepts Windows Explorer file drops and the internal path-string drag. The effect
            // shown is Copy in both cases, although an internal drop moves the item.
            if (e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(typeof(string)))
            {
                e.Effect = DragDropEffects.Copy;
            }
        }

        private void gridFiles_DragDrop(object sender, DragEventArgs e)
        {
            // Resolved once so that both branches below use the same folder.
            var targetFolder = ResolveDropTargetFolder(new Point(e.X, e.Y));

            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // External drops are copied, not moved. Each source goes to a name chosen by
                // GetUniqueDestinationPath, so an item already in the target gets a " - Copy"
                // sibling instead of being replaced.
                var sources = (string[])e.Data.GetData(DataFormats.FileDrop);
                foreach (var source in sources)
                {
                    var dest = GetUniqueDestinationPath(targetFolder, source);
                    if (Directory.Exists(source))
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(source, dest, overwrite: true);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(source, dest, overwrite: true);
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(string)))
            {
                // Internal grid drag (Explorer-view item carries its full path string).
                var source = (string)e.Data.GetData(typeof(string));
                var dest = Path.Combine(targetFolder, Path.GetFileName(source));
                // Three cases skip the move: dropping into the folder that already holds the item,
                // onto the dragged folder itself, or into one of its subfolders. Example: source
                // C:\p\a with target C:\p\a\b matches the prefix C:\p\a\, while a sibling C:\p\ab
                // does not, which is why the separator is appended.
                if (!string.Equals(source, dest, StringComparison.OrdinalIgnoreCase)
                    && !string.Equals(targetFolder, source, StringComparison.OrdinalIgnoreCase)
                    && !targetFolder.StartsWith(source + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
                {
                    var uniqueDest = GetUniqueDestinationPath(targetFolder, source);
                    if (Directory.Exists(source))
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(source, uniqueDest, overwrite: true);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(source, uniqueDest, overwrite: true);
                    }
                }
            }

            // BeginInvoke-deferred: a synchronous refresh here could stall the drop operation.
            BeginInvoke((MethodInvoker)RefreshCurrentFolder);
        }

        private void gridViewFiles_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            // Null and DBNull values are skipped, so folders, whose Size is null, show an empty
            // cell.
            if (e.Column.FieldName == "Size" && e.Value != null && e.Value != DBNull.Value)
            {
                // Size is stored as a raw byte count; it is only formatted for display here, so
                // sorting that column still sorts by the actual underlying number.
                if (long.TryParse(e.Value.ToString(), out var byteCount))
                {
                    e.DisplayText = FormatFileSize(byteCount);
                }
            }
        }

        /// <summary>
        /// Hides every togglable column, then shows the image and name columns followed by the
        /// columns listed in the user's <c>FileExplorerColumns</c> setting, in that order.
        /// </summary>
        private void ApplyColumnSettings()
        {
            // Keys are the names stored in FileExplorerColumns. Every name in that setting must be
            // one of these keys, because the lookup below uses the indexer.
            var togglableColumns = new Dictionary<string, GridColumn>
            {
                { "Image", colImageDetails },
                { "Name", colName },
                { "DateModified", colDateModified },
                { "TypeName", colType },
                { "Size", colSize },
                { "DateCreated", colDateCreated },
                { "Attributes", colAttributes },
                { "Owner", colOwner }
            };

            var nextVisibleIndex = 0;

            var enabledIcons = new List<string>();
            enabledIcons.Add("Image");
            enabledIcons.Add("Name");
            // Image and Name are placed first. If the setting repeats either of them, that column
            // takes the later index.
            enabledIcons.AddRange(Program.CurrentSettings().FileExplorerColumns);

            foreach (var column in togglableColumns.Values)
            {
                column.Visible = false;
                // -99 keeps hidden columns out of the visible order until the loop below assigns
                // indexes.
                column.VisibleIndex = -99;
            }

            foreach (var columnIcon in enabledIcons)
            {
                // Example: a setting of [Size, Owner] gives Image 0, Name 1, Size 2 and Owner 3,
                // with the remaining columns hidden.
                var column = togglableColumns[columnIcon];
                column.Visible = true;
                column.VisibleIndex = nextVisibleIndex;
                nextVisibleIndex++;
            }
        }

        private void UpdateNavButtons()
        {
            // Mirrors the navigator's history and root state. It is called after each path change.
            btnBack.Enabled = folderNavigator.HasPrevious;
            btnForward.Enabled = folderNavigator.HasNext;
            btnUp.Enabled = folderNavigator.CanGoUp;
        }

        public void BindToProject(Project project)
        {
            _boundProject = project;
            // A null project or a folder that no longer exists leaves the label and the navigator
            // showing the previous project.
            if (project == null || !Directory.Exists(project.Path))
                return;

            // BuildGroupPath creates a new database connection factory and service each time a
            // project is bound.
            lblGroupPath.Text = BuildGroupPath(project) + " > " + project.Name;

            folderNavigator.RootPath = project.Path;
        }

        private void LoadEntries(string folderPath)
        {
            // Build a fresh list instead of clearing _currentEntries in place.
            var entries = new List<ExplorerEntry>();
            // Returns both files and subfolders as full paths. FileSystemEntrySorter sets the
            // order, which the grid keeps until a column is sorted.
            var unsortedEntries = Directory.GetFileSystemEntries(folderPath);
            var sortedEntries = ZaldeRix.Core.FileSystem.FileSystemEntrySorter.SortEntries(unsortedEntries);

            // The Owner column needs an ACL lookup per entry, so it is only read when the
            // user has that column turned on.
            var includeOwner = (Program.CurrentSettings().FileExplorerColumns != null)
                && Program.CurrentSettings().FileExplorerColumns.Contains("Owner");

            foreach (var entryPath in sortedEntries)
            {
                // Directory.Exists separates folders from files, because the entries come back as
                // plain path strings.
                var isFolder = Directory.Exists(entryPath);
                entries.Add(BuildEntry(entryPath, isFolder, includeOwner));
            }

            // The full list is bound first, and ApplySearchFilter may then replace it with a
            // filtered copy.
            gridFiles.DataSource = entries;
            // Must be assigned before ApplySearchFilter, which reads it.
            _currentEntries = entries;
            ApplySearchFilter();
        }

        private ExplorerEntry BuildEntry(string path, bool isFolder, bool includeOwner)
        {
            // Name, FullPath and IsFolder are set outside the try, so an entry keeps them even if
            // the file reads below fail.
            var entry = new ExplorerEntry
            {
                Name = Path.GetFileName(path),
                FullPath = path,
                IsFolder = isFolder
            };

            try
            {
                // The shell's own type description ("File folder", "JPG file", ...) matches
                // what the Windows shell shows for the same column.
                entry.TypeName = ShellFileInfoHelper.GetTypeName(path, isFolder);
                // Folders get a null Size, which the Size display handler leaves blank. Files
                // store FileInfo.Length in bytes.
                entry.Size = isFolder ? (long?)null : new FileInfo(path).Length;
                entry.DateModified = isFolder
                    ? Directory.GetLastWriteTime(path)
                    : File.GetLastWriteTime(path);
                entry.DateCreated = isFolder
                    ? Directory.GetCreationTime(path)
                    : File.GetCreationTime(path);
                // File.GetAttributes also works for directory paths.
                entry.Attributes = FormatAttributes(File.GetAttributes(path));
                entry.Image = GetIcon(path, isFolder);
            }
            catch (IOException)
            {
                // Shown with a plain placeholder rather than letting one unreadable entry
                // (a locked file mid-copy, a network path that disconnected) blank the whole folder view.
                entry.TypeName = isFolder ? Localizer2.Translate("ProjectExplorerPanel.type.Folder", "File folder") : Localizer2.Translate("ProjectExplorerPanel.type.File", "File");
            }

            // Only fetch the Owner value (an ACL lookup, much slower than the other columns)
            // when the user actually has the column turned on.
            if (includeOwner)
            {
                try
                {
                    ObjectSecurity accessControl = isFolder ? (ObjectSecurity)new DirectoryInfo(path).GetAccessControl() : new FileInfo(path).GetAccessControl();
                    // GetOwner is asked for an NTAccount, which gives a DOMAIN\name style string.
                    // The null-conditional leaves Owner null when no owner is returned.
                    entry.Owner = accessControl.GetOwner(typeof(NTAccount))?.ToString();
                }
                catch (Exception)
                {
                    // Owner being unknown should not stop the rest of the columns from loading.
                    entry.Owner = null;
                }
            }

            return entry;
        }

        private Image GetIcon(string path, bool isFolder)
        {
            // The key joins the lower-cased extension with the pixel size, for example ".png|48".
            // Folders use "\0folder|16", whose leading null character cannot match a file
            // extension, and files without an extension share "|16". Every file with the same
            // extension and size therefore shows the icon fetched for the first one.
            var key = (isFolder ? "\0folder" : Path.GetExtension(path).ToLowerInvariant())
                      + "|" + _currentIconSize;

            if (_iconCache.TryGetValue(key, out var cached))
                return cached;

            // Small icons use the plain 16 px call; larger styles go through GetSizedIcon.
            Image icon = _currentIconSize <= 16
                ? ShellFileInfoHelper.GetIcon(path, isFolder)
                : ShellFileInfoHelper.GetSizedIcon(path, isFolder, _currentIconSize);

            // Cached icons are kept for the life of the panel. Switching sizes adds new keys
            // rather than replacing old ones.
            _iconCache[key] = icon;
            return icon;
        }

        /// <summary>
        /// Re-fetches every current entry's icon at the icon size the active view style needs
        /// and refreshes the grid's rendering in place.
        /// </summary>
        private void RefreshEntryIcons()
        {
            // Entries in a filtered data source are the same objects as in _currentEntries, so
            // updating this list also updates the filtered rows.
            foreach (var entry in _currentEntries)
            {
                entry.Image = GetIcon(entry.FullPath, entry.IsFolder);
            }
            // RefreshDataSource makes the grid redraw with the new Image values without rebinding.
            gridFiles.RefreshDataSource();
        }

        private void RefreshCurrentFolder()
        {
            // The navigator refreshes its own state first, and then the current folder is reread
            // from disk. Rename, delete, new folder, paste and drop all end here.
            folderNavigator.RefreshFolderState();
            LoadEntries(folderNavigator.Path);
        }

        /// <summary>
        /// Rebinds <see cref="gridFiles"/> to either the full folder listing or only the
        /// rows whose Name contains the search box's current text (case-insensitive).
        /// </summary>
        private void ApplySearchFilter()
        {
            // An empty filter rebinds _currentEntries itself, so clearing the box restores the
            // full listing. Otherwise a new list is bound. Example: "rep" matches "Report.md" and
            // "prep.txt".
            var filter = searchBox.Text;
            if (string.IsNullOrEmpty(filter))
            {
                gridFiles.DataSource = _currentEntries;
            }
            else
            {
                gridFiles.DataSource = _currentEntries
                    .Where(entry => entry.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0)
                    .ToList();
            }
        }

        /// <summary>
        /// Returns the single selected/focused entry, regardless of whether the Details
        /// (gridViewFiles) or WinExplorerView (gridViewFilesExplorer) style is active - both
        /// expose ExplorerEntry row objects, just reached through each view's own focus/selection members.
        /// </summary>
        private ExplorerEntry GetFocusedEntry()
        {
            // In Details mode the focused row is used even when several rows are selected. In
            // WinExplorer mode the first selected item is used, and nothing selected gives null.
            if (gridFiles.MainView == gridViewFiles)
            {
                return gridViewFiles.GetFocusedRow() as ExplorerEntry;
            }

            var selectedRows = gridViewFilesExplorer.GetSelectedRows();
            if (selectedRows.Length == 0) return null;
            return gridViewFilesExplorer.GetRow(selectedRows[0]) as ExplorerEntry;
        }

        private void OpenEntry(ExplorerEntry entry)
        {
            // Null comes from having no focused row or from a row of another type, and nothing
            // happens then.
            if (entry == null) return;

            if (entry.IsFolder)
            {
                // Opening a folder navigates within the panel instead of starting another process.
                folderNavigator.Path = entry.FullPath;
            }
            else if (string.Equals(Path.GetExtension(entry.FullPath), ".md", StringComparison.OrdinalIgnoreCase))
            {
                // Markdown is handed to the host's own viewer rather than an external handler.
                OpenMarkdownRequested?.Invoke(entry.FullPath);
            }
            else
            {
                // Any other file's path is passed straight to Process.Start.
                System.Diagnostics.Process.Start(entry.FullPath);
            }
        }

        private void PasteInto(string targetFolder)
        {
            // With no recorded path there is nothing to paste. The menu item is also disabled in
            // that state.
            if (string.IsNullOrEmpty(_clipboardSourcePath)) return;

            var isFolder = Directory.Exists(_clipboardSourcePath);
            // Used only to detect a cut item pasted back into its own folder.
            var destPath = Path.Combine(targetFolder, Path.GetFileName(_clipboardSourcePath));

            if (_clipboardIsCut)
            {
                // A cut pasted into the folder that already holds the item moves nothing, but the
                // recorded path is still cleared.
                if (!string.Equals(_clipboardSourcePath, destPath, StringComparison.OrdinalIgnoreCase))
                {
                    var uniqueDest = GetUniqueDestinationPath(targetFolder, _clipboardSourcePath);
                    if (isFolder)
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveDirectory(_clipboardSourcePath, uniqueDest, overwrite: true);
                    }
                    else
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.MoveFile(_clipboardSourcePath, uniqueDest, overwrite: true);
                    }
                }
                // A cut can be pasted once. The recorded path is cleared so the item is not moved
                // again from its old location.
                _clipboardSourcePath = null;
            }
            else
            {
                // A copy keeps the recorded path, so one Copy can be pasted many times. Example:
                // pasting report.txt into its own folder creates "report - Copy.txt", and a second
                // paste creates "report - Copy (2).txt".
                var uniqueDest = GetUniqueDestinationPath(targetFolder, _clipboardSourcePath);
                if (isFolder)
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(_clipboardSourcePath, uniqueDest, overwrite: true);
                }
                else
                {
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(_clipboardSourcePath, uniqueDest, overwrite: true);
                }
            }

            RefreshCurrentFolder();
        }

        /// <summary>
        /// Picks the destination folder for a drop at screen point <paramref name="screenPoint"/>:
        /// if it lands directly on a folder row/item, that folder becomes the target; otherwise the
        /// grid's own shown folder is used (a drop on empty space inside the grid).
        /// </summary>
        private string ResolveDropTargetFolder(Point screenPoint)
        {
            // The drop's e.X and e.Y are screen coordinates, so they are converted here to the
            // grid's client space for the hit test.
            var clientPoint = gridFiles.PointToClient(screenPoint);

            if (gridFiles.MainView == gridViewFiles)
            {
                var hit = gridViewFiles.CalcHitInfo(clientPoint);
                if (hit.InRow && gridViewFiles.GetRow(hit.RowHandle) is ExplorerEntry entryRow && entryRow.IsFolder)
                {
                    // Only folder rows become targets. A drop on a file row falls through to the
                    // current folder.
                    return entryRow.FullPath;
                }
            }
            else
            {
                var hit = gridViewFilesExplorer.CalcHitInfo(clientPoint);
                if (hit.InItem && gridViewFilesExplorer.GetRow(hit.RowHandle) is ExplorerEntry itemEntry && itemEntry.IsFolder)
                {
                    return itemEntry.FullPath;
                }
            }

            return folderNavigator.Path;
        }

        /// <summary>
        /// Resolves the full group hierarchy of <paramref name="project"/> through
        /// <see cref="ProjectManagerService"/> for the breadcrumb label.
        /// </summary>
        private static string BuildGroupPath(Project project)
        {
            // A new connection factory and service are built on each call. Only the group and
            // project repositories are supplied, and the other four constructor arguments are
            // null.
            var factory = SqliteConnectionFactory.CreateDefault();
            var service = new ProjectManagerService(
                new Data.Repositories.GroupRepository(factory),
                new Data.Repositories.ProjectRepository(factory),
                null,
                null,
                null,
                null);
            return service.BuildGroupPath(project.GroupId);
        }

        /// <summary>
        /// Builds a comma-separated label for the attribute flags
        /// (Read-only/Hidden/System/Archive) - Attributes is a flags enum, so a single value
        /// can carry several at once.
        /// </summary>
        private static string FormatAttributes(FileAttributes attributes)
        {
            var parts = new List<string>();
            if ((attributes & FileAttributes.ReadOnly) != 0) parts.Add(Localizer2.Translate("ProjectExplorerPanel.attr.ReadOnly", "Read-only"));
            if ((attributes & FileAttributes.Hidden) != 0) parts.Add(Localizer2.Translate("ProjectExplorerPanel.attr.Hidden", "Hidden"));
            if ((attributes & FileAttributes.System) != 0) parts.Add(Localizer2.Translate("ProjectExplorerPanel.attr.System", "System"));
            if ((attributes & FileAttributes.Archive) != 0) parts.Add(Localizer2.Translate("ProjectExplorerPanel.attr.Archive", "Archive"));
            // Example: ReadOnly | Archive gives "Read-only, Archive" in the current language, and
            // none of the four flags gives an empty string. Other flags, such as Directory, are
            // not listed.
            return string.Join(", ", parts);
        }

        private static int GetIconSizeForStyle(WinExplorerViewStyle style)
        {
            // Returns the pixel size for the shell icon request. Medium, Tiles and Content share
            // 32, and any style not listed falls back to 16.
            switch (style)
            {
                case WinExplorerViewStyle.Small:
                case WinExplorerViewStyle.List:
                    return 16;
                case WinExplorerViewStyle.Medium:
                case WinExplorerViewStyle.Tiles:
                case WinExplorerViewStyle.Content:
                    return 32;
                case WinExplorerViewStyle.Large:
                    return 48;
                case WinExplorerViewStyle.ExtraLarge:
                    return 256;
                default:
                    return 16;
            }
        }

        /// <summary>
        /// Avoids silently overwriting an existing file/folder with the same name in the
        /// destination, mirroring Windows Explorer's own " - Copy" suffixing with a numeric fallback.
        /// </summary>
        private static string GetUniqueDestinationPath(string targetFolder, string sourcePath)
        {
            // Path.GetFileName keeps the whole name, extension included, for the first candidate.
            var fileName = Path.GetFileName(sourcePath);
            var candidate = Path.Combine(targetFolder, fileName);

            // A missing destination is the common case by far - checked first, so the
            // suffix-building lines below only run on a real collision.
            if (!File.Exists(candidate) && !Directory.Exists(candidate))
            {
                return candidate;
            }

            var baseName = Path.GetFileNameWithoutExtension(sourcePath);
            var extension = Path.GetExtension(sourcePath);
            var counter = 1;
            string uniqueCandidate;
            do
            {
                // Counter 1 gives " - Copy", and later passes give " - Copy (2)", " - Copy (3)"
                // and so on, inserted before the extension. For example, docs becomes "docs -
                // Copy", and report.txt becomes "report - Copy (2).txt" on the second collision.
                var suffix = counter == 1 ? " - Copy" : $" - Copy ({counter})";
                uniqueCandidate = Path.Combine(targetFolder, $"{baseName}{suffix}{extension}");
                counter++;
            } while (File.Exists(uniqueCandidate) || Directory.Exists(uniqueCandidate));

            return uniqueCandidate;
        }

        /// <summary>
        /// Formats a raw byte count for the Size column, dividing by 1024 until the value
        /// fits the largest suitable unit.
        /// </summary>
        private string FormatFileSize(long bytes)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            int index = 0;
            decimal size = bytes;
            // Math.Round on a decimal rounds halves to even, so a value moves up a unit once it is
            // past half of the next unit. For example, 513 bytes becomes "0.50 KB" while 512 stays
            // "512 B". The index cap stops the loop at TB.
            while (Math.Round(size / 1024) >= 1 && index < sizes.Length - 1)
            {
                size /= 1024;
                index++;
            }

            // Bytes are printed as a whole number, and larger units use two decimals. Example in
            // an English culture: 1536 gives "1.50 KB" and 1,048,576 gives "1.00 MB".
            return index == 0
                ? $"{bytes} {sizes[index]}"
                : $"{size:N2} {sizes[index]}";
        }

        /// <summary>
        /// Holds designer-created components such as contextMenu, which Dispose releases.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel headerTable;
        private LabelControl lblGroupPath;
        private TableLayoutPanel navTable;
        private SimpleButton btnBack;
        private SimpleButton btnForward;
        private SimpleButton btnUp;
        private FolderNavigatorControl folderNavigator;
        private TableLayoutPanel viewSearchTable;
        private ComboBoxEdit cboViewMode;
        private WaitTextBox searchBox;
        private GridControl gridFiles;
        private GridView gridViewFiles;
        /// <summary>
        /// colImage fills the WinExplorer view's image slots. colImageDetails is the Details view's
        /// icon column and the one that sorts folders first.
        /// </summary>
        private GridColumn colImage;
        private GridColumn colName;
        private GridColumn colDateModified;
        private GridColumn colType;
        private GridColumn colSize;
        private GridColumn colDateCreated;
        private GridColumn colAttributes;
        private GridColumn colOwner;
        private GridColumn colImageDetails;
        private GridColumn colNameExplorer;
        private GridColumn colTypeExplorer;
        private WinExplorerView gridViewFilesExplorer;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuOpen;
        private ToolStripSeparator menuSeparator1;
        private ToolStripMenuItem menuCopy;
        private ToolStripMenuItem menuCut;
        private ToolStripMenuItem menuPaste;
        private ToolStripSeparator menuSeparator2;
        private ToolStripMenuItem menuRename;
        private ToolStripMenuItem menuDelete;
        private ToolStripSeparator menuSeparator3;
        private ToolStripMenuItem menuCopyPath;
        private ToolStripMenuItem menuNewFolder;

        /// <summary>
        /// Disposes components, including the context menu, before the base control releases its
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers above. The items added to cboViewMode must stay
        /// in the same order as ViewModeNames. Both views share gridFiles and its context menu, and
        /// gridViewFiles_KeyDown is attached to both views. gridFiles is added to Controls before
        /// headerTable, so the top-docked header takes its space first and the grid fills the rest.
        /// Columns hidden here may be shown later by ApplyColumnSettings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectExplorerPanel));
            this.headerTable = new TableLayoutPanel();
            this.lblGroupPath = new LabelControl();
            this.navTable = new TableLayoutPanel();
            this.folderNavigator = new FolderNavigatorControl();
            this.viewSearchTable = new TableLayoutPanel();
            this.btnBack = new SimpleButton();
            this.btnForward = new SimpleButton();
            this.btnUp = new SimpleButton();
            this.cboViewMode = new ComboBoxEdit();
            this.searchBox = new WaitTextBox();
            this.gridFiles = new GridControl();
            this.contextMenu = new ContextMenuStrip(this.components);
            this.menuOpen = new ToolStripMenuItem();
            this.menuSeparator1 = new ToolStripSeparator();
            this.menuCopy = new ToolStripMenuItem();
            this.menuCut = new ToolStripMenuItem();
            this.menuPaste = new ToolStripMenuItem();
            this.menuSeparator2 = new ToolStripSeparator();
            this.menuRename = new ToolStripMenuItem();
            this.menuDelete = new ToolStripMenuItem();
            this.menuSeparator3 = new ToolStripSeparator();
            this.menuCopyPath = new ToolStripMenuItem();
            this.menuNewFolder = new ToolStripMenuItem();
            this.gridViewFiles = new GridView();
            this.colImageDetails = new GridColumn();
            this.colName = new GridColumn();
            this.colDateModified = new GridColumn();
            this.colType = new GridColumn();
            this.colSize = new GridColumn();
            this.colDateCreated = new GridColumn();
            this.colAttributes = new GridColumn();
            this.colOwner = new GridColumn();
            this.gridViewFilesExplorer = new WinExplorerView();
            this.colImage = new GridColumn();
            this.colNameExplorer = new GridColumn();
            this.colTypeExplorer = new GridColumn();
            this.headerTable.SuspendLayout();
            this.navTable.SuspendLayout();
            this.viewSearchTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.cboViewMode.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridFiles).BeginInit();
            this.contextMenu.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gridViewFiles).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewFilesExplorer).BeginInit();
            this.SuspendLayout();
            //
            // headerTable
            //
            this.headerTable.AutoSize = true;
            this.headerTable.ColumnCount = 1;
            this.headerTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.headerTable.Controls.Add(this.lblGroupPath, 0, 0);
            this.headerTable.Controls.Add(this.navTable, 0, 1);
            this.headerTable.Controls.Add(this.viewSearchTable, 0, 2);
            this.headerTable.Dock = DockStyle.Top;
            this.headerTable.Location = new Point(0, 0);
            this.headerTable.Name = "headerTable";
            this.headerTable.RowCount = 3;
            this.headerTable.RowStyles.Add(new RowStyle());
            this.headerTable.RowStyles.Add(new RowStyle());
            this.headerTable.RowStyles.Add(new RowStyle());
            this.headerTable.Size = new Size(380, 124);
            this.headerTable.TabIndex = 0;
            //
            // lblGroupPath
            //
            this.lblGroupPath.Appearance.Options.UseTextOptions = true;
            this.lblGroupPath.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblGroupPath.AutoSizeMode = LabelAutoSizeMode.None;
            this.lblGroupPath.Dock = DockStyle.Fill;
            this.lblGroupPath.Location = new Point(3, 3);
            this.lblGroupPath.Name = "lblGroupPath";
            this.lblGroupPath.Padding = new Padding(4);
            this.lblGroupPath.Size = new Size(374, 22);
            this.lblGroupPath.TabIndex = 0;
            //
            // navTable
            //
            this.navTable.AutoSize = true;
            this.navTable.ColumnCount = 1;
            this.navTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.navTable.Controls.Add(this.folderNavigator, 0, 0);
            this.navTable.Dock = DockStyle.Top;
            this.navTable.Location = new Point(3, 31);
            this.navTable.Name = "navTable";
            this.navTable.RowCount = 1;
            this.navTable.RowStyles.Add(new RowStyle());
            this.navTable.Size = new Size(374, 56);
            this.navTable.TabIndex = 1;
            //
            // folderNavigator
            //
            this.folderNavigator.Dock = DockStyle.Fill;
            this.folderNavigator.Location = new Point(3, 3);
            this.folderNavigator.Name = "folderNavigator";
            this.folderNavigator.Path = "";
            this.folderNavigator.RootPath = "";
            this.folderNavigator.Size = new Size(368, 50);
            this.folderNavigator.TabIndex = 3;
            this.folderNavigator.OnPathChange += new Action<string>(this.folderNavigator_OnPathChange);
            //
            // viewSearchTable
            //
            this.viewSearchTable.AutoSize = true;
            this.viewSearchTable.ColumnCount = 5;
            this.viewSearchTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 28F));
            this.viewSearchTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 28F));
            this.viewSearchTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 28F));
            this.viewSearchTable.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 90F));
            this.viewSearchTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.viewSearchTable.Controls.Add(this.btnBack, 0, 0);
            this.viewSearchTable.Controls.Add(this.btnForward, 1, 0);
            this.viewSearchTable.Controls.Add(this.btnUp, 2, 0);
            this.viewSearchTable.Controls.Add(this.cboViewMode, 3, 0);
            this.viewSearchTable.Controls.Add(this.searchBox, 4, 0);
            this.viewSearchTable.Dock = DockStyle.Top;
            this.viewSearchTable.Location = new Point(3, 93);
            this.viewSearchTable.Name = "viewSearchTable";
            this.viewSearchTable.RowCount = 1;
            this.viewSearchTable.RowStyles.Add(new RowStyle());
            this.viewSearchTable.Size = new Size(374, 28);
            this.viewSearchTable.TabIndex = 2;
            //
            // btnBack
            //
            this.btnBack.ImageOptions.SvgImage = (SvgImage)resources.GetObject("btnBack.ImageOptions.SvgImage");
            this.btnBack.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnBack.Location = new Point(3, 3);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new Size(22, 22);
            this.btnBack.TabIndex = 0;
            this.btnBack.Click += new EventHandler(this.btnBack_Click);
            //
            // btnForward
            //
            this.btnForward.ImageOptions.SvgImage = ImageResources.ResourceIcon02();
            this.btnForward.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnForward.Location = new Point(31, 3);
            this.btnForward.Name = "btnForward";
            this.btnForward.Size = new Size(22, 22);
            this.btnForward.TabIndex = 1;
            this.btnForward.Click += new EventHandler(this.btnForward_Click);
            //
            // btnUp
            //
            this.btnUp.ImageOptions.SvgImage = ImageResources.ResourceIcon03();
            this.btnUp.ImageOptions.SvgImageSize = new Size(16, 16);
            this.btnUp.Location = new Point(59, 3);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(22, 22);
            this.btnUp.TabIndex = 2;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            //
            // cboViewMode
            //
            this.cboViewMode.Dock = DockStyle.Fill;
            this.cboViewMode.Location = new Point(87, 3);
            this.cboViewMode.Name = "cboViewMode";
            this.cboViewMode.Properties.Items.AddRange(new object[] { "Details", "List", "Small", "Medium", "Large", "ExtraLarge", "Tiles", "Content" });
            this.cboViewMode.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cboViewMode.Size = new Size(84, 20);
            this.cboViewMode.TabIndex = 3;
            this.cboViewMode.SelectedIndexChanged += new EventHandler(this.cboViewMode_SelectedIndexChanged);
            //
            // searchBox
            //
            this.searchBox.DefaultImage = ImageResources.ResourceIcon41();
            this.searchBox.Dock = DockStyle.Fill;
            this.searchBox.ImageStretched = true;
            this.searchBox.Location = new Point(177, 3);
            this.searchBox.Name = "searchBox";
            this.searchBox.Size = new Size(194, 22);
            this.searchBox.StepInterval = 50;
            this.searchBox.TabIndex = 4;
            this.searchBox.WaitTime = 1F;
            this.searchBox.TextWaitEnded += new OnTextWaitEnded(this.searchBox_TextWaitEnded);
            //
            // gridFiles
            //
            this.gridFiles.AllowDrop = true;
            this.gridFiles.ContextMenuStrip = this.contextMenu;
            this.gridFiles.Dock = DockStyle.Fill;
            this.gridFiles.Location = new Point(0, 124);
            this.gridFiles.MainView = this.gridViewFiles;
            this.gridFiles.Name = "gridFiles";
            this.gridFiles.Size = new Size(380, 376);
            this.gridFiles.TabIndex = 1;
            this.gridFiles.ViewCollection.AddRange(new BaseView[] { this.gridViewFiles, this.gridViewFilesExplorer });
            this.gridFiles.DragDrop += new DragEventHandler(this.gridFiles_DragDrop);
            this.gridFiles.DragEnter += new DragEventHandler(this.gridFiles_DragEnter);
            //
            // contextMenu
            //
            this.contextMenu.Items.AddRange(new ToolStripItem[]
            {
                this.menuOpen,
                this.menuSeparator1,
                this.menuCopy,
                this.menuCut,
                this.menuPaste,
                this.menuSeparator2,
                this.menuRename,
                this.menuDelete,
                this.menuSeparator3,
                this.menuCopyPath,
                this.menuNewFolder
            });
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new Size(145, 198);
            this.contextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu_Opening);
            //
            // menuOpen
            //
            this.menuOpen.Name = "menuOpen";
            this.menuOpen.Size = new Size(144, 22);
            this.menuOpen.Text = "Open";
            this.menuOpen.Click += new EventHandler(this.menuOpen_Click);
            //
            // menuSeparator1
            //
            this.menuSeparator1.Name = "menuSeparator1";
            this.menuSeparator1.Size = new Size(141, 6);
            //
            // menuCopy
            //
            this.menuCopy.Name = "menuCopy";
            this.menuCopy.Size = new Size(144, 22);
            this.menuCopy.Text = "Copy";
            this.menuCopy.Click += new EventHandler(this.menuCopy_Click);
            //
            // menuCut
            //
            this.menuCut.Name = "menuCut";
            this.menuCut.Size = new Size(144, 22);
            this.menuCut.Text = "Cut";
            this.menuCut.Click += new EventHandler(this.menuCut_Click);
            //
            // menuPaste
            //
            this.menuPaste.Name = "menuPaste";
            this.menuPaste.Size = new Size(144, 22);
            this.menuPaste.Text = "Paste";
            this.menuPaste.Click += new EventHandler(this.menuPaste_Click);
            //
            // menuSeparator2
            //
            this.menuSeparator2.Name = "menuSeparator2";
            this.menuSeparator2.Size = new Size(141, 6);
            //
            // menuRename
            //
            this.menuRename.Name = "menuRename";
            this.menuRename.Size = new Size(144, 22);
            this.menuRename.Text = "Rename...";
            this.menuRename.Click += new EventHandler(this.menuRename_Click);
            //
            // menuDelete
            //
            this.menuDelete.Name = "menuDelete";
            this.menuDelete.Size = new Size(144, 22);
            this.menuDelete.Text = "Delete";
            this.menuDelete.Click += new EventHandler(this.menuDelete_Click);
            //
            // menuSeparator3
            //
            this.menuSeparator3.Name = "menuSeparator3";
            this.menuSeparator3.Size = new Size(141, 6);
            //
            // menuCopyPath
            //
            this.menuCopyPath.Name = "menuCopyPath";
            this.menuCopyPath.Size = new Size(144, 22);
            this.menuCopyPath.Text = "Copy Path";
            this.menuCopyPath.Click += new EventHandler(this.menuCopyPath_Click);
            //
            // menuNewFolder
            //
            this.menuNewFolder.Name = "menuNewFolder";
            this.menuNewFolder.Size = new Size(144, 22);
            this.menuNewFolder.Text = "Create Folder";
            this.menuNewFolder.Click += new EventHandler(this.menuNewFolder_Click);
            //
            // gridViewFiles
            //
            this.gridViewFiles.Columns.AddRange(new GridColumn[]
            {
                this.colImageDetails,
                this.colName,
                this.colDateModified,
                this.colType,
                this.colSize,
                this.colDateCreated,
                this.colAttributes,
                this.colOwner
            });
            this.gridViewFiles.GridControl = this.gridFiles;
            this.gridViewFiles.Name = "gridViewFiles";
            this.gridViewFiles.OptionsBehavior.Editable = false;
            this.gridViewFiles.OptionsSelection.MultiSelect = true;
            this.gridViewFiles.OptionsView.ShowGroupPanel = false;
            this.gridViewFiles.CustomColumnSort += new CustomColumnSortEventHandler(this.gridViewFiles_CustomColumnSort);
            this.gridViewFiles.CustomColumnDisplayText += new CustomColumnDisplayTextEventHandler(this.gridViewFiles_CustomColumnDisplayText);
            this.gridViewFiles.KeyDown += new KeyEventHandler(this.gridViewFiles_KeyDown);
            this.gridViewFiles.DoubleClick += new EventHandler(this.gridViewFiles_DoubleClick);
            //
            // colImageDetails
            //
            this.colImageDetails.FieldName = "Image";
            this.colImageDetails.MaxWidth = 24;
            this.colImageDetails.MinWidth = 24;
            this.colImageDetails.Name = "colImageDetails";
            this.colImageDetails.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colImageDetails.SortMode = ColumnSortMode.Custom;
            this.colImageDetails.Visible = true;
            this.colImageDetails.VisibleIndex = 0;
            this.colImageDetails.Width = 24;
            //
            // colName
            //
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 140;
            //
            // colDateModified
            //
            this.colDateModified.Caption = "Date modified";
            this.colDateModified.FieldName = "DateModified";
            this.colDateModified.Name = "colDateModified";
            this.colDateModified.Visible = true;
            this.colDateModified.VisibleIndex = 2;
            this.colDateModified.Width = 110;
            //
            // colType
            //
            this.colType.Caption = "Type";
            this.colType.FieldName = "TypeName";
            this.colType.Name = "colType";
            this.colType.Visible = true;
            this.colType.VisibleIndex = 3;
            this.colType.Width = 90;
            //
            // colSize
            //
            this.colSize.Caption = "Size";
            this.colSize.FieldName = "Size";
            this.colSize.Name = "colSize";
            this.colSize.Visible = true;
            this.colSize.VisibleIndex = 4;
            this.colSize.Width = 70;
            //
            // colDateCreated
            //
            this.colDateCreated.Caption = "Date created";
            this.colDateCreated.FieldName = "DateCreated";
            this.colDateCreated.Name = "colDateCreated";
            this.colDateCreated.Width = 110;
            //
            // colAttributes
            //
            this.colAttributes.Caption = "Attributes";
            this.colAttributes.FieldName = "Attributes";
            this.colAttributes.Name = "colAttributes";
            this.colAttributes.Width = 110;
            //
            // colOwner
            //
            this.colOwner.Caption = "Owner";
            this.colOwner.FieldName = "Owner";
            this.colOwner.Name = "colOwner";
            this.colOwner.Width = 140;
            //
            // gridViewFilesExplorer
            //
            this.gridViewFilesExplorer.Columns.AddRange(new GridColumn[]
            {
                this.colImage,
                this.colNameExplorer,
                this.colTypeExplorer
            });
            this.gridViewFilesExplorer.ColumnSet.DescriptionColumn = this.colTypeExplorer;
            this.gridViewFilesExplorer.ColumnSet.ExtraLargeImageColumn = this.colImage;
            this.gridViewFilesExplorer.ColumnSet.LargeImageColumn = this.colImage;
            this.gridViewFilesExplorer.ColumnSet.MediumImageColumn = this.colImage;
            this.gridViewFilesExplorer.ColumnSet.SmallImageColumn = this.colImage;
            this.gridViewFilesExplorer.ColumnSet.TextColumn = this.colNameExplorer;
            this.gridViewFilesExplorer.GridControl = this.gridFiles;
            this.gridViewFilesExplorer.Name = "gridViewFilesExplorer";
            this.gridViewFilesExplorer.OptionsBehavior.Editable = false;
            this.gridViewFilesExplorer.OptionsSelection.ItemSelectionMode = IconItemSelectionMode.Click;
            this.gridViewFilesExplorer.OptionsSelection.MultiSelect = true;
            this.gridViewFilesExplorer.ItemDrag += new WinExplorerViewDragEventHandler(this.gridViewFilesExplorer_ItemDrag);
            this.gridViewFilesExplorer.ItemClick += new WinExplorerViewItemClickEventHandler(this.gridViewFilesExplorer_ItemClick);
            this.gridViewFilesExplorer.ItemDoubleClick += new WinExplorerViewItemDoubleClickEventHandler(this.gridViewFilesExplorer_ItemDoubleClick);
            this.gridViewFilesExplorer.KeyDown += new KeyEventHandler(this.gridViewFiles_KeyDown);
            //
            // colImage
            //
            this.colImage.Caption = "Image";
            this.colImage.FieldName = "Image";
            this.colImage.Name = "colImage";
            //
            // colNameExplorer
            //
            this.colNameExplorer.Caption = "Name";
            this.colNameExplorer.FieldName = "Name";
            this.colNameExplorer.Name = "colNameExplorer";
            //
            // colTypeExplorer
            //
            this.colTypeExplorer.Caption = "Type";
            this.colTypeExplorer.FieldName = "TypeName";
            this.colTypeExplorer.Name = "colTypeExplorer";
            //
            // ProjectExplorerPanel
            //
            this.Controls.Add(this.gridFiles);
            this.Controls.Add(this.headerTable);
            this.Name = "ProjectExplorerPanel";
            this.Size = new Size(380, 500);
            this.headerTable.ResumeLayout(false);
            this.headerTable.PerformLayout();
            this.navTable.ResumeLayout(false);
            this.viewSearchTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.cboViewMode.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridFiles).EndInit();
            this.contextMenu.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gridViewFiles).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gridViewFilesExplorer).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
