// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraEditors.Repository and DevExpress.XtraEditors.Controls (the editors' settings
// objects, their items and enums). Only the members the project calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>
    /// An editor's settings: the editor that owns it (or a grid column) applies them on Changed.
    /// </summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public RepositoryItem()
        {
            Appearance.Changed += (s, e) => OnChanged();
        }

        internal event EventHandler Changed;

        public string Name { get => Get<string>(); set => Set(value); }
        public bool AutoHeight { get => Get(true); set => Set(value); }
        public bool ReadOnly { get => Get<bool>(); set => Set(value); }
        public bool AllowFocused { get => Get(true); set => Set(value); }
        public AppearanceObject Appearance { get; } = new AppearanceObject();

        /// <summary>The text a cell or editor shows for the value.</summary>
        internal virtual string GetDisplayText(object value) => value?.ToString() ?? string.Empty;

        protected T Get<T>(T fallback = default, [CallerMemberName] string name = null)
        {
            return _values.TryGetValue(name, out var value) ? (T)value : fallback;
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            _values[name] = value;
            OnChanged();
        }

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// BeginInit suspends nothing in this stub, so each property set between it and EndInit
        /// raises Changed at once, and EndInit then raises it once more; DevExpress holds such
        /// updates until EndInit.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit() => OnChanged();
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public string NullValuePrompt { get => Get(string.Empty); set => Set(value); }
        public string NullText { get => Get(string.Empty); set => Set(value); }
        public MaskProperties Mask { get; } = new MaskProperties();
    }

    public class RepositoryItemMemoEdit : RepositoryItemTextEdit
    {
        public RepositoryItemMemoEdit()
        {
            AppearanceReadOnly.Changed += (s, e) => OnChanged();
            AppearanceFocused.Changed += (s, e) => OnChanged();
        }

        public ScrollBars ScrollBars { get => Get(ScrollBars.Vertical); set => Set(value); }
        public bool WordWrap { get => Get(true); set => Set(value); }
        public AppearanceObject AppearanceReadOnly { get; } = new AppearanceObject();
        public AppearanceObject AppearanceFocused { get; } = new AppearanceObject();
    }

    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        /// <summary>
        /// This is a plain list in this stub, so adding or removing buttons raises no Changed; in
        /// DevExpress the button collection reports its changes to the editor.
        /// </summary>
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get => Get(TextEditStyles.Standard); set => Set(value); }
    }

    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
    {
        public decimal MinValue { get => Get(0m); set => Set(value); }
        public decimal MaxValue { get => Get(0m); set => Set(value); }
    }

    public class RepositoryItemDateEdit : RepositoryItemButtonEdit
    {
        private RepositoryItemTimeEdit _calendarTimeProperties;

        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public RepositoryItemTimeEdit CalendarTimeProperties => _calendarTimeProperties ?? (_calendarTimeProperties = new RepositoryItemTimeEdit());
    }

    /// <summary>A TimeEdit's settings (TimeEdit is a DateEdit here, so they are a date editor's).</summary>
    public class RepositoryItemTimeEdit : RepositoryItemDateEdit
    {
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ComboBoxItemCollection Items { get; } = new ComboBoxItemCollection();
    }

    public class RepositoryItemLookUpEdit : RepositoryItemButtonEdit
    {
        public object DataSource { get => Get<object>(); set => Set(value); }
        public string DisplayMember { get => Get(string.Empty); set => Set(value); }
        public string ValueMember { get => Get(string.Empty); set => Set(value); }
        public bool ShowHeader { get => Get(true); set => Set(value); }
        public bool ShowFooter { get => Get(true); set => Set(value); }
        public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();

        /// <summary>The DisplayMember of the DataSource row whose ValueMember equals the value; NullText for none.</summary>
        internal override string GetDisplayText(object value)
        {
            foreach (object row in DataSource as IEnumerable ?? new object[0])
            {
                if (Equals(Member(row, ValueMember), value))
                {
                    return Member(row, DisplayMember)?.ToString() ?? string.Empty;
                }
            }
            return value == null ? NullText : value.ToString();
        }

        internal static object Member(object row, string member)
        {
            return string.IsNullOrEmpty(member) ? row : TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
        }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemButtonEdit
    {
        public CheckedListBoxItemCollection Items { get; } = new CheckedListBoxItemCollection();
    }

    public class RepositoryItemColorPickEdit : RepositoryItemButtonEdit
    {
        public Color AutomaticColor { get => Get(Color.Black); set => Set(value); }
    }

    public class RepositoryItemPictureEdit : RepositoryItem
    {
        public string NullText { get => Get(string.Empty); set => Set(value); }
        public bool ShowMenu { get => Get(true); set => Set(value); }
        public PictureSizeMode SizeMode { get => Get(PictureSizeMode.Clip); set => Set(value); }
        public BorderStyles BorderStyle { get => Get(BorderStyles.Default); set => Set(value); }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public string Caption { get => Get(string.Empty); set => Set(value); }
        public CheckStyles CheckStyle { get => Get(CheckStyles.Standard); set => Set(value); }
        public int RadioGroupIndex { get => Get(-1); set => Set(value); }
    }

    public class RepositoryItemImageComboBox : RepositoryItem
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public SvgImageCollection SmallImages { get => Get<SvgImageCollection>(); set => Set(value); }

        /// <summary>The Description of the item whose Value equals the value.</summary>
        internal override string GetDisplayText(object value)
        {
            return Items.FirstOrDefault(i => Equals(i.Value, value))?.Description ?? base.GetDisplayText(value);
        }
    }

    public class RepositoryItemCollection : List<RepositoryItem>
    {
    }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        Glyph,
        Ellipsis,
        Combo,
        Close,
        Delete,
        Clear
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    public enum BorderStyles
    {
        Default,
        NoBorder,
        Simple,
        Flat,
        HotFlat,
        UltraFlat,
        Style3D,
        Office2003
    }

    public enum PictureSizeMode
    {
        Clip,
        Stretch,
        Zoom,
        Squeeze
    }

    public enum CheckStyles
    {
        Standard,
        Radio
    }

    /// <summary>The editors' UI strings (the project names no value).</summary>
    public enum StringId
    {
        OK,
        Cancel,
        Yes,
        No
    }

    public class Localizer : XtraLocalizer<StringId>
    {
        public static Localizer Active { get; set; } = new Localizer();
    }

    public class EditorButton
    {
        public EditorButton()
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; } = ButtonPredefines.Combo;
    }

    public class EditorButtonCollection : List<EditorButton>
    {
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName, string caption)
        {
            FieldName = fieldName;
            Caption = caption;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
    }

    public class LookUpColumnInfoCollection : List<LookUpColumnInfo>
    {
    }

    /// <summary>
    /// Only Add, AddRange, Clear and the indexer setter raise Changed here, and only when called
    /// through this type. Remove, Insert and calls through a List&lt;object&gt; reference change
    /// the items silently, whereas DevExpress reports every change to its item collection.
    /// </summary>
    public class ComboBoxItemCollection : List<object>
    {
        internal event EventHandler Changed;

        public new void Add(object item)
        {
            base.Add(item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public new void AddRange(IEnumerable<object> items)
        {
            base.AddRange(items);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public new void Clear()
        {
            base.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public new object this[int index]
        {
            get => base[index];
            set
            {
                base[index] = value;
                Changed?.Invoke(this, EventArgs.Empty);
            }
        }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex)
        {
            Description = description;
            Value = value;
            ImageIndex = imageIndex;
        }

        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }

        public override string ToString() => Description;
    }

    /// <summary>
    /// This is a plain list in this stub, so item changes raise no Changed, unlike DevExpress,
    /// where they update the editor.
    /// </summary>
    public class ImageComboBoxItemCollection : List<ImageComboBoxItem>
    {
    }

    public class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled)
        {
            Value = value;
            Description = description;
            CheckState = checkState;
            Enabled = enabled;
        }

        public object Value { get; set; }
        public string Description { get; set; }
        public CheckState CheckState { get; set; }
        public bool Enabled { get; set; }

        public override string ToString() => Description ?? Value?.ToString() ?? string.Empty;
    }

    /// <summary>
    /// Only the Add, AddRange and Clear defined below raise Changed in this stub. The inherited
    /// Add(CheckedListBoxItem), Remove and Insert change the items silently, unlike DevExpress,
    /// which reports every change.
    /// </summary>
    public class CheckedListBoxItemCollection : List<CheckedListBoxItem>
    {
        internal event EventHandler Changed;

        public void Add(object value, string description, CheckState checkState, bool enabled)
        {
            Add(new CheckedListBoxItem(value, description, checkState, enabled));
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Adds one unchecked item per value.</summary>
        public void AddRange(object[] values)
        {
            AddRange(values.Select(v => new CheckedListBoxItem(v, null, CheckState.Unchecked, true)));
            Changed?.Invoke(this, EventArgs.Empty);
        }

        public new void Clear()
        {
            base.Clear();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class MaskProperties
    {
        public string EditMask { get; set; }
    }

    public class FormatInfo
    {
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }
}
