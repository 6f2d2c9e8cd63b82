/*
 * Builds and shows one notification window. ShowToast picks the colour set for Kind, lays out rows
 * from whichever optional texts and images are set, places the window by PosH and PosV, and shows
 * it owned by the parent unless that parent is null or disposed. A 50-millisecond timer then
 * shrinks the countdown bar and closes the window once Duration has passed. Closing the window
 * stops the timer and raises OnClose, when Result holds the clicked button's answer or
 * DefaultResult. Properties must be set before ShowToast, which builds the content once.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ZaldeRix.App.CustomControls.Toast
{
    /// <summary>
    /// The toast window that <see cref="ClaudeToaster"/> and <see cref="ToastBuilder"/> build: a small
    /// borderless window over its parent (or the screen) with the colours of its kind, a title, a
    /// description (with clickable links when asked), an optional icon, subtitle, meta row, badge and
    /// footer action, a countdown bar, and Yes/No buttons when it asks a question.
    /// </summary>
    public class ClaudeToast : Form
    {
        private static readonly Regex LinkPattern = new Regex(@"(https?://\S+|www\.\S+)", RegexOptions.Compiled);

        /// <summary>
        /// One timer drives both the countdown bar and the automatic close, and only ShowToast
        /// starts it.
        /// </summary>
        private readonly Timer _timer = new Timer { Interval = 50 };
        private DateTime _shownAt;
        private ToastStyleConfig _style;

        public ClaudeToast()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Width = 360;
            Padding = new Padding(14, 10, 10, 10);
            _timer.Tick += (s, e) => OnTick();
        }

        public string Title { get; set; }
        public string Description { get; set; }
        public ToastType Kind { get; set; }
        public HorizontalPosition PosH { get; set; }
        public VerticalPosition PosV { get; set; }

        /// <summary>Milliseconds before the toast closes on its own; 0 keeps it open.</summary>
        public int Duration { get; set; }
        public bool ReferenceParentForPosition { get; set; }
        public bool ShowProgressBar { get; set; }
        public ToastAnimation Animation { get; set; }
        public bool IsQuestion { get; set; }

        /// <summary>The answer of a question toast that closes without one.</summary>
        public bool DefaultResult { get; set; }
        public Image IconImage { get; set; }
        public string Subtitle { get; set; }
        public string MetaText { get; set; }
        public string BadgeText { get; set; }
        public string FooterActionText { get; set; }

        /// <summary>Stays until closed by hand, whatever its duration.</summary>
        public bool Persistent { get; set; }
        public bool DetectLinks { get; set; }

        /// <summary>Yes was clicked; otherwise <see cref="DefaultResult"/>.</summary>
        public bool Result { get; private set; }

        public event EventHandler<ToastLinkClickedEventArgs> LinkClicked;
        public event EventHandler OnClose;
        public event EventHandler FooterActionClicked;

        /// <summary>
        /// The order matters: BuildContent needs the style, and it sets the height that PlaceOver
        /// uses for bottom and centred placement.
        /// </summary>
        public void ShowToast(Form parent)
        {
            _style = ToastStyleConfig.GetStyle(Kind);
            // Preset so that a toast closed by the timer or by other code answers DefaultResult;
            // only a button click overwrites it.
            Result = DefaultResult;
            BackColor = _style.BackgroundColor;
            BuildContent();
            Location = PlaceOver(parent);
            _shownAt = DateTime.Now;
            if (parent != null && !parent.IsDisposed)
            {
                Show(parent);
            }
            else
            {
                Show();
            }
            // With Duration 0 or Persistent set, the timer never runs, and the toast stays until a
            // button or other code closes it.
            if (Duration > 0 && !Persistent)
            {
                _timer.Start();
            }
        }

        private void BuildContent()
        {
            var rows = new FlowLayoutPanel
            {
                Dock = DockStyle.Fill,
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                BackColor = _style.BackgroundColor,
            };
            // This is the content width inside the padding, with 8 pixels to spare: at the
            // 360-pixel width and 14+10 horizontal padding, it is 328.
            int width = Width - Padding.Horizontal - 8;
            var header = new FlowLayoutPanel { AutoSize = true, WrapContents = false, Margin = Padding.Empty };
            if (IconImage != null)
            {
                header.Controls.Add(new PictureBox { Image = IconImage, SizeMode = PictureBoxSizeMode.Zoom, Size = new Size(20, 20) });
            }
            // The title is narrowed by 26 pixels for the icon and 60 for the badge, so the header
            // row stays within the content width.
            header.Controls.Add(TextLabel(Title, _style.TitleColor, FontStyle.Bold, width - (IconImage != null ? 26 : 0) - (BadgeText != null ? 60 : 0)));
            if (!string.IsNullOrEmpty(BadgeText))
            {
                header.Controls.Add(new Label { Text = BadgeText, AutoSize = true, ForeColor = Color.White, BackColor = _style.AccentColor, Padding = new Padding(3, 1, 3, 1) });
            }
            rows.Controls.Add(header);
            if (!string.IsNullOrEmpty(Subtitle))
            {
                rows.Controls.Add(TextLabel(Subtitle, _style.TitleColor, FontStyle.Italic, width));
            }
            if (!string.IsNullOrEmpty(Description))
            {
                rows.Controls.Add(DescriptionLabel(width));
            }
            if (!string.IsNullOrEmpty(MetaText))
            {
                rows.Controls.Add(TextLabel(MetaText, _style.TextColor, FontStyle.Regular, width));
            }
            if (!string.IsNullOrEmpty(FooterActionText))
            {
                var footer = new LinkLabel { Text = FooterActionText, AutoSize = true, LinkColor = _style.AccentColor };
                footer.LinkClicked += (s, e) => FooterActionClicked?.Invoke(this, EventArgs.Empty);
                rows.Controls.Add(footer);
            }
            // The buttons are laid out right to left, so No, added first, ends up at the right
            // edge and Yes sits to its left.
            var buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Width = width, Margin = Padding.Empty };
            if (IsQuestion)
            {
                buttons.Controls.Add(ActionButton("No", false));
                buttons.Controls.Add(ActionButton("Yes", true));
            }
            else
            {
                // A plain toast gets a single close button that answers DefaultResult, so clicking
                // it leaves Result unchanged.
                buttons.Controls.Add(ActionButton("×", DefaultResult));
            }
            rows.Controls.Add(buttons);
            if (ShowProgressBar && Duration > 0 && !Persistent)
            {
                // Named so that OnTick can find it; it is added under the same conditions that
                // start the timer.
                rows.Controls.Add(new Panel { Name = "progress", Height = 3, Width = width, BackColor = _style.AccentColor, Margin = Padding.Empty });
            }
            Controls.Add(rows);
            Controls.Add(new Panel { Dock = DockStyle.Left, Width = 4, BackColor = _style.AccentColor });
            // The window is sized to the laid-out rows plus the 10+10 vertical padding, since the
            // rows panel sizes itself to its contents.
            Height = rows.PreferredSize.Height + Padding.Vertical;
        }

        private static Label TextLabel(string text, Color color, FontStyle style, int width)
        {
            return new Label
            {
                Text = text ?? string.Empty,
                ForeColor = color,
                Font = new Font(SystemFonts.MessageBoxFont, style),
                MaximumSize = new Size(width, 0),
                AutoSize = true,
            };
        }

        private Label DescriptionLabel(int width)
        {
            if (!DetectLinks)
            {
                return TextLabel(Description, _style.TextColor, FontStyle.Regular, width);
            }
            var label = new LinkLabel
            {
                Text = Description,
                ForeColor = _style.TextColor,
                LinkColor = _style.AccentColor,
                MaximumSize = new Size(width, 0),
                AutoSize = true,
            };
            // A LinkLabel starts with one link covering its whole text. Clearing it leaves only
            // the matched URLs clickable, each carrying its own text as link data.
            label.Links.Clear();
            foreach (Match match in LinkPattern.Matches(Description))
            {
                label.Links.Add(match.Index, match.Length, match.Value);
            }
            label.LinkClicked += (s, e) =>
            {
                var args = new ToastLinkClickedEventArgs((string)e.Link.LinkData);
                LinkClicked?.Invoke(this, args);
                // Listeners may handle the click themselves by setting Handled; otherwise the link
                // text is passed to Process.Start.
                if (!args.Handled)
                {
                    System.Diagnostics.Process.Start(args.Target);
                }
            };
            return label;
        }

        private Button ActionButton(string text, bool result)
        {
            var button = new Button { Text = text, AutoSize = true, FlatStyle = FlatStyle.Flat, ForeColor = _style.TitleColor };
            button.Click += (s, e) =>
            {
                Result = result;
                Close();
            };
            return button;
        }

        private Point PlaceOver(Form parent)
        {
            // The toast is placed relative to the parent's bounds only when asked and the parent
            // is not null or disposed. Otherwise it uses the working area of the screen holding
            // the parent, or this window when there is no parent.
            Rectangle area = ReferenceParentForPosition && parent != null && !parent.IsDisposed
                ? parent.Bounds
                : Screen.FromControl(parent ?? (Control)this).WorkingArea;
            const int margin = 12;
            // For example, on a 1920-pixel-wide working area starting at 0, a right-aligned toast
            // of width 360 gets x = 1920 - 360 - 12 = 1548. Centred, it gets (1920 - 360) / 2 =
            // 780.
            int x = PosH == HorizontalPosition.Left ? area.Left + margin
                : PosH == HorizontalPosition.Right ? area.Right - Width - margin
                : area.Left + (area.Width - Width) / 2;
            int y = PosV == VerticalPosition.Top ? area.Top + margin
                : PosV == VerticalPosition.Bottom ? area.Bottom - Height - margin
                : area.Top + (area.Height - Height) / 2;
            return new Point(x, y);
        }

        private void OnTick()
        {
            double elapsed = (DateTime.Now - _shownAt).TotalMilliseconds;
            Control[] progress = Controls.Find("progress", true);
            if (progress.Length > 0)
            {
                // The bar shrinks in proportion to the time left. With Duration 5000 and 1250
                // milliseconds elapsed, it keeps 0.75 of 328, or 246 pixels. Math.Max keeps the
                // width from going negative after the deadline.
                progress[0].Width = (int)(Math.Max(0, 1 - elapsed / Duration) * (Width - Padding.Horizontal - 8));
            }
            if (elapsed >= Duration)
            {
                Close();
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            _timer.Stop();
            base.OnFormClosed(e);
            // OnClose is raised after the timer stops and the base handling runs, so listeners see
            // the final Result and no further ticks arrive.
            OnClose?.Invoke(this, EventArgs.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
