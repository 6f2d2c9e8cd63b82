/*
 * Loads the note's title, plain-text body, tag names and stored attachments into the form, then
 * tracks attachment changes in two pending lists. Save writes everything in a fixed order: the
 * note, then its tag set, then removals, then copies of new files. The list box shows the kept
 * stored attachments first and the pending files after them. Remove relies on that order to turn a
 * selected row back into an entry of one of the two lists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.Models;
using ZaldeRix.Core.Repositories;

namespace ZaldeRix.App.Forms.ProjectNotes
{
    /// <summary>
    /// Edits a note: its title, its body (stored as BodyHtml, with BodyPlainText for the search),
    /// its tags (names separated by commas) and its attachments, which are copied into the note's
    /// attachments folder. Nothing is stored until Save.
    /// </summary>
    public class NoteEditDialog : XtraForm
    {
        private readonly INoteRepository _noteRepository;
        private readonly ITagRepository _tagRepository;
        private readonly Note _note;
        private readonly List<NoteAttachment> _attachments;
        /// <summary>
        /// Full paths picked with Attach. They are only copied and recorded in btnSave_Click, so
        /// Cancel leaves no file behind.
        /// </summary>
        private readonly List<string> _filesToAdd = new List<string>();
        /// <summary>
        /// Stored attachments the user removed. They stay in _attachments, and every list of what
        /// is shown subtracts them, so Cancel keeps them intact.
        /// </summary>
        private readonly List<NoteAttachment> _attachmentsToRemove = new List<NoteAttachment>();

        private LabelControl lblTitle;
        private TextEdit txtTitle;
        private MemoEdit txtBody;
        private LabelControl lblTags;
        private TextEdit txtTags;
        private ListBox lstAttachments;
        private SimpleButton btnAddAttachment;
        private SimpleButton btnRemoveAttachment;
        private SimpleButton btnSave;
        private SimpleButton btnCancel;

        public NoteEditDialog(INoteRepository noteRepository, ITagRepository tagRepository, Note note)
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);

            _noteRepository = noteRepository;
            _tagRepository = tagRepository;
            _note = note;
            _attachments = noteRepository.GetAttachments(note.Id).ToList();

            txtTitle.Text = note.Title;
            // The editor shows the plain-text body. BodyHtml is not loaded; Save rebuilds it from
            // this text with ToHtml.
            txtBody.Text = note.BodyPlainText;
            var tagIds = new HashSet<Guid>(noteRepository.GetTagIds(note.Id));
            txtTags.Text = string.Join(", ", tagRepository.GetAll().Where(t => tagIds.Contains(t.Id)).Select(t => t.Name));
            ShowAttachments();
        }

        private void ShowAttachments()
        {
            lstAttachments.Items.Clear();
            // Kept stored attachments come before pending files. btnRemoveAttachment_Click depends
            // on this order to map an index.
            foreach (NoteAttachment attachment in _attachments.Except(_attachmentsToRemove))
                lstAttachments.Items.Add(attachment.FileName);
            foreach (string file in _filesToAdd)
                lstAttachments.Items.Add(Path.GetFileName(file));
        }

        private void btnAddAttachment_Click(object sender, EventArgs e)
        {
            using (var dialog = new XtraOpenFileDialog { Filter = "All files|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    _filesToAdd.Add(dialog.FileName);
                    ShowAttachments();
                }
            }
        }

        private void btnRemoveAttachment_Click(object sender, EventArgs e)
        {
            int index = lstAttachments.SelectedIndex;
            // With 3 kept attachments and 2 pending files, index 1 marks kept[1] for removal,
            // while index 4 removes _filesToAdd[4 - 3] = _filesToAdd[1].
            List<NoteAttachment> kept = _attachments.Except(_attachmentsToRemove).ToList();
            if (index < 0)
                return;
            if (index < kept.Count)
                _attachmentsToRemove.Add(kept[index]);
            else
                _filesToAdd.RemoveAt(index - kept.Count);
            ShowAttachments();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            _note.Title = txtTitle.Text.Trim();
            _note.BodyPlainText = txtBody.Text;
            _note.BodyHtml = ToHtml(txtBody.Text);
            _note.UpdatedAt = DateTime.UtcNow;
            _noteRepository.Update(_note);

            IEnumerable<string> names = txtTags.Text.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0).Distinct(StringComparer.OrdinalIgnoreCase);
            _noteRepository.ReplaceTags(_note.Id, names.Select(n => _tagRepository.GetOrCreate(n).Id).ToList());

            foreach (NoteAttachment attachment in _attachmentsToRemove)
            {
                _noteRepository.RemoveAttachment(attachment.Id);
                // The check means a stored file that is already gone still lets its row be removed
                // without File.Delete being reached.
                if (File.Exists(attachment.StoredPath))
                    File.Delete(attachment.StoredPath);
            }
            string folder = _noteRepository.GetAttachmentsFolder(_note.Id);
            foreach (string file in _filesToAdd)
            {
                // This is called once per file. A folder that already exists is left as it is, and
                // no folder is made when no file is added.
                Directory.CreateDirectory(folder);
                // Stored names are the first 8 hex digits of a new GUID, an underscore and the
                // original name, such as 1a2b3c4d_report.pdf. Two picks of report.pdf therefore
                // get different paths, and File.Copy, which does not overwrite, does not meet an
                // existing target.
                string stored = Path.Combine(folder, Guid.NewGuid().ToString("N").Substring(0, 8) + "_" + Path.GetFileName(file));
                File.Copy(file, stored);
                _noteRepository.AddAttachment(new NoteAttachment { Id = Guid.NewGuid(), NoteId = _note.Id, FileName = Path.GetFileName(file), StoredPath = stored, AddedAt = DateTime.UtcNow });
            }

            // This is reached only after every step above has finished. Setting it closes the
            // modal dialog with OK.
            DialogResult = DialogResult.OK;
        }

        /// <summary>The body as HTML: each line a paragraph, its text encoded.</summary>
        private static string ToHtml(string text)
        {
            var html = new StringBuilder();
            // Line ends are first converted from CRLF to LF, so no stray carriage return stays in
            // a line. An empty line becomes a non-breaking space, so its paragraph is kept:
            // "a<b\r\n\r\nc" gives <p>a&lt;b</p><p>&nbsp;</p><p>c</p>.
            foreach (string line in (text ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
                html.Append("<p>").Append(line.Length == 0 ? "&nbsp;" : WebUtility.HtmlEncode(line)).Append("</p>");
            return html.ToString();
        }

        private void InitializeComponent()
        {
            this.lblTitle = new LabelControl();
            this.txtTitle = new TextEdit();
            this.txtBody = new MemoEdit();
            this.lblTags = new LabelControl();
            this.txtTags = new TextEdit();
            this.lstAttachments = new ListBox();
            this.btnAddAttachment = new SimpleButton();
            this.btnRemoveAttachment = new SimpleButton();
            this.btnSave = new SimpleButton();
            this.btnCancel = new SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBody.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTags.Properties)).BeginInit();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Location = new System.Drawing.Point(12, 15);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(60, 16);
            this.lblTitle.Text = "Title:";
            // txtTitle
            this.txtTitle.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTitle.Location = new System.Drawing.Point(78, 12);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(494, 22);
            this.txtTitle.TabIndex = 0;
            // txtBody
            this.txtBody.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtBody.Location = new System.Drawing.Point(12, 42);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(560, 230);
            this.txtBody.TabIndex = 1;
            // lblTags
            this.lblTags.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.lblTags.Location = new System.Drawing.Point(12, 283);
            this.lblTags.Name = "lblTags";
            this.lblTags.Size = new System.Drawing.Size(60, 16);
            this.lblTags.Text = "Tags:";
            // txtTags
            this.txtTags.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.txtTags.Location = new System.Drawing.Point(78, 280);
            this.txtTags.Name = "txtTags";
            this.txtTags.Properties.NullValuePrompt = "tag, another tag";
            this.txtTags.Size = new System.Drawing.Size(494, 22);
            this.txtTags.TabIndex = 2;
            // lstAttachments
            this.lstAttachments.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.lstAttachments.Location = new System.Drawing.Point(12, 310);
            this.lstAttachments.Name = "lstAttachments";
            this.lstAttachments.Size = new System.Drawing.Size(459, 82);
            this.lstAttachments.TabIndex = 3;
            // btnAddAttachment
            this.btnAddAttachment.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAddAttachment.Location = new System.Drawing.Point(477, 310);
            this.btnAddAttachment.Name = "btnAddAttachment";
            this.btnAddAttachment.Size = new System.Drawing.Size(95, 28);
            this.btnAddAttachment.TabIndex = 4;
            this.btnAddAttachment.Text = "Attach...";
            this.btnAddAttachment.Click += new EventHandler(this.btnAddAttachment_Click);
            // btnRemoveAttachment
            this.btnRemoveAttachment.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnRemoveAttachment.Location = new System.Drawing.Point(477, 344);
            this.btnRemoveAttachment.Name = "btnRemoveAttachment";
            this.btnRemoveAttachment.Size = new System.Drawing.Size(95, 28);
            this.btnRemoveAttachment.TabIndex = 5;
            this.btnRemoveAttachment.Text = "Remove";
            this.btnRemoveAttachment.Click += new EventHandler(this.btnRemoveAttachment_Click);
            // btnSave
            this.btnSave.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnSave.Location = new System.Drawing.Point(376, 400);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(95, 28);
            this.btnSave.TabIndex = 6;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new EventHandler(this.btnSave_Click);
            // btnCancel
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(477, 400);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(95, 28);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = "Cancel";
            // Form
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(584, 440);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnRemoveAttachment);
            this.Controls.Add(this.btnAddAttachment);
            this.Controls.Add(this.lstAttachments);
            this.Controls.Add(this.txtTags);
            this.Controls.Add(this.lblTags);
            this.Controls.Add(this.txtBody);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this.lblTitle);
            this.MinimizeBox = false;
            this.Name = "NoteEditDialog";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Note";
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBody.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtTags.Properties)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
