namespace ZaldeRix.App.CustomControls.FolderNavigator
{
    using ZaldeRix.Core.FileSystem;
    using ZaldeRix.App.Windowing;
    using ZaldeRix.App.Forms.ProjectExplorer;
    using Localization;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using System.Linq;
    using DevExpress.XtraEditors;
    using ZaldeRix.App.CustomControls.Toast;

    /// <summary>
    /// Compact 254×50 folder navigator: a path button carries the current
    /// path text (left-click → GoUp), a folder button carries the current
    /// folder name (left-click → subfolder menu). Navigation history
    /// (Previous/Next) and Go-up live here too; the caller supplies
    /// <see cref="RootPath"/> explicitly.
    /// </summary>
    public partial class FolderNavigatorControl : UserControl
    {
        /// <summary>
        /// Shared by every instance and filled lazily by GetFolderIcon on first menu use.
        /// </summary>
        private static Image _folderIcon;

        /// <summary>
        /// _historyIndex is -1 only while _history is empty; otherwise it points at the entry shown
        /// as the current path.
        /// </summary>
        private readonly List<String> _history = new List<String>();
        private Int32 _historyIndex = -1;
        private String _currentPath = String.Empty;
        private String _rootPath = String.Empty;

        /// <summary>
        /// Set only by Previous/Next so that NavigateTo moves within the existing history instead
        /// of cutting it and appending.
        /// </summary>
        private Boolean _navigatingHistory;

        private EventHandler<FolderNavigatorClickEventArgs> _onClick;
        private EventHandler<CancelEventArgs> _beforePathPopup;
        private EventHandler<FolderNavigatorPathChangingEventArgs> _beforePathChange;
        private Action<String> _onPathChange;

        #region Events

        public event EventHandler<FolderNavigatorClickEventArgs> OnClick
        {
            add { this._onClick += value; }
            remove { this._onClick -= value; }
        }

        public event EventHandler<CancelEventArgs> BeforePathPopup
        {
            add { this._beforePathPopup += value; }
            remove { this._beforePathPopup -= value; }
        }

        public event EventHandler<FolderNavigatorPathChangingEventArgs> BeforePathChange
        {
            add { this._beforePathChange += value; }
            remove { this._beforePathChange -= value; }
        }

        public event Action<String> OnPathChange
        {
            add { this._onPathChange += value; }
            remove { this._onPathChange -= value; }
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The root folder the navigator is anchored at and resets to.
        /// </summary>
        public String RootPath
        {
            get { return this._rootPath; }
            set
            {
                // A null root becomes empty, which UpdateButtons shows as a blank navigator with
                // both buttons disabled.
                this._rootPath = value ?? String.Empty;
                this._history.Clear();
                this._historyIndex = -1;
                this._currentPath = this._rootPath;
                this.UpdateButtons();
                this._history.Add(this._currentPath);
                this._historyIndex = 0;
                // Unlike NavigateTo, this fires even when the root is unchanged and never asks
                // BeforePathChange, so a root change cannot be cancelled.
                if (this._onPathChange != null)
                {
                    this._onPathChange(this._currentPath);
                }
            }
        }

        /// <summary>The currently displayed path.</summary>
        public String Path
        {
            get { return this._currentPath; }
            // A null path is treated as empty; it is recorded in history like any other path.
            set { this.NavigateTo(value ?? String.Empty, true); }
        }

        public Boolean HasPrevious
        {
            get { return this._historyIndex > 0; }
        }

        public Boolean HasNext
        {
            get { return this._historyIndex < (this._history.Count - 1); }
        }

        public Boolean CanGoUp
        {
            get
            {
                // A folder that no longer exists cannot go up, even though its parent might exist.
                if (String.IsNullOrEmpty(this._currentPath) || !Directory.Exists(this._currentPath))
                {
                    return false;
                }

                String current = this._currentPath.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
                String root = (this._rootPath ?? String.Empty).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);

                // Trailing separators are ignored and case is not compared, so "C:\Data\" matches
                // a root of "c:\data". Only equality with the root stops GoUp.
                return !String.Equals(current, root, StringComparison.OrdinalIgnoreCase);
            }
        }

        #endregion

        public FolderNavigatorControl()
        {
            this.InitializeComponent();
        }

        private void OnRootPathButtonMouseUp(Object sender, MouseEventArgs e)
        {
            // OnClick fires for every mouse button and before the built-in left-click action;
            // handlers cannot suppress that action here.
            this.RaiseClick(FolderNavigatorPart.Path, e.Button);

            if (e.Button == MouseButtons.Left)
            {
                this.GoUp();
            }
        }

        private void OnFolderButtonMouseUp(Object sender, MouseEventArgs e)
        {
            this.RaiseClick(FolderNavigatorPart.Folder, e.Button);

            if (e.Button == MouseButtons.Left)
            {
                this.ShowSubfolderMenu();
            }
        }

