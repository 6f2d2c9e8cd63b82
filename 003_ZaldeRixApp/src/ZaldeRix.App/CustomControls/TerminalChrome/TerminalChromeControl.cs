using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZaldeRix.App.CustomControls.TerminalChrome
{
    /// <summary>
    /// A prompt shown as in a terminal window: a title bar with the caption, the prompt in a
    /// monospaced dark pane, its meta line, and a link for each @"path" file it refers to.
    /// </summary>
    public class TerminalChromeControl : UserControl
    {
        private static readonly Regex FileReference = new Regex("@\"(.*?)\"", RegexOptions.Compiled);

        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleCenter, BackColor = Color.FromArgb(60, 63, 65), ForeColor = Color.Gainsboro };
        private readonly TextBox _prompt = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None, BackColor = Color.FromArgb(30, 30, 30), ForeColor = Color.FromArgb(204, 204, 204), Font = new Font(FontFamily.GenericMonospace, 10F) };
        private readonly Label _meta = new Label { Dock = DockStyle.Bottom, Height = 22, TextAlign = ContentAlignment.MiddleLeft, BackColor = Color.FromArgb(45, 45, 48), ForeColor = Color.Silver };
        private readonly FlowLayoutPanel _references = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, BackColor = Color.FromArgb(45, 45, 48) };

        public TerminalChromeControl()
        {
            Controls.Add(_prompt);
            Controls.Add(_references);
            Controls.Add(_meta);
            Controls.Add(_caption);
        }

        /// <summary>The window that a file reference that can't be opened reports to.</summary>
        public Form OwnerForm { get; set; }

        public void SetCaption(string caption)
        {
            _caption.Text = caption;
        }

        public void SetPrompt(string prompt)
        {
            _prompt.Text = (prompt ?? string.Empty).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
        }

        public void SetMeta(string meta)
        {
            _meta.Text = meta;
        }

        /// <summary>One link per @"path" of the prompt; a click opens the file.</summary>
        public void RenderFileReferences(string prompt)
        {
            _references.Controls.Clear();
            foreach (Match match in FileReference.Matches(prompt ?? string.Empty))
            {
                string path = match.Groups[1].Value;
                var link = new LinkLabel { Text = Path.GetFileName(path), AutoSize = true, LinkColor = Color.SkyBlue, Tag = path };
                link.LinkClicked += (s, e) => OpenReference(path);
                _references.Controls.Add(link);
            }
        }

        private void OpenReference(string path)
        {
            try
            {
                Process.Start(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(OwnerForm, ex.Message, path, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
