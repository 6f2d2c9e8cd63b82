// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// the DevExpress.XtraEditors editors (TextEdit family, CheckEdit, PictureEdit, list boxes). Each
// hosts the WinForms control that does its work and keeps its settings in a Properties object.
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// An editor: a BaseControl hosting one WinForms control (Inner), with its settings in Properties,
    /// its value in EditValue, and the inner control's keys and clicks raised as its own.
    /// </summary>
    public abstract class BaseEdit : BaseControl
    {
        private readonly RepositoryItem _properties;

        protected BaseEdit(RepositoryItem properties, Control inner)
        {
            _properties = properties;
            Inner = inner;
            inner.Dock = DockStyle.Fill;
            Controls.Add(inner);
            inner.KeyDown += (s, e) => OnKeyDown(e);
            inner.KeyUp += (s, e) => OnKeyUp(e);
            inner.KeyPress += (s, e) => OnKeyPress(e);
            inner.PreviewKeyDown += (s, e) => OnPreviewKeyDown(e);
            inner.Click += (s, e) => OnClick(e);
            inner.DoubleClick += (s, e) => OnDoubleClick(e);
            inner.MouseDown += (s, e) => OnMouseDown(e);
            inner.MouseUp += (s, e) => OnMouseUp(e);
            properties.Changed += (s, e) => ApplyProperties();
            ApplyProperties();
        }

        public RepositoryItem Properties => _properties;

        public abstract object EditValue { get; set; }

        public event EventHandler EditValueChanged;

        internal Control Inner { get; }

        protected override Size DefaultSize => new Size(100, 20);

        protected void RaiseEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        /// <summary>Gives the inner control the settings of Properties.</summary>
        protected virtual void ApplyProperties()
        {
            Inner.ResetBackColor();
            Inner.ResetForeColor();
            _properties.Appearance.ApplyTo(Inner);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Inner.Focus();
        }
    }

    /// <summary>A one-line text box (a TextBox), with NullValuePrompt shown while it is empty.</summary>
    public class TextEdit : BaseEdit
    {
        private Label _prompt;

        public TextEdit()
            : this(new RepositoryItemTextEdit(), new TextBox())
        {
            Inner.TextChanged += (s, e) => RaiseEditValueChanged();
        }

        protected TextEdit(RepositoryItemTextEdit properties, Control inner)
            : base(properties, inner)
        {
            inner.TextChanged += (s, e) =>
            {
                OnTextChanged(e);
                ShowPrompt();
            };
            inner.GotFocus += (s, e) => ShowPrompt();
            inner.LostFocus += (s, e) => ShowPrompt();
        }

        public new RepositoryItemTextEdit Properties => (RepositoryItemTextEdit)base.Properties;

        public override string Text
        {
            get => Inner.Text;
            set => Inner.Text = value;
        }

        /// <summary>
        /// EditValue is the box's text here, so an empty box gives an empty string and setting null
        /// clears it to an empty string; the DevExpress TextEdit keeps null as its EditValue until
        /// a value is set.
        /// </summary>
        public override object EditValue
        {
            get => Text;
            set => Text = value?.ToString() ?? string.Empty;
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is TextBoxBase box)
            {
                box.ReadOnly = Properties.ReadOnly;
            }
            ShowPrompt();
        }

        /// <summary>Shows NullValuePrompt in grey over an empty text box that has not the focus.</summary>
        private void ShowPrompt()
        {
            if (!(Inner is TextBox box) || (_prompt == null && string.IsNullOrEmpty(Properties.NullValuePrompt)))
            {
                return;
            }
            if (_prompt == null)
            {
                _prompt = new Label { Dock = DockStyle.Fill, ForeColor = SystemColors.GrayText, BackColor = Color.Transparent, UseMnemonic = false };
                _prompt.Click += (s, e) => box.Focus();
                box.Controls.Add(_prompt);
            }
            _prompt.Text = Properties.NullValuePrompt;
            _prompt.Visible = box.TextLength == 0 && !box.Focused && _prompt.Text.Length > 0;
        }
    }

    /// <summary>A multi-line text box; AppearanceReadOnly and AppearanceFocused apply while read-only or focused.</summary>
    public class MemoEdit : TextEdit
    {
        public MemoEdit()
            : base(new RepositoryItemMemoEdit(), new TextBox { Multiline = true, AcceptsReturn = true })
        {
            Inner.TextChanged += (s, e) => RaiseEditValueChanged();
            Inner.GotFocus += (s, e) => ApplyProperties();
            Inner.LostFocus += (s, e) => ApplyProperties();
            Inner.KeyPress += (s, e) =>
            {
                // Mono's TextBox breaks a typed line with a bare "\n"; the real control gives "\r\n".
                if (e.KeyChar == '\r' && !e.Handled && !Properties.ReadOnly)
                {
                    e.Handled = true;
                    ((TextBox)Inner).SelectedText = "\r\n";
                }
            };
            Inner.Dock = DockStyle.None;
        }

        public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;

        /// <summary>Places the text box by hand: Mono keeps a docked multi-line TextBox at one line's height inside a plain Control.</summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            Inner.Bounds = ClientRectangle;
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var box = (TextBox)Inner;
            box.ScrollBars = Properties.ScrollBars;
            box.WordWrap = Properties.WordWrap;
            if (Properties.ReadOnly)
            {
                Properties.AppearanceReadOnly.ApplyTo(box);
            }
            if (box.Focused)
            {
                Properties.AppearanceFocused.ApplyTo(box);
            }
        }
    }

    /// <summary>A number box (a NumericUpDown); MinValue = MaxValue = 0 means no bounds.</summary>
    public class SpinEdit : TextEdit
    {
        // The value the designer, the code or the user gave: the limits set later keep it where it fits them.
        private decimal _value;
        private bool _applying;

        public SpinEdit()
            : base(new RepositoryItemSpinEdit(), new NumericUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue })
        {
            Box.ValueChanged += (s, e) =>
            {
                if (!_applying)
                {
                    _value = Box.Value;
                }
                RaiseEditValueChanged();
            };
        }

        public new RepositoryItemSpinEdit Properties => (RepositoryItemSpinEdit)base.Properties;

        public decimal Value
        {
            get => Box.Value;
            set
            {
                Box.Value = Math.Max(Box.Minimum, Math.Min(Box.Maximum, value));
                _value = value;
            }
        }

        public override object EditValue
        {
            get => Value;
            set => Value = Convert.ToDecimal(value ?? 0m, CultureInfo.InvariantCulture);
        }

        private NumericUpDown Box => (NumericUpDown)Inner;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            bool unbounded = Properties.MinValue == 0m && Properties.MaxValue == 0m;
            _applying = true;
            Box.Minimum = unbounded ? decimal.MinValue : Properties.MinValue;
            Box.Maximum = unbounded ? decimal.MaxValue : Properties.MaxValue;
            Box.Value = Math.Max(Box.Minimum, Math.Min(Box.Maximum, _value));
            _applying = false;
            Box.ReadOnly = Properties.ReadOnly;
        }
    }

    /// <summary>A date picker (a DateTimePicker); EditValue is null until a date is given or picked.</summary>
    public class DateEdit : TextEdit
    {
        private object _value;

        public DateEdit()
            : this(new RepositoryItemDateEdit())
        {
        }

        protected DateEdit(RepositoryItemDateEdit properties)
            : base(properties, new DateTimePicker())
        {
            Picker.ValueChanged += (s, e) => EditValue = Picker.Value;
            Picker.CloseUp += (s, e) => EditValue = Picker.Value;
            // Mono's picker raises no CloseUp: a day picked in its calendar, the one it already shows included, is taken from the calendar.
            if (typeof(DateTimePicker).GetField("month_calendar", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(Picker) is MonthCalendar calendar)
            {
                calendar.DateSelected += (s, e) => EditValue = Picker.Value;
            }
        }

        public new RepositoryItemDateEdit Properties => (RepositoryItemDateEdit)base.Properties;

        public DateTime DateTime
        {
            get => _value is DateTime value ? value : DateTime.MinValue;
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => _value;
            set
            {
                if (Equals(_value, value))
                {
                    return;
                }
                _value = value;
                if (value is DateTime date && date >= Picker.MinDate && date <= Picker.MaxDate)
                {
                    Picker.Value = date;
                }
                ApplyProperties();
                RaiseEditValueChanged();
            }
        }

        private DateTimePicker Picker => (DateTimePicker)Inner;

        /// <summary>Shows the date by Mask.EditMask (a standard format such as "d" or "t"), or nothing while EditValue is null.</summary>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (!(Inner is DateTimePicker picker))
            {
                return;
            }
            string mask = Properties.Mask.EditMask;
            picker.Enabled = !Properties.ReadOnly;
            picker.ShowUpDown = this is TimeEdit;
            if (_value == null)
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = " ";
            }
            else if (!string.IsNullOrEmpty(mask))
            {
                picker.Format = DateTimePickerFormat.Custom;
                picker.CustomFormat = mask.Length == 1 ? CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(mask[0])[0] : mask;
            }
            else
            {
                picker.Format = this is TimeEdit ? DateTimePickerFormat.Time : DateTimePickerFormat.Short;
            }
        }
    }

    /// <summary>A time picker (a DateTimePicker with up-down buttons).</summary>
    public class TimeEdit : DateEdit
    {
        public TimeEdit()
            : base(new RepositoryItemTimeEdit())
        {
        }

        public new RepositoryItemTimeEdit Properties => (RepositoryItemTimeEdit)base.Properties;

        public DateTime Time
        {
            get => DateTime;
            set => DateTime = value;
        }
    }

    /// <summary>A drop-down list of items (a ComboBox); typing is allowed unless TextEditStyle says otherwise.</summary>
    public class ComboBoxEdit : TextEdit
    {
        public ComboBoxEdit()
            : base(new RepositoryItemComboBox(), new ComboBox())
        {
            Box.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
            Box.TextChanged += (s, e) => RaiseEditValueChanged();
            Properties.Items.Changed += (s, e) => FillItems();
        }

        public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;

        public int SelectedIndex
        {
            get => Box.SelectedIndex;
            set => Box.SelectedIndex = value;
        }

        public override object EditValue
        {
            get => Box.SelectedItem ?? Box.Text;
            set
            {
                int index = Properties.Items.IndexOf(value);
                if (index >= 0 || Box.DropDownStyle == ComboBoxStyle.DropDownList)
                {
                    Box.SelectedIndex = index;
                }
                else
                {
                    Box.Text = value?.ToString() ?? string.Empty;
                }
            }
        }

        public event EventHandler SelectedIndexChanged;

        private ComboBox Box => (ComboBox)Inner;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            Box.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            // ReadOnly disables the whole combo box in this stub, so it can take no focus; in
            // DevExpress a read-only editor stays enabled and focusable and only refuses changes
            // to its value.
            Box.Enabled = !Properties.ReadOnly;
        }

        /// <summary>Puts Properties.Items in the combo box, keeping the selected index.</summary>
        private void FillItems()
        {
            int index = Box.SelectedIndex;
            Box.BeginUpdate();
            Box.Items.Clear();
            Box.Items.AddRange(Properties.Items.ToArray());
            Box.EndUpdate();
            if (index < Box.Items.Count)
            {
                Box.SelectedIndex = index;
            }
        }
    }

    /// <summary>
    /// A pick list over DataSource rows (a ComboBox showing DisplayMember; EditValue is the ValueMember),
    /// NullText while nothing is picked, and a clear button when Buttons holds a Close button.
    /// </summary>
    public class LookUpEdit : TextEdit
    {
        /// <summary>
        /// Only a Close button in Properties.Buttons gets a button here (this one), and ButtonClick
        /// is raised only for it; the DevExpress LookUpEdit shows each button of Buttons and raises
        /// ButtonClick for whichever is pressed.
        /// </summary>
        private readonly SimpleButton _closeButton = new SimpleButton { Text = "×", Dock = DockStyle.Right, Width = 22, Visible = false, TabStop = false };

        public LookUpEdit()
            : base(new RepositoryItemLookUpEdit(), new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, DrawMode = DrawMode.OwnerDrawFixed })
        {
            Box.SelectedIndexChanged += (s, e) => RaiseEditValueChanged();
            Box.DrawItem += DrawBoxItem;
            Controls.Add(_closeButton);
            _closeButton.Click += (s, e) =>
            {
                var button = Properties.Buttons.FirstOrDefault(b => b.Kind == ButtonPredefines.Close);
                ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));
            };
            FillItems();
        }

        public new RepositoryItemLookUpEdit Properties => (RepositoryItemLookUpEdit)base.Properties;

        public override object EditValue
        {
            get => (Box.SelectedItem as Row)?.Value;
            set => Box.SelectedItem = Box.Items.Cast<Row>().FirstOrDefault(r => Equals(r.Value, value));
        }

        public event ButtonPressedEventHandler ButtonClick;

        private ComboBox Box => (ComboBox)Inner;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Inner is ComboBox box)
            {
                box.Enabled = !Properties.ReadOnly;
                _closeButton.Visible = Properties.Buttons.Any(b => b.Kind == ButtonPredefines.Close);
                FillItems();
            }
        }

        /// <summary>Puts a row per DataSource item in the combo box, keeping the picked value.</summary>
        private void FillItems()
        {
            if (_closeButton == null)
            {
                return;
            }
            object value = EditValue;
            Box.Items.Clear();
            foreach (object item in Properties.DataSource as IEnumerable ?? new object[0])
            {
                Box.Items.Add(new Row(RepositoryItemLookUpEdit.Member(item, Properties.ValueMember), RepositoryItemLookUpEdit.Member(item, Properties.DisplayMember)?.ToString()));
            }
            EditValue = value;
        }

        private void DrawBoxItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            bool none = e.Index < 0;
            string text = none ? Properties.NullText : Box.Items[e.Index].ToString();
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds, none ? SystemColors.GrayText : e.ForeColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
            e.DrawFocusRectangle();
        }

        private sealed class Row
        {
            public Row(object value, string text)
            {
                Value = value;
                Text = text ?? string.Empty;
            }

            public object Value { get; }
            public string Text { get; }

            public override string ToString() => Text;
        }
    }

    /// <summary>A read-only box listing the checked items, with a drop-down CheckedListBox of Properties.Items.</summary>
    public class CheckedComboBoxEdit : TextEdit
    {
        private readonly CheckedListBox _list = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None };
        private readonly ToolStripDropDown _dropDown = new ToolStripDropDown { Padding = Padding.Empty };

        public CheckedComboBoxEdit()
            : base(new RepositoryItemCheckedComboBoxEdit(), new TextBox { ReadOnly = true, Cursor = Cursors.Hand })
        {
            _dropDown.Items.Add(new ToolStripControlHost(_list) { Padding = Padding.Empty, AutoSize = false });
            Inner.Click += (s, e) => ShowList();
            _list.ItemCheck += (s, e) =>
            {
                ((CheckedListBoxItem)_list.Items[e.Index]).CheckState = e.NewValue;
                BeginInvoke((Action)ShowChecked);
            };
            Properties.Items.Changed += (s, e) => ShowChecked();
        }

        public new RepositoryItemCheckedComboBoxEdit Properties => (RepositoryItemCheckedComboBoxEdit)base.Properties;

        /// <summary>The checked values, joined by ", ".</summary>
        public override object EditValue
        {
            get => Text;
            set
            {
                var values = (value?.ToString() ?? string.Empty).Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in Properties.Items)
                {
                    item.CheckState = values.Contains(item.Value?.ToString()) ? CheckState.Checked : CheckState.Unchecked;
                }
                ShowChecked();
            }
        }

        private void ShowList()
        {
            if (Properties.ReadOnly)
            {
                return;
            }
            _list.Items.Clear();
            foreach (var item in Properties.Items)
            {
                _list.Items.Add(item, item.CheckState);
            }
            _list.Size = new Size(Math.Max(Width, 120), Math.Min(240, Math.Max(1, _list.Items.Count) * _list.ItemHeight + 6));
            _dropDown.Items[0].Size = _list.Size;
            _dropDown.Show(this, new Point(0, Height));
        }

        private void ShowChecked()
        {
            string text = string.Join(", ", Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.ToString()));
            if (text != Text)
            {
                Text = text;
                RaiseEditValueChanged();
            }
        }
    }

    /// <summary>A colour swatch (a SimpleButton) that opens a ColorDialog; Color.Empty shows AutomaticColor.</summary>
    public class ColorPickEdit : TextEdit
    {
        private Color _color = Color.Empty;

        public ColorPickEdit()
            : base(new RepositoryItemColorPickEdit(), new SimpleButton())
        {
            Inner.Click += (s, e) =>
            {
                if (Properties.ReadOnly)
                {
                    return;
                }
                using (var dialog = new ColorDialog { Color = _color.IsEmpty ? Properties.AutomaticColor : _color, FullOpen = true })
                {
                    if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    {
                        Color = dialog.Color;
                    }
                }
            };
        }

        public new RepositoryItemColorPickEdit Properties => (RepositoryItemColorPickEdit)base.Properties;

        public Color Color
        {
            get => _color;
            set
            {
                if (_color == value)
                {
                    return;
                }
                _color = value;
                ShowColor();
                RaiseEditValueChanged();
            }
        }

        public override object EditValue
        {
            get => _color;
            set => Color = value is Color color ? color : Color.Empty;
        }

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            ShowColor();
        }

        private void ShowColor()
        {
            Color shown = _color.IsEmpty ? Properties.AutomaticColor : _color;
            var swatch = (SimpleButton)Inner;
            swatch.Appearance.TextOptions.HAlignment = Utils.HorzAlignment.Near;
            swatch.Appearance.BackColor = shown;
            swatch.Appearance.ForeColor = shown.GetBrightness() < 0.5f ? Color.White : Color.Black;
            swatch.Text = _color.IsEmpty ? "Automatic" : _color.IsNamedColor ? _color.Name : ColorTranslator.ToHtml(_color);
        }
    }

    /// <summary>Shows an Image (a PictureBox); EditValue takes an Image (an SvgImage shows nothing here).</summary>
    public class PictureEdit : BaseEdit
    {
        private object _value;

        public PictureEdit()
            : base(new RepositoryItemPictureEdit(), new PictureBox())
        {
        }

        public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;

        public Image Image
        {
            get => Box.Image;
            set => EditValue = value;
        }

        public override object EditValue
        {
            get => _value;
            set
            {
                _value = value;
                Box.Image = value as Image;
                RaiseEditValueChanged();
            }
        }

        private PictureBox Box => (PictureBox)Inner;

        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            var sizeMode = Properties.SizeMode;
            Box.SizeMode = sizeMode == PictureSizeMode.Stretch ? PictureBoxSizeMode.StretchImage
                : sizeMode == PictureSizeMode.Clip ? PictureBoxSizeMode.CenterImage : PictureBoxSizeMode.Zoom;
            Box.BorderStyle = Properties.BorderStyle == BorderStyles.NoBorder ? BorderStyle.None : BorderStyle.FixedSingle;
            TabStop = Properties.AllowFocused;
        }
    }

    /// <summary>
    /// A check box, or (CheckStyle Radio) a radio button that unchecks the radio CheckEdits of the
    /// same parent and RadioGroupIndex when it is checked.
    /// </summary>
    public class CheckEdit : BaseEdit
    {
        private bool _checked;

        public CheckEdit()
            : base(new RepositoryItemCheckEdit(), new Panel())
        {
        }

        public new RepositoryItemCheckEdit Properties => (RepositoryItemCheckEdit)base.Properties;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }
                _checked = value;
                ShowChecked();
                if (value && IsRadio && Parent != null)
                {
                    foreach (var other in Parent.Controls.OfType<CheckEdit>().Where(c => c != this && c.IsRadio && c.Properties.RadioGroupIndex == Properties.RadioGroupIndex))
                    {
                        other.Checked = false;
                    }
                }
                CheckedChanged?.Invoke(this, EventArgs.Empty);
                RaiseEditValueChanged();
            }
        }

        public override object EditValue
        {
            get => _checked;
            set => Checked = value is bool b && b;
        }

        public event EventHandler CheckedChanged;

        private bool IsRadio => Properties.CheckStyle == CheckStyles.Radio;

        private ButtonBase Box => Inner.Controls.Count > 0 ? (ButtonBase)Inner.Controls[0] : null;

        /// <summary>Puts a CheckBox or a RadioButton (as CheckStyle says) in the host panel, with the caption.</summary>
        protected override void ApplyProperties()
        {
            base.ApplyProperties();
            if (Box == null || (Box is RadioButton) != IsRadio)
            {
                Inner.Controls.Clear();
                ButtonBase box = IsRadio ? new RadioButton { AutoCheck = false } : (ButtonBase)new CheckBox { AutoCheck = false };
                box.Dock = DockStyle.Fill;
                box.Click += (s, e) =>
                {
                    if (!Properties.ReadOnly)
                    {
                        Checked = IsRadio || !Checked;
                    }
                };
                box.KeyDown += (s, e) => OnKeyDown(e);
                Inner.Controls.Add(box);
            }
            Box.Text = Properties.Caption;
            ShowChecked();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Box?.Focus();
        }

        private void ShowChecked()
        {
            if (Box is CheckBox check)
            {
                check.Checked = _checked;
            }
            else if (Box is RadioButton radio)
            {
                radio.Checked = _checked;
            }
        }
    }

    /// <summary>A list of items with check boxes (a CheckedListBox); item checks are written back to Items.</summary>
    public class CheckedListBoxControl : BaseControl, System.ComponentModel.ISupportInitialize
    {
        private readonly CheckedListBox _list = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, IntegralHeight = false };

        public CheckedListBoxControl()
        {
            Controls.Add(_list);
            Items.Changed += (s, e) => FillItems();
            _list.ItemCheck += (s, e) => ((CheckedListBoxItem)_list.Items[e.Index]).CheckState = e.NewValue;
        }

        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();

        public int SelectedIndex
        {
            get => _list.SelectedIndex;
            set => _list.SelectedIndex = value;
        }

        private void FillItems()
        {
            _list.BeginUpdate();
            _list.Items.Clear();
            foreach (var item in Items)
            {
                _list.Items.Add(item, item.CheckState);
            }
            _list.EndUpdate();
        }

        void System.ComponentModel.ISupportInitialize.BeginInit()
        {
        }

        void System.ComponentModel.ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A plain list (a ListBox).</summary>
    public class ListBoxControl : BaseControl
    {
        private readonly ListBox _list = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };

        public ListBoxControl()
        {
            Controls.Add(_list);
        }

        public int SelectedIndex
        {
            get => _list.SelectedIndex;
            set => _list.SelectedIndex = value;
        }
    }
}