        private void OnRootPathButtonResize(Object sender, EventArgs e)
        {
            // The path text is shortened to the button width, so it must be fitted again after a
            // resize.
            this.UpdateButtons();
        }

        /// <summary>
        /// Go-up: moves to the parent of the current path; does nothing at
        /// the root path or when the current path is missing.
        /// </summary>
        public void GoUp()
        {
            if (!this.CanGoUp)
            {
                return;
            }

            // GetParent returns null at a drive root such as "C:\", so going up stops there.
            DirectoryInfo parent = Directory.GetParent(this._currentPath);
            if (parent != null)
            {
                // Goes through the Path setter so BeforePathChange can cancel it and the step is
                // added to history.
                this.Path = parent.FullName;
            }
        }

        /// <summary>
        /// Re-reads the current state WITHOUT touching the path, history
        /// or the change/path events.
        /// </summary>
        public void RefreshFolderState()
        {
            this.UpdateButtons();
        }

        public void Previous()
        {
            if (!this.HasPrevious)
            {
                return;
            }

            Int32 index = this._historyIndex - 1;
            this._navigatingHistory = true;
            this._historyIndex = index; // before OnPathChange, whose handlers read HasPrevious/HasNext
            // If this history entry equals the current path, NavigateTo returns true without
            // raising OnPathChange, and the index still moves.
            Boolean navigated = this.NavigateTo(this._history[index], true);
            this._navigatingHistory = false;
            // A cancelled change puts the index back, so history and the shown path stay in step.
            if (!navigated)
            {
                this._historyIndex = index + 1;
            }
        }

        public void Next()
        {
            if (!this.HasNext)
            {
                return;
            }

            Int32 index = this._historyIndex + 1;
            this._navigatingHistory = true;
            this._historyIndex = index; // before OnPathChange, whose handlers read HasPrevious/HasNext
            Boolean navigated = this.NavigateTo(this._history[index], true);
            this._navigatingHistory = false;
            if (!navigated)
            {
                this._historyIndex = index - 1;
            }
        }

        /// <summary>
        /// Core navigation. Returns false when the change was canceled via
        /// <see cref="FolderNavigatorPathChangingEventArgs"/>.
        /// </summary>
        private Boolean NavigateTo(String newPath, Boolean raiseEvents)
        {
            // Case-insensitive, matching CanGoUp; a path that differs only in case counts as
            // already there.
            if (String.Equals(this._currentPath ?? String.Empty, newPath, StringComparison.OrdinalIgnoreCase))
            {
                return true; // already there: no event, no history append
            }

            if (raiseEvents)
            {
                FolderNavigatorPathChangingEventArgs changing = new FolderNavigatorPathChangingEventArgs(this._currentPath, newPath);
                if (this._beforePathChange != null)
                {
                    this._beforePathChange(this, changing);
                }

                if (changing.Cancel)
                {
                    return false;
                }
            }

            // The path is stored even when the folder does not exist; UpdateButtons then blanks
            // and disables the buttons.
            this._currentPath = newPath;
            this.UpdateButtons();

            if (!this._navigatingHistory)
            {
                // A fresh navigation discards any forward (Next) history.
                this._history.RemoveRange(this._historyIndex + 1, this._history.Count - this._historyIndex - 1);
                this._history.Add(this._currentPath);
                this._historyIndex = this._history.Count - 1;
            }

            if (this._onPathChange != null)
            {
                this._onPathChange(this._currentPath);
            }

            return true;
        }

        /// <summary>
        /// Refreshes the path button text (shortened to its own measured
        /// width), its tooltip, its enabled state and the folder button.
        /// A missing path shows no text and disables both buttons.
        /// </summary>
        private void UpdateButtons()
        {
            if (String.IsNullOrEmpty(this._currentPath) || !Directory.Exists(this._currentPath))
            {
                this._rootPathButton.Text = String.Empty;
                this._rootPathButton.Enabled = false;
                this._folderButton.Text = String.Empty;
                this._folderButton.Enabled = false;
                return;
            }

            // The text gets 16 px less than the button width, floored at 0. A width of 0 makes
            // FitPathToWidth return the full path unshortened.
            this._rootPathButton.Text = this.FitPathToWidth(this._currentPath, Math.Max(this._rootPathButton.Width - 16, 0));
            this._rootPathButton.ToolTip = this._currentPath;
            this._rootPathButton.Enabled = this.CanGoUp;

            String trimmed = this._currentPath.TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar);
            String name = System.IO.Path.GetFileName(trimmed);
            // For a drive root GetFileName returns empty, so the trimmed path (e.g. "C:") is shown
            // instead.
            this._folderButton.Text = (String.IsNullOrEmpty(name) ? trimmed : name) + StringTable.GetString258();

