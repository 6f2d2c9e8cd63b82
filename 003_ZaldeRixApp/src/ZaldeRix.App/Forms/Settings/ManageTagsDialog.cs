/*
 * Shows every tag with the number of notes using it in an editable grid, and lets the user rename,
 * add, delete or delete all tags. LoadTags fills a BindingList from the tag repository and binds
 * it to the grid. Each handler then writes to the repository first and updates that list to match,
 * so the grid stays in step without a full reload. When the repository rejects a rename with
 * InvalidOperationException, the dialog reports it and reloads the whole list.
 */
using ZaldeRix.App.CustomControls.Toast;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraEditors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.Settings
{
    public class ManageTagsDialog : XtraForm
    {
        private readonly ITagRepository _tagRepository;
        /// <summary>
        /// Grid data source; LoadTags replaces this instance, so handlers read the field each time
        /// rather than keeping their own reference.
        /// </summary>
        private BindingList<TagUsage> _tags;

        private IContainer components;
        private DevExpress.XtraGrid.GridControl gridTags;
        private DevExpress.XtraGrid.Views.Grid.GridView gridViewTags;
        private DevExpress.XtraGrid.Columns.GridColumn colTagName;
        private DevExpress.XtraGrid.Columns.GridColumn colNoteCount;
        private SimpleButton btnAddTag;
        private SimpleButton btnDeleteTag;
        private SimpleButton btnDeleteAllTags;
        private SimpleButton btnClose;

        public ManageTagsDialog()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            var factory = SqliteConnectionFactory.CreateDefault();
            _tagRepository = new TagRepository(factory);

            LoadTags();
        }

        private void gridViewTags_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            // Only edits in the Name column lead to a rename; InitializeComponent also turns
            // editing off for the note count.
            if (e.Column != colTagName)
                return;

            if (!(gridViewTags.GetRow(e.RowHandle) is TagUsage row))
                return;

            var newName = Convert.ToString(e.Value);
            try
            {
                // The repository rename comes before the row update, so the row's name only
                // changes once the store has accepted it.
                _tagRepository.Rename(row.Id, newName);
                row.Name = newName;
            }
            catch (InvalidOperationException ex)
            {
                XtraMessageBox.Show(this, Localizer2.T(ex),
                    Localizer2.T("ManageTagsDialog.msg.RenameFailed", "Rename Failed"),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Reloading drops the rejected value from the grid and shows the names as stored.
                LoadTags();
            }
        }

        private void btnAddTag_Click(object sender, EventArgs e)
        {
            var name = XtraInputBox.Show(
                this,
                Localizer2.T("ManageTagsDialog.msg.AddTitle", "Add Tag"),
                Localizer2.T("ManageTagsDialog.msg.AddPrompt", "Tag name:"),
                string.Empty);

            // A cancelled or blank entry adds nothing.
            if (string.IsNullOrWhiteSpace(name))
                return;

            var tag = _tagRepository.GetOrCreate(name);
            // GetOrCreate can return an existing tag; if that tag is already listed nothing is
            // added, so the grid gets no duplicate row. A newly added row shows a note count of 0.
            if (_tags.Any(t => t.Id == tag.Id))
                return;
            _tags.Add(new TagUsage { Id = tag.Id, Name = tag.Name, NoteCount = 0 });
        }

        private void btnDeleteTag_Click(object sender, EventArgs e)
        {
            var focusedRow = gridViewTags.FocusedRowHandle;
            // A negative handle means no data row is focused.
            if (focusedRow < 0)
                return;

            if (!(gridViewTags.GetRow(focusedRow) is TagUsage row))
                return;

            // A tag that is in use gets a warning naming how many notes will lose it.
            var message = row.NoteCount > 0
                ? Localizer2.T("ManageTagsDialog.msg.DeleteInUse", "'{0}' is used by {1} note(s). Deleting it will remove it from all of them. Continue?", row.Name, row.NoteCount)
                : Localizer2.T("ManageTagsDialog.msg.DeleteAsk", "Delete tag '{0}'?", row.Name);

            var result = XtraMessageBox.Show(this,
                message,
                Localizer2.T("ManageTagsDialog.msg.DeleteTitle", "Delete Tag"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            // Deletes from the store before removing the row from the list; row.Name stays
            // readable for the toast afterwards.
            _tagRepository.Delete(row.Id);
            _tags.Remove(row);

            ClaudeToaster.Create(this)
                .AsSuccess().AtTop().Medium()
                .WithTitle(Localizer2.T("ManageTagsDialog.toast.DeletedTitle", "Tag Deleted"))
                .WithDescription(Localizer2.T("ManageTagsDialog.toast.DeletedBody", "{0} was deleted.", row.Name))
                .Show();
        }

        private void btnDeleteAllTags_Click(object sender, EventArgs e)
        {
            // An empty list means no prompt and no repository call.
            if (_tags.Count == 0)
                return;

            var result = XtraMessageBox.Show(this,
                Localizer2.T("ManageTagsDialog.msg.DeleteAllBody", "Delete all tags? This removes them from every note that uses them."),
                Localizer2.T("ManageTagsDialog.msg.DeleteAllTitle", "Delete All Tags"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.Yes)
                return;

            _tagRepository.DeleteAll();
            _tags.Clear();

            ClaudeToaster.Create(this)
                .AsSuccess().AtTop().Medium()
                .WithTitle(Localizer2.T("ManageTagsDialog.toast.ClearedTitle", "Tags Cleared"))
                .WithDescription(Localizer2.T("ManageTagsDialog.toast.ClearedBody", "All tags were deleted."))
                .Show();
        }

        private void LoadTags()
        {
            // Copies the repository results into a new BindingList and rebinds the grid to it.
            _tags = new BindingList<TagUsage>(_tagRepository.GetAllWithUsageCounts().ToList());
            gridTags.DataSource = _tags;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// FieldName binds the columns to TagUsage's Name and NoteCount; with AllowEdit off on the
        /// count column, Name is the only editable cell that raises a rename.
        /// </summary>
        private void InitializeComponent()
        {
            gridTags = new DevExpress.XtraGrid.GridControl();
            gridViewTags = new DevExpress.XtraGrid.Views.Grid.GridView();
            colTagName = new DevExpress.XtraGrid.Columns.GridColumn();
            colNoteCount = new DevExpress.XtraGrid.Columns.GridColumn();
            btnAddTag = new SimpleButton();
            btnDeleteTag = new SimpleButton();
            btnDeleteAllTags = new SimpleButton();
            btnClose = new SimpleButton();
            ((ISupportInitialize)gridTags).BeginInit();
            ((ISupportInitialize)gridViewTags).BeginInit();
            SuspendLayout();

            gridTags.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            gridTags.Location = new Point(12, 12);
            gridTags.MainView = gridViewTags;
            gridTags.Name = "gridTags";
            gridTags.Size = new Size(536, 400);
            gridTags.TabIndex = 0;
            gridTags.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { gridViewTags });

            gridViewTags.Columns.AddRange(new[] { colTagName, colNoteCount });
            gridViewTags.GridControl = gridTags;
            gridViewTags.Name = "gridViewTags";
            gridViewTags.OptionsView.ShowGroupPanel = false;
            gridViewTags.CellValueChanged += gridViewTags_CellValueChanged;

            colTagName.Caption = "Name";
            colTagName.FieldName = "Name";
            colTagName.Name = "colTagName";
            colTagName.Visible = true;
            colTagName.VisibleIndex = 0;
            colTagName.Width = 300;

            colNoteCount.Caption = "Notes Using It";
            colNoteCount.FieldName = "NoteCount";
            colNoteCount.Name = "colNoteCount";
            colNoteCount.OptionsColumn.AllowEdit = false;
            colNoteCount.Visible = true;
            colNoteCount.VisibleIndex = 1;
            colNoteCount.Width = 150;

            btnAddTag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnAddTag.Location = new Point(12, 424);
            btnAddTag.Name = "btnAddTag";
            btnAddTag.Size = new Size(100, 28);
            btnAddTag.TabIndex = 1;
            btnAddTag.Text = "+ Add";
            btnAddTag.Click += btnAddTag_Click;

            btnDeleteTag.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeleteTag.Location = new Point(118, 424);
            btnDeleteTag.Name = "btnDeleteTag";
            btnDeleteTag.Size = new Size(100, 28);
            btnDeleteTag.TabIndex = 2;
            btnDeleteTag.Text = "Delete";
            btnDeleteTag.Click += btnDeleteTag_Click;

            btnDeleteAllTags.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            btnDeleteAllTags.Location = new Point(224, 424);
            btnDeleteAllTags.Name = "btnDeleteAllTags";
            btnDeleteAllTags.Size = new Size(100, 28);
            btnDeleteAllTags.TabIndex = 3;
            btnDeleteAllTags.Text = "Delete All";
            btnDeleteAllTags.Click += btnDeleteAllTags_Click;

            btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnClose.DialogResult = DialogResult.OK;
            btnClose.Location = new Point(453, 424);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(95, 28);
            btnClose.TabIndex = 4;
            btnClose.Text = "Close";

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(560, 480);
            Controls.Add(btnClose);
            Controls.Add(btnDeleteAllTags);
            Controls.Add(btnDeleteTag);
            Controls.Add(btnAddTag);
            Controls.Add(gridTags);
            IconOptions.SvgImage = ImageResources.ResourceIcon47();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ManageTagsDialog";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Manage Tags";
            ((ISupportInitialize)gridTags).EndInit();
            ((ISupportInitialize)gridViewTags).EndInit();
            ResumeLayout(false);
        }
    }
}
