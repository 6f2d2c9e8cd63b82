using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZaldeRix.App.CustomControls
{
    /// <summary>
    /// A search box that reports its text once typing has paused for <see cref="WaitTime"/> seconds,
    /// so that a list is filtered once per burst of keys rather than on every key.
    /// </summary>
    public class WaitTextBox : UserControl
    {
        private readonly TextBox _textBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
        private readonly PictureBox _picture = new PictureBox { Dock = DockStyle.Left, Width = 20 };
        private readonly Timer _timer = new Timer();
        private DateTime _lastChange;

        public WaitTextBox()
        {
            BorderStyle = BorderStyle.FixedSingle;
            Height = 24;
            Controls.Add(_textBox);
            Controls.Add(_picture);
            _textBox.TextChanged += (s, e) =>
            {
                _lastChange = DateTime.Now;
                _timer.Start();
                OnTextChanged(e);
            };
            _timer.Tick += (s, e) =>
            {
                if ((DateTime.Now - _lastChange).TotalSeconds < WaitTime)
                {
                    return;
                }
                _timer.Stop();
                TextWaitEnded?.Invoke(_textBox.Text, 0);
            };
            StepInterval = 50;
            WaitTime = 1F;
        }

        /// <summary>Raised when the text has not changed for <see cref="WaitTime"/> seconds.</summary>
        public event OnTextWaitEnded TextWaitEnded;

        /// <summary>The image shown at the left of the box.</summary>
        public Image DefaultImage
        {
            get => _picture.Image;
            set => _picture.Image = value;
        }

        public bool ImageStretched
        {
            get => _picture.SizeMode == PictureBoxSizeMode.StretchImage;
            set => _picture.SizeMode = value ? PictureBoxSizeMode.StretchImage : PictureBoxSizeMode.CenterImage;
        }

        /// <summary>How often, in milliseconds, the pause is checked.</summary>
        public int StepInterval
        {
            get => _timer.Interval;
            set => _timer.Interval = value;
        }

        /// <summary>The pause, in seconds, that ends the wait.</summary>
        public float WaitTime { get; set; }

        public override string Text
        {
            get => _textBox.Text;
            set => _textBox.Text = value;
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