            // The folder button is enabled when the current folder has
            // subfolders, or when it cannot be read (its click then shows
            // the access-denied notice).
            String[] subfolders;
            Boolean listed = this.TryGetSubfolders(this._currentPath, out subfolders, false);
            // A listing that fails leaves the button enabled, so a click can retry the listing and
            // show the notice.
            this._folderButton.Enabled = !listed || (subfolders.Length != 0);
        }

        /// <summary>
        /// Drops leading characters until the prefixed tail fits
        /// <paramref name="maxWidth"/>, measured with TextRenderer at the
        /// button's own font. Returns the input unchanged when it already fits.
        /// </summary>
        private String FitPathToWidth(String fullPath, Int32 maxWidth)
        {
            if (String.IsNullOrEmpty(fullPath) || maxWidth <= 0)
            {
                return fullPath;
            }

            if (TextRenderer.MeasureText(fullPath, this._rootPathButton.Font).Width <= maxWidth)
            {
                return fullPath;
            }

            String tail = fullPath;
            // The loop keeps at least one character, so the result can still be wider than
            // maxWidth. Each pass measures the text again.
            while (tail.Length > 1 && TextRenderer.MeasureText(StringTable.GetString259() + tail, this._rootPathButton.Font).Width > maxWidth)
            {
                tail = tail.Substring(1);
            }

            return StringTable.GetString259() + tail;
        }

        /// <summary>
        /// Raises OnClick for the clicked navigator part.
        /// </summary>
        private void RaiseClick(FolderNavigatorPart part, MouseButtons button)
        {
            if (this._onClick != null)
            {
                this._onClick(this, new FolderNavigatorClickEventArgs(part, button));
            }
        }

        /// <summary>
        /// Folder-button left-click: guard, cancellable pre-list event,
        /// guarded listing, contextual menu opened BELOW the folder button.
        /// </summary>
        private void ShowSubfolderMenu()
        {
            // Repeats the UpdateButtons decision, so a disabled button opens nothing even if it is
            // called directly.
            if (!this._folderButton.Enabled)
            {
                return;
            }

            CancelEventArgs popup = new CancelEventArgs();
            if (this._beforePathPopup != null)
            {
                this._beforePathPopup(this, popup);
            }

            if (popup.Cancel)
            {
                return;
            }

            String[] subfolders;
            // The listing can still fail here even though the button was enabled. With
            // announceDenied set, access denial shows a toast and no menu opens.
            if (!this.TryGetSubfolders(this._currentPath, out subfolders, true))
            {
                return;
            }

            this._popupMenu.Items.Clear();
            foreach (String path in FileSystemEntrySorter.SortEntries(subfolders))
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(System.IO.Path.GetFileName(path), FolderNavigatorControl.GetFolderIcon());
                // Since C# 5 each foreach pass has its own path variable, so every item navigates
                // to its own folder.
                menuItem.Click += (Object sender, EventArgs e) => this.Path = path;
                this._popupMenu.Items.Add(menuItem);
            }

            // Anchored at the button's bottom-left corner, so the menu opens directly below it.
            this._popupMenu.Show(this._folderButton, new Point(0, this._folderButton.Height));
        }

        /// <summary>
        /// An existing but access-denied folder is "none" (no throw — callers
        /// treat it as a guard refusal), optionally announced.
        /// </summary>
        private Boolean TryGetSubfolders(String parent, out String[] chFolders, Boolean announceDenied)
        {
            try
            {
                // DirectoryNotFoundException derives from IOException, so a folder removed since
                // the last check returns false silently, without a toast.
                chFolders = Directory.GetDirectories(parent);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                chFolders = new String[0];
                if (announceDenied)
                {
                    this.ShowAccessDenied(parent);
                }

                return false;
            }
            catch (IOException)
            {
                chFolders = new String[0];
                return false;
            }
        }

        /// <summary>
        /// Shows a warning toast for a folder that cannot be read.
        /// </summary>
        private void ShowAccessDenied(String path)
        {
            ClaudeToaster.Warning(
                this.ParentForm,
                Localizer2.A(StringTable.GetString260(), StringTable.GetString261(), Array.Empty<Object>()),
                Localizer2.A(StringTable.GetString262(), StringTable.GetString263(), new Object[] { path }),
                -1);
        }


        private static Image GetFolderIcon()
        {
            if (FolderNavigatorControl._folderIcon == null)
            {
                // The system directory's shell icon is used for every subfolder entry.
                FolderNavigatorControl._folderIcon = ShellFileInfoHelper.GetIcon(Environment.GetFolderPath(Environment.SpecialFolder.System), true);
            }
            return FolderNavigatorControl._folderIcon;
        }
    }
}
