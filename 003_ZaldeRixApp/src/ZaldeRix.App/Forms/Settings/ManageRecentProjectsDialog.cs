/*
 * Lets the user reorder, remove or clear the entries of the recent-projects list kept in the
 * application settings. The constructor looks up each stored project ID through the project
 * repository and builds a RecentRow for it. A row whose project no longer exists is kept as a dead
 * row, and _rows is mirrored into an owner-drawn list box. The mouse handlers share _dragIndex and
 * _dragStart to run a drag-and-drop reorder, and a mouse-up on an item's close glyph removes that
 * row after confirmation. Every change follows the same order: edit _rows, call RefreshList so
 * list indexes match _rows again, then call PersistOrder to write the IDs back and save the
 * settings.
 */
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.ProjectManagement;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraEditors;
using Project=ZaldeRix.Core.Models.Project;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.Settings
{
    public class ManageRecentProjectsDialog : XtraForm
    {
        /// <summary>
        /// Width and height in pixels of the square area at each item's right edge where the remove
        /// glyph is drawn and clicks are tested.
        /// </summary>
        private const int CloseGlyphSize = 16;

        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Rows in display order; position i here is list box item i, which the draw, drag and
        /// remove handlers rely on when they index _rows with a list box index.
        /// </summary>
        private readonly List<RecentRow> _rows = new List<RecentRow>();
        private Point _dragStart;
        /// <summary>
        /// Index of the item under the last mouse-down, or -1 when no drag is pending;
        /// IndexFromPoint also yields -1 for a point below the last item.
        /// </summary>
        private int _dragIndex = -1;

        private IContainer components;
        private ListBox lstRecentProjects;
        private SimpleButton btnClearAll;
        private SimpleButton btnClose;

        public ManageRecentProjectsDialog()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            var factory = SqliteConnectionFactory.CreateDefault();
            _projectRepository = new ProjectRepository(factory);
            // Only the group and project repositories are supplied; the service is used here just
            // for BuildGroupPath when labelling rows.
            var pms = new ProjectManagerService(new GroupRepository(factory), _projectRepository, null, null, null, null);

            // The order of the stored IDs becomes the row order. An ID the repository no longer
            // resolves still gets a row, with a null Project and no group path, so the user can
            // see and remove it.
            foreach (var id in Program.CurrentSettings().RecentProjectIds)
            {
                var project = _projectRepository.GetById(id);
                _rows.Add(new RecentRow
                {
                    ProjectId = id,
                    Project = project,
                    GroupPath = project != null ? pms.BuildGroupPath(project.GroupId) : null
                });
            }

            RefreshList();
        }

        /// <summary>
        /// Row whose project lookup returned null counts as dead; drawing and the removal prompt
        /// switch to placeholder text for it, and PersistOrder still writes its ID back.
        /// </summary>
        private sealed class RecentRow
        {
            public Guid ProjectId;
            public Project Project;
            public string GroupPath;

            public bool IsDead => Project == null;
        }

        private void lstRecentProjects_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Skips indexes outside _rows, such as -1.
            if (e.Index < 0 || e.Index >= _rows.Count)
                return;

            var row = _rows[e.Index];
            e.DrawBackground();
            var bounds = e.Bounds;

            // Draws an 8-pixel colour bar inset 4 pixels from the item's top, left and bottom;
            // dead rows have no project colour, so they get a fixed one.
            using (var swatch = new SolidBrush(row.IsDead ? Color.LightCoral : row.Project.Color))
                e.Graphics.FillRectangle(swatch, bounds.Left + 4, bounds.Top + 4, 8, bounds.Height - 8);

            string name = row.IsDead ? Localizer2.T("ManageRecentProjectsDialog.row.Dead", "(project no longer exists)") : row.Project.Name;
            // Dead rows show their raw GUID as the subtitle, the only identifying data left for
            // them.
            string subtitle = row.IsDead
                ? row.ProjectId.ToString()
                : row.GroupPath + " > " + row.Project.Name;
            var nameColor = row.IsDead ? Color.DarkRed : e.ForeColor;

            using (var nameFont = new Font(e.Font, FontStyle.Bold))
            using (var nameBrush = new SolidBrush(nameColor))
            using (var subBrush = new SolidBrush(Color.Gray))
            {
                // Name and subtitle start 20 pixels from the left, past the colour bar, at 4 and
                // 24 pixels down, which fits the 48-pixel ItemHeight set in InitializeComponent.
                e.Graphics.DrawString(name, nameFont, nameBrush, bounds.Left + 20, bounds.Top + 4);
                e.Graphics.DrawString(subtitle, e.Font, subBrush, bounds.Left + 20, bounds.Top + 24);
            }

            // Uses the same rectangle that MouseUp tests for clicks, so the drawn glyph and the
            // clickable area stay aligned.
            var x = GetCloseGlyphRect(bounds);
            TextRenderer.DrawText(e.Graphics, "✕", e.Font, x, Color.Gray, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);

            e.DrawFocusRectangle();
        }

        private void lstRecentProjects_MouseDown(object sender, MouseEventArgs e)
        {
            _dragIndex = lstRecentProjects.IndexFromPoint(e.Location);
            _dragStart = e.Location;
        }

        private void lstRecentProjects_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || _dragIndex < 0)
                return;

            // A drag only begins once the pointer has moved 4 or more pixels on either axis; a
            // move of 3 right and 3 down stays a click, so clicking the close glyph does not start
            // a drag.
            if (Math.Abs(e.X - _dragStart.X) < 4 &&
                Math.Abs(e.Y - _dragStart.Y) < 4)
                return;

            // DragDrop reorders by _dragIndex rather than reading this data object back.
            lstRecentProjects.DoDragDrop(_rows[_dragIndex], DragDropEffects.Move);
        }

        private void lstRecentProjects_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void lstRecentProjects_DragDrop(object sender, DragEventArgs e)
        {
            var clientPoint = lstRecentProjects.PointToClient(new Point(e.X, e.Y));
            int targetIndex = lstRecentProjects.IndexFromPoint(clientPoint);
            // A drop below the last item moves the row to the end.
            if (targetIndex < 0)
                targetIndex = _rows.Count - 1;

            if (_dragIndex < 0 || _dragIndex == targetIndex)
                return;

            // Removes the row, then inserts it at the target index: with rows A, B, C, dragging A
            // onto C gives B, C, A, and dragging C onto A gives C, A, B.
            var item = _rows[_dragIndex];
            _rows.RemoveAt(_dragIndex);
            _rows.Insert(targetIndex, item);
            _dragIndex = -1;

            RefreshList();
            PersistOrder();
        }

        private void lstRecentProjects_MouseUp(object sender, MouseEventArgs e)
        {
            int index = lstRecentProjects.IndexFromPoint(e.Location);
            // Any mouse-up ends a pending drag.
            _dragIndex = -1;
            if (index < 0)
                return;

            var itemRect = lstRecentProjects.GetItemRectangle(index);
            var xRect = GetCloseGlyphRect(itemRect);
            // Only a release inside the item's close glyph removes the item; releasing anywhere
            // else on it does nothing.
            if (!xRect.Contains(e.Location))
                return;

            var row = _rows[index];
            string name = row.IsDead ? Localizer2.T("ManageRecentProjectsDialog.label.ThisEntry", "this entry") : row.Project.Name;

            var result = XtraMessageBox.Show(
                this,
                Localizer2.T("ManageRecentProjectsDialog.msg.RemoveBody", "Remove '{0}' from Recent Projects?", name),
                Localizer2.T("ManageRecentProjectsDialog.msg.RemoveTitle", "Remove Recent Project"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            _rows.RemoveAt(index);
            RefreshList();
            PersistOrder();

            ClaudeToaster.Create(this)
                .AsSuccess().AtTop().Medium()
                .WithTitle(Localizer2.T("ManageRecentProjectsDialog.toast.RemovedTitle", "Removed"))
                .WithDescription(Localizer2.T("ManageRecentProjectsDialog.toast.RemovedBody", "{0} removed from Recent Projects.", name))
                .Show();
        }

        private void btnClearAll_Click(object sender, EventArgs e)
        {
            // With nothing to clear there is no prompt and no settings write.
            if (_rows.Count == 0)
                return;

            var result = XtraMessageBox.Show(
                this,
                Localizer2.T("ManageRecentProjectsDialog.msg.ClearBody", "Remove all Recent Projects entries?"),
                Localizer2.T("ManageRecentProjectsDialog.msg.ClearTitle", "Clear All"),
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            _rows.Clear();
            RefreshList();
            PersistOrder();

            ClaudeToaster.Create(this)
                .AsSuccess().AtTop().Medium()
                .WithTitle(Localizer2.T("ManageRecentProjectsDialog.toast.ClearedTitle", "Cleared"))
                .WithDescription(Localizer2.T("ManageRecentProjectsDialog.toast.ClearedBody", "Recent Projects list cleared."))
                .Show();
        }

        /// <summary>
        /// Re-adds every row object as a list item, so list indexes follow _rows after any insert,
        /// remove or clear; the items are the RecentRow objects themselves, painted by DrawItem.
        /// </summary>
        private void RefreshList()
        {
            lstRecentProjects.Items.Clear();
            foreach (var row in _rows)
                lstRecentProjects.Items.Add(row);
        }

        /// <summary>
        /// Writes the IDs of all rows, dead ones included, to the settings in their current order
        /// and saves straight away, so each edit is stored as soon as it is made.
        /// </summary>
        private void PersistOrder()
        {
            Program.CurrentSettings().RecentProjectIds = _rows.Select(r => r.ProjectId).ToList();
            Program.SaveSettings(Program.CurrentSettings());
        }

        /// <summary>
        /// Places a 16-pixel square 8 pixels in from the right edge, centred vertically: bounds
        /// with Top 48, Height 48 and Right 380 give X 356 and Y 64.
        /// </summary>
        private static Rectangle GetCloseGlyphRect(Rectangle itemBounds)
        {
            return new Rectangle(
                itemBounds.Right - CloseGlyphSize - 8,
                itemBounds.Top + (itemBounds.Height - CloseGlyphSize) / 2,
                CloseGlyphSize,
                CloseGlyphSize);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// OwnerDrawFixed sends painting to lstRecentProjects_DrawItem, and AllowDrop lets the list
        /// receive its own DragOver and DragDrop events; btnClose's DialogResult closes the form
        /// when it is shown modally.
        /// </summary>
        private void InitializeComponent()
        {
            lstRecentProjects = new ListBox();
            btnClearAll = new SimpleButton();
            btnClose = new SimpleButton();
            SuspendLayout();

            lstRecentProjects.AllowDrop = true;
            lstRecentProjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            lstRecentProjects.DrawMode = DrawMode.OwnerDrawFixed;
            lstRecentProjects.ItemHeight = 48;
            lstRecentProjects.Location = new Point(12, 12);
            lstRecentProjects.Name = "lstRecentProjects";
            lstRecentProjects.Size = new Size(396, 388);
            lstRecentProjects.TabIndex = 0;
            lstRecentProjects.DrawItem += lstRecentProjects_DrawItem;
            lstRecentProjects.DragDrop += lstRecentProjects_DragDrop;
            lstRecentProjects.DragOver += lstRecentProjects_DragOver;
            lstRecentProjects.MouseDown += lstRecentProjects_MouseDown;
            lstRecentProjects.MouseMove += lstRecentProjects_MouseMove;
            lstRecentProjects.MouseUp += lstRecentProjects_MouseUp;

            btnClearAll.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnClearAll.Location = new Point(12, 424);
            btnClearAll.Name = "btnClearAll";
            btnClearAll.Size = new Size(120, 28);
            btnClearAll.TabIndex = 1;
            btnClearAll.Text = "Clear All";
            btnClearAll.Click += btnClearAll_Click;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(313, 424);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(95, 28);
            btnClose.TabIndex = 2;
            btnClose.Text = "Close";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(420, 480);
            Controls.Add(btnClose);
            Controls.Add(btnClearAll);
            Controls.Add(lstRecentProjects);
            IconOptions.SvgImage = ImageResources.ResourceIcon47();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManageRecentProjectsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Manage Recent Projects";
            ResumeLayout(false);
        }
    }
}
