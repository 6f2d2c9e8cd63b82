/*
 * Edits a tree of project groups and projects, with the tree on the left and a detail editor on
 * the right. The constructor reads every project into the in-memory Projects list, resolves each
 * one's tree icon into imgTreeIcons, and then builds the tree; groups are read again from the
 * repository on every rebuild. Moving focus fills the detail panel while _suppressDetailEvents is
 * set. Later editor changes are compared with the node's Tag and kept as detached copies in the
 * pending dictionaries, and the node's name gets a " *" suffix. Saving, adding, moving and
 * deleting go through ProjectManagerService, update Projects to match, and then call RebuildTree,
 * which restores focus by Id. Closing the dialog asks to save whatever is still pending.
 */
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.App.Forms.ProjectManager
{
    public partial class ProjectManagerDialog : XtraForm
    {
        /// <summary>
        /// These five slots match the order in which LoadTreeIcons appends the shared images, 0
        /// through 4, so per-project custom images always start at index 5.
        /// </summary>
        private const int IconIndexCollapsedGroup = 0;
        private const int IconIndexExpandedGroup = 1;
        private const int IconIndexProjectFavorite = 2;
        private const int IconIndexProject = 3;
        private const int IconIndexSelected = 4;

        /// <summary>
        /// The repositories are used directly for reads and a few icon-index writes; adds, updates,
        /// moves and deletes go through _service.
        /// </summary>
        private readonly IGroupRepository _groupRepository;
        private readonly IProjectRepository _projectRepository;
        private readonly ProjectManagerService _service;
        /// <summary>
        /// True while LoadDetailPanel fills the editors, so the EditValueChanged events raised by
        /// those assignments are not counted as user edits; btnSave_Click also returns early while
        /// it is set.
        /// </summary>
        private bool _suppressDetailEvents;
        /// <summary>
        /// A synthetic node with no Tag, recreated on every RebuildTree; IsGroupNode treats it as a
        /// group, but SelectedGroup and SelectedProject both return null for it.
        /// </summary>
        private DevExpress.XtraTreeList.Nodes.TreeListNode _rootNode;
        /// <summary>
        /// The live project list that RebuildTree turns into nodes, with each entry's
        /// ImageListIndex already resolved; it is never re-read after LoadTreeIcons, so add, save,
        /// move and delete each patch it by hand.
        /// </summary>
        private List<Project> Projects;
        /// <summary>
        /// Captured in BeforeDragNode because DragOver only receives DragEventArgs and cannot see
        /// the dragged node; it is null when the drag was refused.
        /// </summary>
        private object _dragSourceTag;

        /// <summary>
        /// Null when nothing is focused, when the root node is focused (its Tag is null), or when a
        /// project is focused.
        /// </summary>
        private ZaldeRix.Core.Models.Group SelectedGroup
        {
            get { return treeGroups.FocusedNode != null ? treeGroups.FocusedNode.Tag as ZaldeRix.Core.Models.Group : null; }
        }

        /// <summary>
        /// Null for the root node, for group nodes, and when nothing is focused.
        /// </summary>
        private ZaldeRix.Core.Models.Project SelectedProject
        {
            get { return treeGroups.FocusedNode != null ? treeGroups.FocusedNode.Tag as ZaldeRix.Core.Models.Project : null; }
        }

        /// <summary>
        /// The note, prompt-history, terminal-session and scheduled-prompt repositories are passed
        /// only to the service, which uses them for cascade counts and deletes.
        /// </summary>
        public ProjectManagerDialog(IGroupRepository groupRepository, IProjectRepository projectRepository, INoteRepository noteRepository, IPromptHistoryRepository promptHistoryRepository, ITerminalSessionRepository terminalSessionRepository, IScheduledPromptRepository scheduledPromptRepository)
        {
            // Must run first, because every later step uses the designer-created controls.
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            _groupRepository = groupRepository;
            _projectRepository = projectRepository;
            _service = new ProjectManagerService(
                groupRepository,
                projectRepository,
                noteRepository,
                promptHistoryRepository,
                terminalSessionRepository,
                scheduledPromptRepository);

            // LoadTreeIcons has to run before RebuildTree, because it creates Projects (null until
            // then) and gives every project a valid ImageListIndex for its node.
            LoadTreeIcons();
            RebuildTree();
            // Sets the initial enabled state for whatever node RebuildTree just focused.
            UpdateMoveToEnabled();
        }

        // ---------------------------------------------------------------
        // Detail panel logic:
        // - Editing is always allowed (no lock)
        // - Edits accumulate in _pendingProjectEdits / _pendingGroupEdits with
        //   a visual " *" suffix on the tree node (no DB writes yet)
        // - btnSave persists one item at a time and updates the live `Projects`
        //   list, re-resolving the icon if it changed
        // - Closing the dialog prompts to save all pending edits first
        // - btnCancel reverts just the currently-focused node
        // ---------------------------------------------------------------

        private readonly Dictionary<Guid, Project> _pendingProjectEdits = new Dictionary<Guid, Project>();
        /// <summary>
        /// Both dictionaries are keyed by item Id and hold detached copies, while node Tags keep
        /// the last saved version. The dirty checks compare against those Tags, so undoing every
        /// change by hand removes the entry again.
        /// </summary>
        private readonly Dictionary<Guid, ZaldeRix.Core.Models.Group> _pendingGroupEdits = new Dictionary<Guid, ZaldeRix.Core.Models.Group>();

        /// <summary>
        /// Answering anything but Yes, or a save that fails, cancels the close. Answering No
        /// therefore also keeps the dialog open; it does not discard the edits.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // For example, two edited projects and one renamed group give a count of 3.
            int pendingCount = _pendingProjectEdits.Count + _pendingGroupEdits.Count;
            if (pendingCount > 0)
            {
                string body = Localizer2.A("ProjectManagerDialog.msg.UnsavedBody", "You have unsaved changes to {0} item(s). Save now?", pendingCount);
                DialogResult choice = XtraMessageBox.Show(
                    this,
                    body,
                    Localizer2.A("ProjectManagerDialog.msg.UnsavedTitle", "Unsaved Changes"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // Because of the short-circuit, SaveAllPendingEdits runs only after a Yes.
                if (choice != DialogResult.Yes || !SaveAllPendingEdits())
                {
                    e.Cancel = true;
                    return;
                }
            }
            // The base handler is only reached when the close was not cancelled.
            base.OnClosing(e);
        }

        /// <summary>
        /// Releases the two images this class creates itself; imgTreeIcons belongs to components
        /// and is disposed in Dispose.
        /// </summary>
        protected override void OnFormClosed(System.Windows.Forms.FormClosedEventArgs e)
        {
            if (picIconPreview.IconImage != null)
                picIconPreview.IconImage.Dispose();
            if (_favoriteStarImage != null)
                _favoriteStarImage.Dispose();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// Both steps read FocusedNode, so they run after every focus change, including changes
        /// made by RebuildTree and FocusNodeByTag.
        /// </summary>
        private void treeGroups_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            LoadDetailPanel();
            UpdateMoveToEnabled();
        }

        /// <summary>
        /// Shared EditValueChanged handler for every detail editor; it works out which kind of item
        /// is focused and sends it to the matching dirty check.
        /// </summary>
        private void DetailField_Changed(object sender, EventArgs e)
        {
            // Skips changes made by LoadDetailPanel itself rather than by the user.
            if (_suppressDetailEvents) return;

            var node = treeGroups.FocusedNode;
            if (node == null) return;

            // The root node has no Tag, so neither branch runs for it.
            var project = node.Tag as Project;
            var group = node.Tag as ZaldeRix.Core.Models.Group;

            if (project != null)
                UpdateProjectDirtyState(node, project);
            else if (group != null)
                UpdateGroupDirtyState(node, group);
        }

        /// <summary>
        /// Compares the editors with the saved Tag to decide dirtiness, but compares them with the
        /// pending copy (when there is one) to decide whether the icon must be resolved again. For
        /// example: the user picks a new icon, it differs from the saved one, and it is resolved to
        /// a new index such as 12, which is stored in the pending copy. On the next Name keystroke
        /// the pending Icon equals txtIcon, so 12 is reused and no further image is appended.
        /// </summary>
        private void UpdateProjectDirtyState(DevExpress.XtraTreeList.Nodes.TreeListNode node, Project saved)
        {
            // txtIcon.Tag carries the icon source set by the icon buttons and LoadDetailPanel;
            // anything else counts as Gallery.
            var currentSource = txtIcon.Tag is ProjectIconSource ? (ProjectIconSource)txtIcon.Tag : ProjectIconSource.Gallery;
            var baseline = _pendingProjectEdits.ContainsKey(saved.Id) ? _pendingProjectEdits[saved.Id] : saved;
            int previewIndex = (txtIcon.Text != (baseline.Icon ?? string.Empty) || currentSource != baseline.IconSource)
                ? ResolvePreviewIconIndex(txtIcon.Text, currentSource)
                : baseline.ImageListIndex;

            // Null model strings are treated as empty so that they match an empty editor's Text,
            // and a null description is not reported as a change.
            bool dirty = txtName.Text != (saved.Name ?? string.Empty)
                || txtDescription.Text != (saved.Description ?? string.Empty)
                || txtPath.Text != (saved.Path ?? string.Empty)
                || clrProject.Color != saved.Color
                || chkFavorite.Checked != saved.IsFavorite
                || txtIcon.Text != (saved.Icon ?? string.Empty)
                || currentSource != saved.IconSource;

            if (dirty)
            {
                // The copy keeps the saved GroupId; ApplyMove later updates it if the item is
                // moved while still pending.
                _pendingProjectEdits[saved.Id] = new Project
                {
                    Id = saved.Id,
                    GroupId = saved.GroupId,
                    Name = txtName.Text,
                    Description = txtDescription.Text,
                    Path = txtPath.Text,
                    Color = clrProject.Color,
                    IsFavorite = chkFavorite.Checked,
                    Icon = txtIcon.Text,
                    IconSource = currentSource,
                    ImageListIndex = previewIndex
                };
            }
            else
            {
                // Not dirty any more, so the pending entry is dropped and the node goes back to
                // the saved icon.
                _pendingProjectEdits.Remove(saved.Id);
                previewIndex = saved.ImageListIndex;
            }

            node.ImageIndex = previewIndex;
            // The " *" suffix is the same marker RebuildTree uses for pending items, so the name
            // stays consistent across rebuilds.
            node.SetValue(colName, dirty ? txtName.Text + " *" : saved.Name);
        }

        /// <summary>
        /// Returns 3, the plain project icon, when no image can be produced; otherwise it appends
        /// the image and returns the new last index. With 5 shared images and 3 custom ones already
        /// loaded, the next image lands at 8.
        /// </summary>
        private int ResolvePreviewIconIndex(string icon, ProjectIconSource source)
        {
            // Build a temporary Project purely to reuse Project.GetImage() (the same
            // resolution path saving uses), so the preview can never drift from what gets
            // persisted. The temporary instance is never stored anywhere else.
            var probe = new Project { Icon = icon, IconSource = source };
            var img = probe.GetImage();
            if (img == null)
                return 3;
            imgTreeIcons.Images.Add(img);
            return imgTreeIcons.Images.Count - 1;
        }

        /// <summary>
        /// Groups only have a name and description to edit; the parent is copied from the saved
        /// group so a later save keeps its place.
        /// </summary>
        private void UpdateGroupDirtyState(DevExpress.XtraTreeList.Nodes.TreeListNode node, ZaldeRix.Core.Models.Group saved)
        {
            bool dirty = txtName.Text != (saved.Name ?? string.Empty)
                || txtDescription.Text != (saved.Description ?? string.Empty);

            if (dirty)
            {
                _pendingGroupEdits[saved.Id] = new ZaldeRix.Core.Models.Group
                {
                    Id = saved.Id,
                    Name = txtName.Text,
                    Description = txtDescription.Text,
                    ParentGroupId = saved.ParentGroupId
                };
            }
            else
            {
                _pendingGroupEdits.Remove(saved.Id);
            }

            node.SetValue(colName, dirty ? txtName.Text + " *" : saved.Name);
        }

        /// <summary>
        /// Writes every pending project and then every pending group through the service. On any
        /// exception it shows the message and returns false with both dictionaries untouched. Items
        /// written before the failure stay saved, and they are written again on the next attempt.
        /// </summary>
        private bool SaveAllPendingEdits()
        {
            try
            {
                foreach (var edit in _pendingProjectEdits.Values)
                    _service.UpdateProject(edit.Id, edit.Name, edit.GroupId, edit.Path, edit.Description, edit.Color, edit.IsFavorite, edit.Icon, edit.IconSource);
                foreach (var edit in _pendingGroupEdits.Values)
                    _service.UpdateGroup(edit.Id, edit.Name, edit.Description, edit.ParentGroupId);
            }
            catch (Exception ex)
            {
                // A false result makes OnClosing cancel the close, so the user keeps their edits.
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
                return false;
            }

            // The dictionaries are cleared only after every write has succeeded.
            _pendingProjectEdits.Clear();
            _pendingGroupEdits.Clear();
            return true;
        }

        // Drops pending-edit entries whose work item is no longer in the tree/list
        // (e.g. deleted via btnDeleteNode after editing a different node first) so
        // OnClosing's "unsaved changes" count stays accurate.
        private void PrunePendingEditsForDeletedItems()
        {
            // Uses the Projects list, which callers have already synced after a delete, instead of
            // querying the repository.
            var validProjectIds = new HashSet<Guid>(Projects.Select(p => p.Id));
            // ToList copies the keys first, so entries can be removed without changing the
            // dictionary while it is being enumerated.
            foreach (var orphanId in _pendingProjectEdits.Keys.Where(id => !validProjectIds.Contains(id)).ToList())
                _pendingProjectEdits.Remove(orphanId);

            // Groups have no in-memory list, so the surviving ids come from the repository.
            var validGroupIds = new HashSet<Guid>(_groupRepository.GetAll().Select(g => g.Id));
            foreach (var orphanId in _pendingGroupEdits.Keys.Where(id => !validGroupIds.Contains(id)).ToList())
                _pendingGroupEdits.Remove(orphanId);
        }

        // ---------------------------------------------------------------
        // Favorite-star overlay drawn in the right-side area of a
        // favourite project's name cell.
        // ---------------------------------------------------------------

        private Image _favoriteStarImage;

        /// <summary>
        /// Only the name cell of a favourite project is custom drawn. DefaultDraw paints the usual
        /// icon and text first, the star is drawn over the right edge, and Handled stops a second
        /// default paint. For a cell with Right 240, Top 20 and Height 24 and a 14-pixel star, it
        /// is placed at x = 240 - 14 - 4 = 222 and y = 20 + (24 - 14) / 2 = 25.
        /// </summary>
        private void treeGroups_CustomDrawNodeCell(object sender, DevExpress.XtraTreeList.CustomDrawNodeCellEventArgs e)
        {
            if (e.Column != colName) return;

            var project = e.Node.Tag as Project;
            if (project == null || !project.IsFavorite) return;

            // Drawing the default content first keeps selection and text rendering unchanged under
            // the star.
            e.DefaultDraw();

            var star = FavoriteStarImage;
            int starSize = star.Height;
            int x = e.Bounds.Right - starSize - 4;
            int y = e.Bounds.Top + (e.Bounds.Height - starSize) / 2;
            e.Cache.Graphics.DrawImage(star, x, y, starSize, starSize);
            e.Handled = true;
        }

        /// <summary>
        /// Built once on first use at 14 pixels and reused for every cell; OnFormClosed disposes
        /// it.
        /// </summary>
        private Image FavoriteStarImage
        {
            get
            {
                if (_favoriteStarImage == null)
                    _favoriteStarImage = CreateFavoriteStarImage(14);
                return _favoriteStarImage;
            }
        }

        /// <summary>
        /// Returns a new bitmap that the caller owns. The star is filled with opaque amber (224,
        /// 168, 0) and outlined in dark brown at alpha 160.
        /// </summary>
        private static Image CreateFavoriteStarImage(int size)
        {
            // Flat 5-pointed star with a thin dark outline so it stays legible
            // on both light and dark tree themes.
            var bitmap = new Bitmap(size, size);
            // The Graphics is disposed before the bitmap is returned, so all drawing is finished
            // by then.
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Clearing to transparent lets the tree background show around the star.
                g.Clear(Color.Transparent);

                using (var path = BuildStarPath(size))
                using (var brush = new SolidBrush(Color.FromArgb(255, 224, 168, 0)))
                using (var pen = new Pen(Color.FromArgb(160, 120, 84, 0)))
                {
                    g.FillPath(brush, path);
                    g.DrawPath(pen, path);
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Builds a ten-vertex polygon whose points alternate between the outer and inner radius,
        /// 36 degrees (pi/5) apart. For size 14 the centre is (7, 7), the outer radius is 6 and the
        /// inner radius is 2.52, so the first tip is at (7, 1). The 1-pixel inset keeps the outline
        /// inside the bitmap, and the caller disposes the returned path.
        /// </summary>
        private static System.Drawing.Drawing2D.GraphicsPath BuildStarPath(int size)
        {
            float cx = size / 2f;
            float cy = size / 2f;
            float outerRadius = size / 2f - 1f;
            // The 0.42 ratio sets how deep the notches between the tips are.
            float innerRadius = outerRadius * 0.42f;

            var points = new PointF[10];
            for (int i = 0; i < 10; i++)
            {
                // Start pointing straight up (-90 deg) and alternate outer/inner radii.
                double angle = -Math.PI / 2 + i * Math.PI / 5;
                float r = (i % 2 == 0) ? outerRadius : innerRadius;
                points[i] = new PointF(
                    cx + (float)(r * Math.Cos(angle)),
                    cy + (float)(r * Math.Sin(angle)));
            }

            var path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddPolygon(points);
            return path;
        }

        /// <summary>
        /// Group nodes, including the root, switch to the expanded-group image; project nodes keep
        /// their own icon.
        /// </summary>
        private void treeGroups_AfterExpand(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (IsGroupNode(e.Node))
                e.Node.ImageIndex = 1;
        }

        /// <summary>
        /// The matching switch back to the collapsed-group image.
        /// </summary>
        private void treeGroups_AfterCollapse(object sender, DevExpress.XtraTreeList.NodeEventArgs e)
        {
            if (IsGroupNode(e.Node))
                e.Node.ImageIndex = 0;
        }

        /// <summary>
        /// Saves only the focused item, straight from the editor values, even if other items are
        /// still pending. For a project it then reloads the saved row and compares it with the
        /// pre-save Tag. Only when the icon or its source changed is a new image appended;
        /// otherwise the existing index is carried over. RebuildTree then rebuilds every node from
        /// Projects and the repository, so the refreshed object becomes the node's Tag.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Ignores clicks that arrive while the detail panel is being filled.
            if (_suppressDetailEvents) return;
            if (treeGroups.FocusedNode == null) return;

            Project project = SelectedProject;
            ZaldeRix.Core.Models.Group group = SelectedGroup;

            try
            {
                if (project != null)
                {
                    var color = clrProject.Color;
                    // The same source rule as UpdateProjectDirtyState, so the value saved here
                    // matches the one that was compared there.
                    var iconSource = txtIcon.Tag is ProjectIconSource ? (ProjectIconSource)txtIcon.Tag : ProjectIconSource.Gallery;
                    _service.UpdateProject(project.Id, txtName.Text, project.GroupId, txtPath.Text, txtDescription.Text, color, chkFavorite.Checked, txtIcon.Text, iconSource);
                    // Removing the entry before RebuildTree means the rebuilt node shows no " *"
                    // suffix.
                    _pendingProjectEdits.Remove(project.Id);

                    // Keep the live list in sync: refresh the matching entry, and re-resolve
                    // its icon (push to ImageList) if the icon/source actually changed.
                    int idx = Projects.FindIndex(p => p.Id == project.Id);
                    if (idx >= 0)
                    {
                        // The reloaded row holds the values as the service stored them, and it
                        // replaces the old entry in Projects.
                        Project refreshed = _projectRepository.GetById(project.Id);
                        if (refreshed.Icon != project.Icon || refreshed.IconSource != project.IconSource)
                        {
                            Image icon = refreshed.GetImage();
                            if (icon != null)
                            {
                                imgTreeIcons.Images.Add(icon);
                                refreshed.ImageListIndex = imgTreeIcons.Images.Count - 1;
                            }
                            else
                            {
                                // When no image can be produced, the node falls back to slot 3 in
                                // imgTreeIcons.
                                refreshed.ImageListIndex = 3; // default: ProjectNode.png
                            }
                        }
                        else
                        {
                            // An unchanged icon keeps the index already resolved in this session
                            // instead of appending a duplicate image.
                            refreshed.ImageListIndex = project.ImageListIndex;
                        }
                        Projects[idx] = refreshed;
                    }
                }
                else if (group != null)
                {
                    _service.UpdateGroup(group.Id, txtName.Text, txtDescription.Text, group.ParentGroupId);
                    _pendingGroupEdits.Remove(group.Id);
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
                return;
            }

            // The rebuild restores focus by Id, and LoadDetailPanel then refills the editors from
            // the new Tag.
            RebuildTree();
            LoadDetailPanel();

            // By this point LoadDetailPanel has reloaded txtName, so the toast shows the name as
            // saved.
            ZaldeRix.App.CustomControls.Toast.ClaudeToaster.Create(this)
                .AsSuccess()
                .AtTop()
                .Medium()
                .WithTitle(project != null
                    ? Localizer2.A("ProjectManagerDialog.toast.ProjectSaved", "Project Saved")
                    : Localizer2.A("ProjectManagerDialog.toast.GroupSaved", "Group Saved"))
                .WithDescription(Localizer2.A("ProjectManagerDialog.toast.SavedBody", "{0} has been saved.", txtName.Text))
                .Show();
        }

        /// <summary>
        /// Reverts only the focused item. It drops its pending copy, reloads it from the repository
        /// into the node's Tag, and restores the node's name and icon without rebuilding the tree.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            var node = treeGroups.FocusedNode;
            if (node == null) return;

            Project project = SelectedProject;
            ZaldeRix.Core.Models.Group group = SelectedGroup;

            if (project != null)
            {
                _pendingProjectEdits.Remove(project.Id);
                var fresh = _projectRepository.GetById(project.Id);
                // Keeps the icon index already resolved in this session, so the node shows the
                // same saved icon as before the edits.
                fresh.ImageListIndex = project.ImageListIndex;
                node.Tag = fresh;
                node.ImageIndex = fresh.ImageListIndex;
                node.SetValue(colName, fresh.Name);
            }
            else if (group != null)
            {
                _pendingGroupEdits.Remove(group.Id);
                node.Tag = _groupRepository.GetById(group.Id);
                node.SetValue(colName, ((ZaldeRix.Core.Models.Group)node.Tag).Name);
            }

            // Refills the editors from the reloaded Tag; the suppression flag stops that fill from
            // marking the node dirty again.
            LoadDetailPanel();
        }

        /// <summary>
        /// Assigning txtPath.Text raises EditValueChanged, so a chosen folder goes through the
        /// normal dirty tracking.
        /// </summary>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            using (var dialog = new XtraFolderBrowserDialog())
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtPath.Text = dialog.SelectedPath;
            }
        }

        /// <summary>
        /// The Tag is set before the Text because setting the Text raises DetailField_Changed,
        /// which must already see the External source. The full file name is stored as the icon.
        /// </summary>
        private void btnBrowseIcon_Click(object sender, EventArgs e)
        {
            using (var dialog = new XtraOpenFileDialog { Filter = "Image files|*.png;*.jpg;*.jpeg;*.svg;*.ico|All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtIcon.Tag = ProjectIconSource.External;
                    txtIcon.Text = dialog.FileName;
                    UpdateIconPreview();
                }
            }
        }

        /// <summary>
        /// A gallery pick stores the picker's relative path with the Gallery source;
        /// UpdateIconPreview resolves it to a full path through IconGalleryCatalog.
        /// </summary>
        private void btnChooseIcon_Click(object sender, EventArgs e)
        {
            using (var picker = new IconPickerDialog())
            {
                if (picker.ShowDialog(this) == DialogResult.OK)
                {
                    txtIcon.Tag = ProjectIconSource.Gallery;
                    txtIcon.Text = picker.SelectedIconRelativePath;
                    UpdateIconPreview();
                }
            }
        }

        /// <summary>
        /// Clearing stores an empty Gallery icon. The dirty check then resolves it through
        /// GetImage, and ResolvePreviewIconIndex falls back to index 3 whenever that yields no
        /// image.
        /// </summary>
        private void btnClearIcon_Click(object sender, EventArgs e)
        {
            txtIcon.Tag = ProjectIconSource.Gallery;
            txtIcon.Text = string.Empty;
            UpdateIconPreview();
        }

        /// <summary>
        /// Adds a group under the parent chosen by DetermineNewGroupParent; a null parent places it
        /// directly under the root node. The default name passes through the service's
        /// SuggestUniqueName together with the parent id. After the rebuild the new node is
        /// focused, which loads it into the detail panel.
        /// </summary>
        private void btnAddGroup_Click(object sender, EventArgs e)
        {
            Guid? parentId = DetermineNewGroupParent();
            try
            {
                ZaldeRix.Core.Models.Group created = _service.AddGroup(_service.SuggestUniqueName(Localizer2.A("ProjectManagerDialog.default.NewGroup", "New Group"), parentId), null, parentId);
                RebuildTree();
                FocusNodeByTag(n => n.Tag is ZaldeRix.Core.Models.Group && ((ZaldeRix.Core.Models.Group)n.Tag).Id == created.Id);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
            }
        }

        /// <summary>
        /// Adds a project to the focused group, or to the focused project's group. With the root
        /// focused or nothing focused, it shows a message and does nothing. The project is created
        /// with an empty path.
        /// </summary>
        private void btnAddProject_Click(object sender, EventArgs e)
        {
            var group = SelectedGroup;
            if (group == null && SelectedProject != null)
                group = _groupRepository.GetById(SelectedProject.GroupId);
            if (group == null)
            {
                XtraMessageBox.Show(this, Localizer2.A("ProjectManagerDialog.msg.SelectGroup", "Select a group to add the project to."), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
                return;
            }

            try
            {
                // The repository's GetById is needed because SelectedProject only carries a
                // GroupId, not the group itself.
                var project = _service.AddProject(_service.SuggestUniqueName(Localizer2.A("ProjectManagerDialog.default.NewProject", "New Project"), group.Id), group.Id, string.Empty);

                // Resolve and persist the icon right away so a brand-new project node
                // picks up its icon without a round-trip through the detail panel.
                var icon = project.GetImage();
                // The icon index is resolved the same way as in LoadTreeIcons: a resolved image is
                // appended at the end of the list, otherwise slot 3 is used.
                if (icon != null)
                {
                    imgTreeIcons.Images.Add(icon);
                    project.ImageListIndex = imgTreeIcons.Images.Count - 1;
                }
                else
                {
                    project.ImageListIndex = 3; // default: ProjectNode.png
                }
                // Stores the newly resolved ImageListIndex with the project.
                _projectRepository.Update(project);
                // Projects is never re-read from the repository, so the new item must be added
                // here for RebuildTree to create its node.
                Projects.Add(project);

                RebuildTree();
                FocusNodeByTag(n => n.Tag is Project && ((Project)n.Tag).Id == project.Id);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
            }
        }

        // ---------------------------------------------------------------
        // Drag-and-drop: projects can only nest under a group, groups can
        // only nest under another group, and nothing can be moved into its
        // own subtree.
        // ---------------------------------------------------------------
        private void treeGroups_BeforeDragNode(object sender, DevExpress.XtraTreeList.BeforeDragNodeEventArgs e)
        {
            // Block dragging the root "all groups" node itself.
            e.CanDrag = e.Node != null && e.Node != _rootNode;
            // A refused drag leaves null, so DragOver reports no drop effect for the whole
            // operation.
            _dragSourceTag = e.CanDrag ? e.Node.Tag : null;
        }

        /// <summary>
        /// Converts the screen coordinates to tree coordinates, finds the node under the cursor,
        /// and shows a Move or None cursor. The blocked reason is ignored here and only used after
        /// the drop.
        /// </summary>
        private void treeGroups_DragOver(object sender, DragEventArgs e)
        {
            var hit = treeGroups.CalcHitInfo(treeGroups.PointToClient(new Point(e.X, e.Y)));
            var destination = hit.Node;

            Guid? targetGroupId;
            string blockedReason;
            e.Effect = TryResolveDropTarget(_dragSourceTag, destination, out targetGroupId, out blockedReason)
                ? DragDropEffects.Move
                : DragDropEffects.None;
        }

        /// <summary>
        /// Cancels the tree's own node move every time, captures everything the drop needs, and
        /// hands the actual work to CompleteDrop.
        /// </summary>
        private void treeGroups_BeforeDropNode(object sender, DevExpress.XtraTreeList.BeforeDropNodeEventArgs e)
        {
            // Always take over the move ourselves so the tree's own re-parenting can't
            // drift out of sync with the repository.
            e.Cancel = true;

            // The source is read from the drop arguments rather than from _dragSourceTag.
            var sourceTag = e.SourceNode != null ? e.SourceNode.Tag : null;
            // A project destination is remembered separately because CompleteDrop asks for
            // confirmation in that case.
            var droppedOnProject = e.DestinationNode != null ? e.DestinationNode.Tag as Project : null;

            Guid? targetGroupId;
            string blockedReason;
            bool allowed = TryResolveDropTarget(sourceTag, e.DestinationNode, out targetGroupId, out blockedReason);

            // Defer the apply so any confirmation dialog does not open inside the
            // drag-and-drop operation.
            BeginInvoke((Action)(() => CompleteDrop(sourceTag, allowed, targetGroupId, blockedReason, droppedOnProject)));
        }

        // Shared hit/precondition check used by both DragOver (visual feedback) and
        // BeforeDropNode (actual apply) so the two can never disagree.
        private bool TryResolveDropTarget(object sourceTag, DevExpress.XtraTreeList.Nodes.TreeListNode destination, out Guid? targetGroupId, out string blockedReason)
        {
            // Out parameters must be assigned on every path; an empty reason means there is
            // nothing to show.
            targetGroupId = null;
            blockedReason = string.Empty;

            var sourceGroup = sourceTag as ZaldeRix.Core.Models.Group;
            var sourceProject = sourceTag as Project;
            // Returns false with no reason when the cursor is over empty space or the dragged node
            // is the root, which has no Tag, so CompleteDrop returns without a message.
            if (destination == null || (sourceGroup == null && sourceProject == null))
                return false;

            // Over the root node both casts are null and targetGroupId stays null. A group dropped
            // there is allowed and becomes top-level, while a project is blocked.
            var destGroup = destination.Tag as ZaldeRix.Core.Models.Group;
            var destProject = destination.Tag as Project;

            // Dropping onto a project targets that project's group. For example, project A in
            // group G dropped onto project B in group H resolves to H.
            if (destGroup != null)
                targetGroupId = destGroup.Id;
            else if (destProject != null)
                targetGroupId = destProject.GroupId;

            // Projects must always live inside a group. (Dropping onto the root "all groups"
            // node itself isn't treated as a valid group target.)
            if (sourceProject != null && targetGroupId == null)
            {
                blockedReason = Localizer2.A("ProjectManagerDialog.err.ProjectNeedsGroup", "A project must be inside a group.");
                return false;
            }

            // A group can never be dropped into one of its own sub-groups.
            if (sourceGroup != null && targetGroupId != null && _service.IsGroupInSubtree(targetGroupId.Value, sourceGroup.Id))
            {
                blockedReason = Localizer2.A("ProjectManagerDialog.err.GroupIntoOwnSubtree", "A group cannot be moved into itself or one of its own sub-groups.");
                return false;
            }

            // Allowed; targetGroupId is either a group id or null for the top level.
            return true;
        }

        // Runs once per drop, outside the drag message loop: shows the blocked reason,
        // asks for confirmation when dropping onto a project, and applies the move.
        private void CompleteDrop(object sourceTag, bool allowed, Guid? targetGroupId, string reason, Project droppedOnProject)
        {
            // A blocked drop only shows a message when a reason was set; empty-space and
            // root-source drops return silently.
            if (!allowed)
            {
                if (!string.IsNullOrEmpty(reason))
                    XtraMessageBox.Show(this, reason, Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
                return;
            }

            var project = sourceTag as Project;
            var group = sourceTag as ZaldeRix.Core.Models.Group;
            // Nothing to do when the dropped node carried no group or project.
            if (project == null && group == null) return;

            // No-op if the drop target is the item's own current parent group.
            Guid? currentParent = CurrentParentOf(project, group);
            // Guid? equality also matches two nulls, so dropping a top-level group on the root
            // does nothing. Dropping project A back onto its own group G does nothing as well.
            if (currentParent == targetGroupId)
                return;

            // Dropping onto a PROJECT means moving into that project's group, so confirm.
            if (droppedOnProject != null)
            {
                // Looked up only for the confirmation text; if the group is not found, its name is
                // shown as empty.
                var destGroupForMessage = _groupRepository.GetById(droppedOnProject.GroupId);
                string message = Localizer2.A(
                    "ProjectManagerDialog.confirm.MoveNextTo",
                    "This action will move \"{0}\" to be on the same group \"{1}\" as the project \"{2}\", is this correct?",
                    project != null ? project.Name : group.Name,
                    destGroupForMessage != null ? destGroupForMessage.Name : string.Empty,
                    droppedOnProject.Name);
                DialogResult choice = XtraMessageBox.Show(
                    this,
                    message,
                    Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);
                // Any answer other than Yes leaves everything unchanged.
                if (choice != DialogResult.Yes) return;
            }

            ApplyMove(project, group, targetGroupId);
        }

        // Applies a resolved move and rebuilds + re-selects the moved node.
        private bool ApplyMove(Project project, ZaldeRix.Core.Models.Group group, Guid? targetGroupId)
        {
            // Performs the move through the service, then patches every in-memory copy of the
            // item: the Projects entry, the passed object and any pending copy. That way a later
            // save of the pending copy does not put the item back in its old group or parent.
            try
            {
                if (project != null)
                {
                    // A project cannot move to the top level; it returns false without any
                    // changes.
                    if (!targetGroupId.HasValue) return false;
                    _service.MoveProject(project.Id, targetGroupId.Value);
                    int idx = Projects.FindIndex(p => p.Id == project.Id);
                    // The Projects entry and the Tag object can be different instances, for
                    // example after btnCancel_Click replaced the Tag, so both are updated.
                    if (idx >= 0) Projects[idx].GroupId = targetGroupId.Value;
                    project.GroupId = targetGroupId.Value;
                    if (_pendingProjectEdits.TryGetValue(project.Id, out var pending))
                        pending.GroupId = targetGroupId.Value;
                }
                else
                {
                    // A null target makes the group top-level, so it shows directly under the root
                    // node.
                    _service.MoveGroup(group.Id, targetGroupId); // null = root
                    if (_pendingGroupEdits.TryGetValue(group.Id, out var pending))
                        pending.ParentGroupId = targetGroupId;
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
                return false;
            }

            // After the rebuild, focus is moved to the moved item by Id and type, so the detail
            // panel shows it in its new place.
            RebuildTree();
            Guid movedId = project != null ? project.Id : group.Id;
            bool movedIsProject = project != null;
            FocusNodeByTag(n => movedIsProject
                ? n.Tag is Project && ((Project)n.Tag).Id == movedId
                : n.Tag is ZaldeRix.Core.Models.Group && ((ZaldeRix.Core.Models.Group)n.Tag).Id == movedId);
            return true;
        }

        /// <summary>
        /// A project's parent is its GroupId; a group's parent may be null, which means top-level.
        /// </summary>
        private static Guid? CurrentParentOf(Project project, ZaldeRix.Core.Models.Group group)
        {
            return project != null ? (Guid?)project.GroupId : group.ParentGroupId;
        }

        /// <summary>
        /// Disabled for the root node and when nothing is focused, the only cases with nothing to
        /// move.
        /// </summary>
        private void UpdateMoveToEnabled()
        {
            btnMoveTo.Enabled = SelectedProject != null || SelectedGroup != null;
        }

        /// <summary>
        /// The button-driven move. MoveTargetDialog gets the item's name, whether it is a project,
        /// all groups, and the moved group's own Id (null for projects). The chosen target then
        /// goes through the same no-op check and ApplyMove as a drag.
        /// </summary>
        private void btnMoveTo_Click(object sender, EventArgs e)
        {
            Project project = SelectedProject;
            ZaldeRix.Core.Models.Group group = SelectedGroup;
            if (project == null && group == null) return;

            string itemName = project != null ? project.Name : group.Name;
            bool isProject = project != null;
            var allGroups = _groupRepository.GetAll();

            using (var dialog = new MoveTargetDialog(
                itemName,
                isProject,
                allGroups,
                group != null ? (Guid?)group.Id : null))
            {
                // Closing the picker with anything but OK moves nothing.
                if (dialog.ShowDialog(this) != DialogResult.OK) return;

                Guid? targetGroupId = dialog.SelectedTargetGroupId;

                // No-op check — also covers "root group" when it is already at the root.
                Guid? currentParent = CurrentParentOf(project, group);
                // Same no-op rule as CompleteDrop; it also covers choosing the top level for a
                // group that is already there.
                if (currentParent == targetGroupId) return;

                ApplyMove(project, group, targetGroupId);
            }
        }

        /// <summary>
        /// Deletes the focused project or group after a confirmation that lists every nonzero
        /// dependent count the service reports. The default button is No.
        /// </summary>
        private void btnDeleteNode_Click(object sender, EventArgs e)
        {
            Project project = SelectedProject;
            ZaldeRix.Core.Models.Group group = SelectedGroup;
            if (project == null && group == null) return;

            // Query every dependent table up-front so the user knows exactly what
            // else will be wiped out.
            var impact = project != null
                ? _service.CountFullProjectImpact(project.Id)
                : _service.CountFullGroupImpact(group.Id);

            string message = project != null
                ? Localizer2.A("ProjectManagerDialog.delete.AskProject", "Delete project \"{0}\"?", project.Name)
                : Localizer2.A("ProjectManagerDialog.delete.AskGroup", "Delete group \"{0}\"?", group.Name);

            // Only nonzero counts are listed. A group with 2 sub-groups, 5 projects and no notes
            // adds just two lines under the heading.
            if (impact.HasAnyImpact)
            {
                message += Environment.NewLine + Environment.NewLine
                    + Localizer2.A("ProjectManagerDialog.delete.AlsoDeletes", "This will also permanently delete:") + Environment.NewLine;
                if (impact.SubGroupCount > 0) message += Localizer2.A("ProjectManagerDialog.delete.SubGroups", "  - {0} sub-group(s)", impact.SubGroupCount) + Environment.NewLine;
                if (impact.ProjectCount > 0) message += Localizer2.A("ProjectManagerDialog.delete.Projects", "  - {0} project(s)", impact.ProjectCount) + Environment.NewLine;
                if (impact.NoteCount > 0) message += Localizer2.A("ProjectManagerDialog.delete.Notes", "  - {0} note(s)", impact.NoteCount) + Environment.NewLine;
                // A separate message is used for exactly one prompt-history entry so the wording
                // reads naturally.
                if (impact.PromptHistoryCount > 0) message += (impact.PromptHistoryCount == 1
                    ? Localizer2.A("ProjectManagerDialog.delete.PromptHistory.One", "  - {0} prompt history entry", impact.PromptHistoryCount)
                    : Localizer2.A("ProjectManagerDialog.delete.PromptHistory.Many", "  - {0} prompt history entries", impact.PromptHistoryCount)) + Environment.NewLine;
                // The scheduled-step count is listed in the same block as the others, but its line
                // says those steps are unlinked rather than deleted.
                if (impact.ScheduledPromptStepCount > 0) message += Localizer2.A("ProjectManagerDialog.delete.ScheduledSteps", "  - {0} scheduled prompt step(s) will be unlinked from this project (not deleted)", impact.ScheduledPromptStepCount) + Environment.NewLine;
            }

            message += Environment.NewLine + Localizer2.A("ProjectManagerDialog.delete.CannotUndo", "This cannot be undone.");

            string title = impact.HasAnyImpact
                ? Localizer2.A("ProjectManagerDialog.delete.TitleCascade", "Warning: Cascade Delete")
                : Localizer2.A("ProjectManagerDialog.delete.TitleConfirm", "Confirm Delete");
            MessageBoxIcon icon = impact.HasAnyImpact ? MessageBoxIcon.Warning : MessageBoxIcon.Question;

            // MessageBoxDefaultButton.Button2 makes No the default, so pressing Enter does not
            // delete.
            if (XtraMessageBox.Show(this, message, title, MessageBoxButtons.YesNo, icon, MessageBoxDefaultButton.Button2) != DialogResult.Yes) return;

            try
            {
                if (project != null)
                {
                    // After the service delete, the pending copy and the Projects entry are
                    // removed so neither reappears.
                    _service.DeleteProject(project.Id);
                    _pendingProjectEdits.Remove(project.Id);
                    Projects.RemoveAll(p => p.Id == project.Id);
                }
                else
                {
                    // A group delete can remove projects through the cascade, so Projects is
                    // reduced to the ids still in the repository.
                    _service.DeleteGroup(group.Id);
                    _pendingGroupEdits.Remove(group.Id);
                    // Cascade may have wiped out projects too — resync the live list.
                    var remainingIds = new HashSet<Guid>(_projectRepository.GetAll().Select(p => p.Id));
                    Projects.RemoveAll(p => !remainingIds.Contains(p.Id));
                }

                // Clears pending entries for any other items the cascade removed, so the unsaved
                // count in OnClosing only counts items that still exist.
                PrunePendingEditsForDeletedItems();
                // The rebuild tries to focus the deleted item by Id; no node matches, so
                // FocusNodeByTag leaves focus unchanged.
                RebuildTree();
            }
            catch (SQLiteException ex) when (ex.ResultCode == SQLiteErrorCode.Constraint)
            {
                // Other data still references the item through a foreign key.
                string name = project != null ? project.Name : group.Name;
                // A constraint error means the delete was refused because of a foreign key; the
                // message names the item and suggests moving its data first.
                string body = project != null
                    ? Localizer2.A("ProjectManagerDialog.delete.BlockedProject", "Can't delete project \"{0}\" because other data still refers to it (e.g. Notes, Prompt History, Terminal Sessions, or a Scheduled Prompt step).", name)
                    : Localizer2.A("ProjectManagerDialog.delete.BlockedGroup", "Can't delete group \"{0}\" because other data still refers to it (e.g. Notes, Prompt History, Terminal Sessions, or a Scheduled Prompt step).", name);
                // The advice line is appended to the body, and the exclamation icon sets this
                // apart from generic errors.
                XtraMessageBox.Show(this, body + Environment.NewLine + Environment.NewLine + Localizer2.A("ProjectManagerDialog.delete.BlockedAdvice", "Remove or reassign that data first, then try again."), Localizer2.A("ProjectManagerDialog.delete.TitleBlocked", "Delete Blocked"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception ex)
            {
                // Any other failure shows the exception through the dialog's usual error box and
                // leaves the tree as it was.
                XtraMessageBox.Show(this, Localizer2.A(ex), Localizer2.A("ProjectManagerDialog.msg.Title", "Project Manager"));
            }
        }

        /// <summary>
        /// Close raises OnClosing, which runs the unsaved-changes prompt.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e) => Close();

        // Loads the shared atlas icons and resolves one per-project icon entry so
        // every tree node already has a usable ImageIndex before RebuildTree() runs.
        private void LoadTreeIcons()
        {
            // The shared icons are loaded from a folder under the application's base directory.
            string resourceDir = Path.Combine(
                AppDomain.CurrentDomain.BaseDirectory,
                "Resources",
                "TreeIcons");

            // Clearing first guarantees that the shared images take indices 0 to 4, the values
            // hard-coded elsewhere.
            imgTreeIcons.Images.Clear();
            // The appending order here defines the slot numbers used by the expand and collapse
            // handlers, RebuildTree and the fallback to 3.
            imgTreeIcons.Images.Add(Image.FromFile(Path.Combine(resourceDir, "CollapsedGroup.png"))); // 0
            imgTreeIcons.Images.Add(Image.FromFile(Path.Combine(resourceDir, "ExpandedGroup.png")));  // 1
            imgTreeIcons.Images.Add(Image.FromFile(Path.Combine(resourceDir, "ProjectNodeFav.png"))); // 2
            imgTreeIcons.Images.Add(Image.FromFile(Path.Combine(resourceDir, "ProjectNode.png")));    // 3
            imgTreeIcons.Images.Add(Image.FromFile(Path.Combine(resourceDir, "SelectedNode.png")));   // 4

            // Projects is created here, which is why this method must run before RebuildTree.
            Projects = new List<Project>();
            foreach (var project in _projectRepository.GetAll())
                Projects.Add(project);

            // Resolve each project's custom icon and either append it to the ImageList
            // (ImageListIndex = count - 1) or fall back to the plain project icon (index 3).
            foreach (var project in Projects)
            {
                // With 5 shared images, a first project with an image gets index 5, a second
                // without one gets 3, and a third with one gets 6.
                var img = project.GetImage();
                if (img != null)
                {
                    imgTreeIcons.Images.Add(img);
                    project.ImageListIndex = imgTreeIcons.Images.Count - 1;
                }
                else
                {
                    project.ImageListIndex = 3;
                }
                // The resolved index is written back on every load because it depends on the order
                // in which images were appended in this session.
                _projectRepository.Update(project);
            }
        }

        // ---------------------------------------------------------------
        // Tree helpers
        // ---------------------------------------------------------------

        private bool IsGroupNode(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            // The root node has no Tag, so it is matched by reference.
            return node == _rootNode || node.Tag is ZaldeRix.Core.Models.Group;
        }

        /// <summary>
        /// Discards all nodes and rebuilds them from the repository's groups and the Projects list,
        /// with pending names and the " *" suffix applied. Focus is restored afterwards by Id,
        /// because the old node objects no longer exist.
        /// </summary>
        private void RebuildTree()
        {
            // Captured before Clear, since the focused node is lost once the nodes are removed.
            var selectedGroupId = SelectedGroup != null ? (Guid?)SelectedGroup.Id : null;
            var selectedProjectId = SelectedProject != null ? (Guid?)SelectedProject.Id : null;

            treeGroups.Nodes.Clear();

            // The root node carries no Tag; it shows the expanded-group image to match ExpandAll
            // below.
            _rootNode = treeGroups.AppendNode(new object[] { Localizer2.A("ProjectManagerDialog.tree.AllGroups", "All Groups") }, null, null);
            _rootNode.ImageIndex = 1;
            _rootNode.SelectImageIndex = 4;

            // Pending names are used for sorting, so a renamed item is placed under its new name
            // before it is saved.
            string GroupDisplayName(ZaldeRix.Core.Models.Group g) => _pendingGroupEdits.ContainsKey(g.Id) ? _pendingGroupEdits[g.Id].Name : g.Name;
            string ProjectDisplayName(Project p) => _pendingProjectEdits.ContainsKey(p.Id) ? _pendingProjectEdits[p.Id].Name : p.Name;

            var nodeById = new Dictionary<Guid, DevExpress.XtraTreeList.Nodes.TreeListNode>();
            foreach (var group in TreeNameOrdering.GroupsParentFirstByName(_groupRepository.GetAll(), GroupDisplayName))
            {
                // Only groups already appended can be found by id, so the ordering helper must
                // list parents before children; otherwise, and for top-level groups, the node goes
                // under the root node.
                DevExpress.XtraTreeList.Nodes.TreeListNode parentNode =
                    group.ParentGroupId.HasValue && nodeById.TryGetValue(group.ParentGroupId.Value, out var p)
                        ? p
                        : _rootNode;

                string displayName = _pendingGroupEdits.ContainsKey(group.Id) ? _pendingGroupEdits[group.Id].Name + " *" : group.Name;
                var node = treeGroups.AppendNode(new object[] { displayName }, parentNode, group);
                // Index 1 matches ExpandAll below; the expand and collapse handlers keep it in
                // step afterwards.
                node.ImageIndex = 1;
                node.SelectImageIndex = 4;
                nodeById[group.Id] = node;
            }

            // Project names sort alphabetically within their group.
            foreach (var project in TreeNameOrdering.ByName(Projects, ProjectDisplayName))
            {
                // If the project's group has no node, parentNode stays null and AppendNode adds
                // the project at the top level next to the root node.
                nodeById.TryGetValue(project.GroupId, out var parentNode);
                bool pendingProject = _pendingProjectEdits.TryGetValue(project.Id, out var pendingProject2);
                string displayName = pendingProject ? _pendingProjectEdits[project.Id].Name + " *" : project.Name;
                var node = treeGroups.AppendNode(
                    new object[] { displayName },
                    parentNode,
                    project);
                // A pending project shows its preview icon, so a new icon stays visible after a
                // rebuild even though it is not saved yet.
                node.ImageIndex = pendingProject ? pendingProject2.ImageListIndex : project.ImageListIndex;
                node.SelectImageIndex = 4;
            }

            // Every node is expanded after each rebuild.
            treeGroups.ExpandAll();

            // A remembered project takes priority over a remembered group; with neither, the root
            // node is focused.
            if (selectedProjectId.HasValue)
                FocusNodeByTag(n => n.Tag is Project && ((Project)n.Tag).Id == selectedProjectId.Value);
            else if (selectedGroupId.HasValue)
                FocusNodeByTag(n => n.Tag is ZaldeRix.Core.Models.Group && ((ZaldeRix.Core.Models.Group)n.Tag).Id == selectedGroupId.Value);
            else
                treeGroups.FocusedNode = _rootNode;
        }

        /// <summary>
        /// Walks all nodes depth-first through EnumerateNodes and focuses the first one the
        /// predicate matches. If none matches, focus is left unchanged.
        /// </summary>
        private void FocusNodeByTag(Func<DevExpress.XtraTreeList.Nodes.TreeListNode, bool> predicate)
        {
            foreach (var node in EnumerateNodes(treeGroups.Nodes))
            {
                if (predicate(node))
                {
                    treeGroups.FocusedNode = node;
                    return;
                }
            }
        }

        // Fields are always populated and always editable; the only gate is whether
        // something is selected at all (panel disabled when nothing is). Shows the
        // pending-edit copy if the user already started editing this node but hasn't saved yet.
        private void LoadDetailPanel()
        {
            // The flag is reset in finally, so an exception while filling cannot leave edit
            // tracking switched off.
            _suppressDetailEvents = true;
            try
            {
                var project = SelectedProject;
                var group = SelectedGroup;
                bool hasSelection = project != null || group != null;
                bool isProject = project != null;
                bool isGroup = group != null;

                Project pendingProject = null;
                _pendingProjectEdits.TryGetValue(project?.Id ?? Guid.Empty, out pendingProject);
                // A pending copy is shown in preference to the saved Tag, so returning to an
                // edited node shows the unsaved values.
                Project p = isProject ? (pendingProject ?? project) : null;
                ZaldeRix.Core.Models.Group pendingGroup = null;
                _pendingGroupEdits.TryGetValue(group?.Id ?? Guid.Empty, out pendingGroup);
                ZaldeRix.Core.Models.Group g = isGroup ? (pendingGroup ?? group) : null;

                // With the root node or nothing focused, the panel is disabled and the Save and
                // Cancel buttons are hidden.
                pnlDetail.Enabled = hasSelection;
                btnSave.Visible = hasSelection;
                btnCancel.Visible = hasSelection;

                // Name and description are shown for both kinds of item.
                txtName.Text = isProject ? p.Name : (isGroup ? g.Name : string.Empty);
                txtDescription.Text = isProject ? p.Description : (isGroup ? g.Description : string.Empty);

                // Project-only fields: visible only when a project is selected (never for groups).
                lblPath.Visible = isProject;
                txtPath.Visible = isProject;
                btnBrowsePath.Visible = isProject;
                lblColor.Visible = isProject;
                clrProject.Visible = isProject;
                lblIcon.Visible = isProject;
                txtIcon.Visible = isProject;
                btnChooseIcon.Visible = isProject;
                btnBrowseIcon.Visible = isProject;
                btnClearIcon.Visible = isProject;
                picIconPreview.Visible = isProject;
                chkFavorite.Visible = isProject;

                // Project-only values are reset for groups as well, so a group never keeps a
                // previous project's path, colour or icon.
                txtPath.Text = isProject ? p.Path : string.Empty;
                clrProject.Color = isProject ? p.Color : Color.Empty;
                txtIcon.Text = isProject ? p.Icon : string.Empty;
                // The source goes into txtIcon.Tag, where the dirty check and btnSave_Click read
                // it back.
                txtIcon.Tag = isProject ? p.IconSource : ProjectIconSource.Gallery;
                chkFavorite.Checked = isProject && p.IsFavorite;

                // The preview follows the loaded icon without needing a change event.
                UpdateIconPreview();
            }
            finally
            {
                // From here on, editor changes count as user edits again.
                _suppressDetailEvents = false;
            }
        }

        /// <summary>
        /// Replaces the preview image based on txtIcon's current text and source. Gallery icons are
        /// turned into full paths by IconGalleryCatalog; external icons are used as entered. The
        /// preview stays empty if the text is empty, the file does not exist or loading it throws.
        /// </summary>
        private void UpdateIconPreview()
        {
            if (picIconPreview.IconImage != null)
            {
                // The previous image is disposed before it is replaced, so each preview change
                // releases the old bitmap.
                picIconPreview.IconImage.Dispose();
                picIconPreview.IconImage = null;
            }

            string icon = txtIcon.Text;
            if (!string.IsNullOrEmpty(icon))
            {
                // The same source rule as the other icon code: a Tag that is not a source counts
                // as Gallery.
                var source = txtIcon.Tag is ProjectIconSource ? (ProjectIconSource)txtIcon.Tag : ProjectIconSource.Gallery;
                string path = source == ProjectIconSource.Gallery
                    ? IconGalleryCatalog.ResolveFullPath(icon)
                    : icon;

                // Checking that the file exists avoids an exception for stale or mistyped paths.
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    try
                    {
                        picIconPreview.IconImage = Project.LoadUnlocked(path);
                    }
                    catch (Exception)
                    {
                        // A load failure leaves the preview empty instead of showing an error.
                        picIconPreview.IconImage = null;
                    }
                }
            }

            // Force a repaint in case IconImage has already been disposed/replaced out from under the
            // control's own paint cycle.
            picIconPreview.Invalidate();
        }

        /// <summary>
        /// For example, with project A in group G focused, the new group goes under G. With group G
        /// focused, it goes under G as well. With the root node or nothing focused, it becomes
        /// top-level.
        /// </summary>
        private Guid? DetermineNewGroupParent()
        {
            // A new group follows where the currently-selected node lives — nested under
            // the selected group, or alongside the selected project's group.
            var project = SelectedProject;
            if (project != null) return project.GroupId;
            var group = SelectedGroup;
            if (group != null) return group.Id;
            return null;
        }

        /// <summary>
        /// Yields each node before its children, recursing through every level, so FocusNodeByTag
        /// finds the first match in display order.
        /// </summary>
        private static IEnumerable<DevExpress.XtraTreeList.Nodes.TreeListNode> EnumerateNodes(DevExpress.XtraTreeList.Nodes.TreeListNodes nodes)
        {
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in nodes)
            {
                yield return node;
                foreach (var child in EnumerateNodes(node.Nodes))
                    yield return child;
            }
        }
    }
}
