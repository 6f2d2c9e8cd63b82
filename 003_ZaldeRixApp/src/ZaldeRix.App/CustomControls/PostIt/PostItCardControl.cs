using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZaldeRix.Core.Models;

namespace ZaldeRix.App.CustomControls.PostIt
{
    /// <summary>
    /// The focused note shown as a post-it card: its title, body, tags and attachments. A click on
    /// the card asks for the note to be opened; a click on an attachment asks for that file.
    /// </summary>
    public class PostItCardControl : UserControl
    {
        private static readonly Color Paper = Color.FromArgb(255, 247, 199);

        private readonly Label _title = new Label { Dock = DockStyle.Top, Height = 28, Font = new Font(SystemFonts.MessageBoxFont.FontFamily, 12F, FontStyle.Bold) };
        private readonly Label _body = new Label { Dock = DockStyle.Fill };
        private readonly Label _tags = new Label { Dock = DockStyle.Bottom, Height = 20, ForeColor = Color.SaddleBrown };
        private readonly FlowLayoutPanel _attachments = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };

        public PostItCardControl()
        {
            BackColor = Paper;
            Padding = new Padding(12);
            Controls.Add(_body);
            Controls.Add(_tags);
            Controls.Add(_attachments);
            Controls.Add(_title);
            foreach (Control part in new Control[] { this, _title, _body, _tags })
            {
                part.Click += (s, e) =>
                {
                    if (Note != null)
                    {
                        OpenRequested?.Invoke();
                    }
                };
            }
        }

        /// <summary>The card was clicked: the note should be opened.</summary>
        public event Action OpenRequested;

        /// <summary>An attachment of the card was clicked.</summary>
        public event Action<NoteAttachment> AttachmentOpenRequested;

        /// <summary>The note shown, or null when the card is empty.</summary>
        public Note Note { get; private set; }

        /// <summary>Shows <paramref name="note"/>; any argument may be null (no note, no tags, no attachments).</summary>
        public void SetNote(Note note, IEnumerable<Tag> tags, IEnumerable<NoteAttachment> attachments)
        {
            Note = note;
            _title.Text = note?.Title ?? string.Empty;
            _body.Text = note?.BodyPlainText ?? string.Empty;
            List<string> names = (tags ?? Enumerable.Empty<Tag>()).Select(t => "#" + t.Name).ToList();
            _tags.Text = string.Join("  ", names);
            _attachments.Controls.Clear();
            foreach (NoteAttachment attachment in attachments ?? Enumerable.Empty<NoteAttachment>())
            {
                var link = new LinkLabel { Text = "📎 " + attachment.FileName, AutoSize = true, Tag = attachment };
                link.LinkClicked += (s, e) => AttachmentOpenRequested?.Invoke(attachment);
                _attachments.Controls.Add(link);
            }
            BackColor = note == null ? SystemColors.Control : Paper;
        }
    }
}
