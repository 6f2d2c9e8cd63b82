/*
 * Shows the notes of one bound project in a grid, with a post-it style detail card below it.
 * BindToProject sets the project and calls LoadNotes. LoadNotes rebuilds display rows from the
 * note and tag repositories and refreshes the count label and the empty-state overlay. Add, edit,
 * double-click and the card's open request all go through OpenEditDialog, which shows a modal
 * NoteEditDialog. After that dialog closes, the panel reloads and refocuses the same note. Focus
 * changes in the grid push the chosen note, its tags and its attachments into the card.
 */
using ZaldeRix.App.CustomControls;
using ZaldeRix.App.CustomControls.EmptyState;
using ZaldeRix.App.CustomControls.PostIt;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;
using ZaldeRix.Data;
using ZaldeRix.Data.Repositories;
using DevExpress.XtraGrid.Views.Base;
using IO = System.IO;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ZaldeRix.App.Forms.ProjectNotes
{
    public partial class ProjectNotesPanel : UserControl
    {
        private readonly INoteRepository _noteRepository;
        private readonly ITagRepository _tagRepository;
        /// <summary>
        /// Caches keyed by note id. LoadNotes clears and refills them on every reload, so they only
        /// hold the current project's notes.
        /// </summary>
        private readonly Dictionary<Guid, Note> _notesById = new Dictionary<Guid, Note>();
        private readonly Dictionary<Guid, List<Tag>> _tagsByNoteId = new Dictionary<Guid, List<Tag>>();
        /// <summary>
        /// Stays null until BindToProject runs. Adding a note and loading notes dereference it, so
        /// a project must be bound first.
        /// </summary>
        private Project? _boundProject;

        public ProjectNotesPanel()
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            emptyState.Icon = ImageResources.ResourceIcon13();
            emptyState.Title = Localizer2.Get("ProjectNotesPanel.empty.Title", "No notes yet");
            emptyState.Message = Localizer2.Get("ProjectNotesPanel.empty.Message",
                "Notes stay with this project, so you can jot down decisions, context and links.");
            emptyState.ActionText = Localizer2.Get("ProjectNotesPanel.empty.Action", "+ Add your first note");
            // The empty-state action runs the same path as the Add button.
            emptyState.ActionClick += (s, e) => btnAdd_Click(s, e);

            // Both repositories share one connection factory.
            var connectionFactory = SqliteConnectionFactory.CreateDefault();
            _noteRepository = new NoteRepository(connectionFactory);
            _tagRepository = new TagRepository(connectionFactory);

            detailControl.OpenRequested += () => OpenEditDialogForSelection();
            detailControl.AttachmentOpenRequested += attachment => OpenAttachment(attachment);
        }

        /// <summary>
        /// This is null before binding, or after binding null.
        /// </summary>
        public Guid? BoundProjectId => _boundProject?.Id;

        /// <summary>
        /// The grid columns bind by FieldName to the first five properties. Note and TagList are
        /// carried along so the detail card can be filled without another query.
        /// </summary>
        private sealed class NoteRow
        {
            public Image? TypeIcon { get; set; }
            public string Title { get; set; }
            public string Tags { get; set; }
            public string Updated { get; set; }
            public Image? AttachmentIcon { get; set; }
            public Note Note { get; set; }
            public List<Tag> TagList { get; set; }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            var note = new Note
            {
                Id = Guid.NewGuid(),
                ProjectId = _boundProject!.Id,
                Title = Localizer2.Get("ProjectNotesPanel.default.NewNote", "New Note"),
                BodyHtml = string.Empty,
                BodyPlainText = string.Empty,
                CreatedAt = DateTime.UtcNow,
                UpdatedAt = DateTime.UtcNow
            };

            // The note is inserted before the dialog opens, so the dialog edits a stored record.
            // If the dialog is closed without changes, the note stays under the default title.
            _noteRepository.Insert(note);
            LoadNotes();
            OpenEditDialog(note.Id);
        }
        private void btnEdit_Click(object sender, EventArgs e) => OpenEditDialogForSelection();
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (gridViewNotes.GetFocusedRow() is not NoteRow row)
            {
                return;
            }

            // The default button is No (Button2), so pressing Enter or closing the box keeps the
            // note. Only an explicit Yes deletes it.
            if (XtraMessageBox.Show(
                    this,
                    Localizer2.Get("ProjectNotesPanel.msg.DeleteBody", "Delete \"{0}\"? This also removes its attachments.", row.Note.Title),
                    Localizer2.Get("ProjectNotesPanel.msg.DeleteTitle", "Confirm Delete"),
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button2) != DialogResult.Yes)
            {
                return;
            }

            _noteRepository.Delete(row.Note.Id);
            LoadNotes();
        }

        private void gridViewNotes_FocusedRowChanged(object? sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // When no row is focused, for example with handle -1 after an empty load, row is null.
            // The card is then cleared with null note, tags and attachments.
            var row = gridViewNotes.GetRow(e.FocusedRowHandle) as NoteRow;
            var attachments = row == null ? null : _noteRepository.GetAttachments(row.Note.Id);
            detailControl.SetNote(row?.Note, row?.TagList, attachments);
        }

        private void gridViewNotes_DoubleClick(object? sender, EventArgs e) => OpenEditDialogForSelection();

        public void BindToProject(Project project)
        {
            _boundProject = project;
            // A null project is stored, so BoundProjectId becomes null. Nothing is reloaded,
            // though, and the grid keeps its previous rows.
            if (project == null)
            {
                return;
            }

            LoadNotes();
        }

        public void SelectNoteById(Guid noteId)
        {
            // Scans visible row handles in order. If the id matches no row, for instance because
            // the auto-filter row hides the note, focus stays where it was.
            for (var i = 0; i < gridViewNotes.RowCount; i++)
            {
                if (gridViewNotes.GetRow(i) is NoteRow row && row.Note.Id == noteId)
                {
                    gridViewNotes.FocusedRowHandle = i;
                    return;
                }
            }
        }

        private void LoadNotes()
        {
            _notesById.Clear();
            _tagsByNoteId.Clear();

            // Each note costs a tag-id query, a full tag list query and an attachment query. Three
            // notes therefore make nine repository calls.
            var notes = _noteRepository.GetByProjectId(_boundProject!.Id);
            var rows = new List<NoteRow>();
            foreach (var note in notes)
            {
                _notesById[note.Id] = note;

                var tags = new List<Tag>(GetTagsForNote(note));
                _tagsByNoteId[note.Id] = tags;

                var hasAttachments = _noteRepository.GetAttachments(note.Id).Count > 0;
                rows.Add(new NoteRow
                {
                    TypeIcon = ToolbarIcons.GetCorner(),
                    Title = note.Title,
                    Tags = string.Join(", ", tags.Select(t => t.Name)),
                    Updated = note.UpdatedAt.ToLocalTime().ToString("d"),
                    AttachmentIcon = hasAttachments ? ToolbarIcons.GetSvgImage() : null,
                    Note = note,
                    TagList = tags
                });
            }

            gridNotes.DataSource = rows;
            emptyState.SetState(rows.Count > 0 ? EmptyStateKind.Filled : EmptyStateKind.NoContent);
            // Only a count of exactly 1 uses the singular text, so 0 shows "0 notes".
            lblCount.Text = notes.Count == 1
                ? Localizer2.Get("ProjectNotesPanel.count.One", "{0} note", notes.Count)
                : Localizer2.Get("ProjectNotesPanel.count.Many", "{0} notes", notes.Count);

            // Select first row if not empty
            gridViewNotes.FocusedRowHandle = rows.Count > 0 ? 0 : -1;

            // Load detail for first note
            detailControl.SetNote(rows.Count > 0 ? rows[0].Note : null, rows.Count > 0 ? rows[0].TagList : null, rows.Count > 0 ? _noteRepository.GetAttachments(rows[0].Note.Id) : null);
        }

        private void OpenEditDialogForSelection()
        {
            if (gridViewNotes.GetFocusedRow() is NoteRow row)
            {
                OpenEditDialog(row.Note.Id);
            }
        }

        private void OpenEditDialog(Guid noteId)
        {
            // Reads a fresh copy from the repository rather than the cached grid row.
            var note = _noteRepository.GetById(noteId);
            using (var dialog = new NoteEditDialog(_noteRepository, _tagRepository, note))
            {
                dialog.ShowDialog(this);
            }

            // LoadNotes moves focus to row 0, so the edited note is refocused afterwards. This
            // happens whatever result the dialog returned.
            LoadNotes();
            SelectNoteById(noteId);
        }

        private void OpenAttachment(NoteAttachment attachment)
        {
            // A missing stored file is ignored silently.
            if (!IO.File.Exists(attachment.StoredPath))
            {
                return;
            }

            // Falls back to Process.Start on the path only when the markdown viewer does not take
            // it.
            if (!MainForm.TryOpenInMarkdownViewer(attachment.StoredPath))
            {
                Process.Start(attachment.StoredPath);
            }
        }

        private IReadOnlyList<Tag> GetTagsForNote(Note note)
        {
            // The set gives constant-time lookups while filtering the full tag list. Results
            // follow the order of GetAll, and ids with no matching tag are dropped.
            var tagIds = new HashSet<Guid>(_noteRepository.GetTagIds(note.Id));
            return _tagRepository.GetAll().Where(t => tagIds.Contains(t.Id)).ToList();
        }
    }
}
