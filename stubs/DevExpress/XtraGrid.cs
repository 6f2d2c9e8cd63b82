// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraGrid (+ .Columns, .Views.Base, .Views.Grid, .Views.WinExplorer, .Localization)
// and DevExpress.Data. GridControl hosts its MainView's WinForms control: a GridView draws in a
// DataGridView (row handle = displayed row index, row = DataBoundItem), a WinExplorerView in a ListView.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Localization;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum ColumnSortOrder
    {
        None,
        Ascending,
        Descending
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode
    {
        Default,
        Value,
        DisplayText,
        Custom
    }

    /// <summary>Shows its MainView's control; overlays added to Controls stay above it.</summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;

        private readonly HashSet<Control> _wired = new HashSet<Control>();
        private object _dataSource;
        private BaseView _mainView;
        private bool _initializing;

        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelTree LevelTree { get; } = new GridLevelTree();

        public object DataSource
        {
            get => _dataSource;
            set
            {
                if (_dataSource is IBindingList oldList)
                {
                    oldList.ListChanged -= OnListChanged;
                }
                _dataSource = value;
                if (value is IBindingList newList)
                {
                    newList.ListChanged += OnListChanged;
                }
                RefreshDataSource();
            }
        }

        public BaseView MainView
        {
            get => _mainView;
            set
            {
                if (_mainView != null)
                {
                    Controls.Remove(_mainView.ViewControl);
                }
                _mainView = value;
                if (value == null)
                {
                    return;
                }
                value.GridControl = this;
                var control = value.ViewControl;
                control.Dock = DockStyle.Fill;
                control.AllowDrop = AllowDrop;
                control.ContextMenuStrip = ContextMenuStrip;
                if (_wired.Add(control))
                {
                    control.DragEnter += (s, e) => OnDragEnter(e);
                    control.DragOver += (s, e) => OnDragOver(e);
                    control.DragDrop += (s, e) => OnDragDrop(e);
                    control.DragLeave += (s, e) => OnDragLeave(e);
                }
                Controls.Add(control);
                value.Rebind();
            }
        }

        /// <summary>The view that owns the focused row: a LevelTree view when a detail row is focused.</summary>
        public BaseView FocusedView => (MainView as GridView)?.FocusedOwner ?? MainView;

        internal bool Initializing => _initializing;

        protected override Size DefaultSize => new Size(400, 200);

        public void RefreshDataSource() => MainView?.Rebind();

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted
                || e.ListChangedType == ListChangedType.Reset)
            {
                MainView?.OnListChanged();
            }
        }

        void ISupportInitialize.BeginInit() => _initializing = true;

        void ISupportInitialize.EndInit()
        {
            _initializing = false;
            RefreshDataSource();
        }
    }

    public class GridLevelTree
    {
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }

    public class GridLevelNode
    {
        public string RelationName { get; set; }
        public BaseView LevelTemplate { get; set; }
    }

    public class GridLevelNodeCollection : List<GridLevelNode>
    {
        /// <summary>Shows each row's <paramref name="relationName"/> list under it, through <paramref name="view"/>.</summary>
        public GridLevelNode Add(string relationName, BaseView view)
        {
            var node = new GridLevelNode { RelationName = relationName, LevelTemplate = view };
            Add(node);
            return node;
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
    }

    public class OptionsColumnFilter
    {
        public bool AllowAutoFilter { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
    }

    /// <summary>A column of a view; every change redraws the view.</summary>
    public class GridColumn : Component
    {
        private string _caption;
        private string _fieldName;
        private bool _visible;
        private int _visibleIndex = -1;
        private int _width = 75;
        private int _groupIndex = -1;
        private ColumnSortOrder _sortOrder;

        public string Name { get; set; }
        public int MinWidth { get; set; }
        /// <summary>
        /// Never read by this stub, so a column can grow past it, unlike DevExpress, where MaxWidth
        /// caps the column's width.
        /// </summary>
        public int MaxWidth { get; set; }
        public ColumnSortMode SortMode { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public AppearanceObject AppearanceCell { get; } = new AppearanceObject();
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();

        public string Caption { get => _caption; set => Change(ref _caption, value); }
        public string FieldName { get => _fieldName; set => Change(ref _fieldName, value); }
        public int Width { get => _width; set => Change(ref _width, value); }
        public int GroupIndex { get => _groupIndex; set => Change(ref _groupIndex, value); }
        public ColumnSortOrder SortOrder { get => _sortOrder; set => Change(ref _sortOrder, value); }

        public bool Visible
        {
            get => _visible;
            set
            {
                _visibleIndex = value ? _visibleIndex : -1;
                Change(ref _visible, value);
            }
        }

        public int VisibleIndex
        {
            get => _visibleIndex;
            set
            {
                _visible = value >= 0;
                Change(ref _visibleIndex, value);
            }
        }

        internal ColumnView View { get; set; }

        internal object GetValue(object row)
        {
            return row == null ? null : TypeDescriptor.GetProperties(row)[FieldName ?? string.Empty]?.GetValue(row);
        }

        internal string GetDisplayText(object value)
        {
            return ColumnEdit?.GetDisplayText(value) ?? (value == null || value is DBNull ? string.Empty : value.ToString());
        }

        internal void SetSortOrderSilently(ColumnSortOrder order) => _sortOrder = order;

        private void Change<T>(ref T field, T value)
        {
            field = value;
            View?.Rebind();
        }
    }

    public class GridColumnCollection : Collection<GridColumn>
    {
        private readonly ColumnView _view;

        internal GridColumnCollection(ColumnView view)
        {
            _view = view;
        }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);

        public void AddRange(GridColumn[] columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        protected override void InsertItem(int index, GridColumn item)
        {
            item.View = _view;
            base.InsertItem(index, item);
            _view.Rebind();
        }
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder)
        {
            Column = column;
            SortOrder = sortOrder;
        }

        public GridColumn Column { get; }
        public ColumnSortOrder SortOrder { get; }
    }

    /// <summary>
    /// Keeps no entries in this stub: AddRange only sets each column's SortOrder, unlike
    /// DevExpress, where this collection lists the sorted and grouped columns.
    /// </summary>
    public class GridColumnSortInfoCollection
    {
        /// <summary>Sorts the view by these columns.</summary>
        public void AddRange(GridColumnSortInfo[] sortInfos)
        {
            foreach (var info in sortInfos)
            {
                info.Column.SortOrder = info.SortOrder;
            }
        }
    }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        private GridControl _gridControl;

        public string Name { get; set; }

        public GridControl GridControl
        {
            get => _gridControl;
            set
            {
                _gridControl = value;
                Rebind();
            }
        }

        /// <summary>The WinForms control that shows the view inside its GridControl.</summary>
        internal abstract Control ViewControl { get; }

        /// <summary>True while this view is its GridControl's MainView and may redraw.</summary>
        internal bool IsShown => _gridControl != null && _gridControl.MainView == this && !_gridControl.Initializing;

        /// <summary>Reads the grid's DataSource again.</summary>
        internal abstract void Rebind();

        internal virtual void OnListChanged() => Rebind();

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    public abstract class ColumnView : BaseView
    {
        protected ColumnView()
        {
            Columns = new GridColumnCollection(this);
        }

        public event KeyEventHandler KeyDown;
        public event EventHandler DoubleClick;

        public GridColumnCollection Columns { get; }
        public abstract int RowCount { get; }
        public abstract int FocusedRowHandle { get; set; }

        public abstract object GetRow(int rowHandle);

        public abstract int[] GetSelectedRows();

        public object GetFocusedRow() => GetRow(FocusedRowHandle);

        /// <summary>The rows of the grid's DataSource, in its order.</summary>
        internal IEnumerable<object> SourceRows()
        {
            var list = GridControl?.DataSource == null ? null : ListBindingHelper.GetList(GridControl.DataSource) as IEnumerable;
            return list?.Cast<object>() ?? Enumerable.Empty<object>();
        }

        internal void RaiseKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);

        internal void RaiseDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
    }

    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle)
        {
            PrevFocusedRowHandle = prevFocusedRowHandle;
            FocusedRowHandle = focusedRowHandle;
        }

        public int PrevFocusedRowHandle { get; }
        public int FocusedRowHandle { get; }
    }

    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, GridColumn column, object value)
        {
            RowHandle = rowHandle;
            Column = column;
            Value = value;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Value { get; }
    }

    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        public CustomColumnDisplayTextEventArgs(GridColumn column, object value, string displayText)
        {
            Column = column;
            Value = value;
            DisplayText = displayText;
        }

        public GridColumn Column { get; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public delegate void CustomColumnSortEventHandler(object sender, CustomColumnSortEventArgs e);

    public class CustomColumnSortEventArgs : EventArgs
    {
        public CustomColumnSortEventArgs(GridColumn column, object rowObject1, object rowObject2, object value1, object value2)
        {
            Column = column;
            RowObject1 = rowObject1;
            RowObject2 = rowObject2;
            Value1 = value1;
            Value2 = value2;
        }

        public GridColumn Column { get; }
        public object RowObject1 { get; }
        public object RowObject2 { get; }
        public object Value1 { get; }
        public object Value2 { get; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum GridMultiSelectMode
    {
        RowSelect,
        CellSelect,
        CheckBoxRowSelect
    }

    public enum DrawFocusRectStyle
    {
        None,
        CellFocus,
        RowFocus,
        RowFullFocus
    }

    /// <summary>
    /// Neither flag is read by this stub, so no group panel or auto-filter row is ever drawn,
    /// unlike DevExpress, which shows each while its flag is true.
    /// </summary>
    public class GridOptionsView
    {
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
    }

    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
        public bool AutoExpandAllGroups { get; set; }
    }

    public class GridOptionsSelection
    {
        public bool MultiSelect { get; set; }
        public GridMultiSelectMode MultiSelectMode { get; set; }
    }

    public class GridOptionsCustomization
    {
        public bool AllowGroup { get; set; } = true;
    }

    /// <summary>
    /// Never read by this stub: LevelTree detail rows are always listed, unlike DevExpress, where
    /// setting EnableMasterViewMode to false turns the master-detail display off.
    /// </summary>
    public class GridOptionsDetail
    {
        public bool EnableMasterViewMode { get; set; } = true;
    }

    public class GridHitInfo
    {
        public bool InRow { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    }

    public delegate void RowCellClickEventHandler(object sender, RowCellClickEventArgs e);

    public class RowCellClickEventArgs : EventArgs
    {
        public RowCellClickEventArgs(int rowHandle, GridColumn column)
        {
            RowHandle = rowHandle;
            Column = column;
        }

        public int RowHandle { get; }
        public GridColumn Column { get; }
    }

    /// <summary>
    /// Rows in a DataGridView. Sorting (SortOrder, GroupIndex, CustomColumnSort, a header click)
    /// and LevelTree detail rows bind a sorted, flattened copy of the list; otherwise the list itself.
    /// </summary>
    public class GridView : ColumnView
    {
        private readonly DataGridView _grid = new DataGridView
        {
            AutoGenerateColumns = false,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AllowUserToResizeRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            BackgroundColor = SystemColors.Window,
            BindingContext = new BindingContext(),
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect
        };

        /// <summary>What an image cell without an image shows (not the missing-image cross).</summary>
        private static readonly Image NoImage = new Bitmap(1, 1);

        private readonly Dictionary<object, GridView> _detailRows = new Dictionary<object, GridView>();
        private GridView _master;
        private bool _rebinding;
        private int _focused = GridControl.InvalidRowHandle;
        private object _focusedRow;

        public GridView()
        {
            _grid.CellFormatting += OnCellFormatting;
            _grid.CurrentCellChanged += (s, e) => RaiseFocusedRowChanged();
            _grid.CellValueChanged += OnCellValueChanged;
            _grid.CellClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && _grid.Columns[Math.Max(e.ColumnIndex, 0)].Tag is GridColumn column)
                {
                    RowCellClick?.Invoke(this, new RowCellClickEventArgs(e.RowIndex, column));
                }
            };
            _grid.ColumnHeaderMouseClick += OnColumnHeaderMouseClick;
            _grid.CurrentCellDirtyStateChanged += (s, e) =>
            {
                if (_grid.CurrentCell is DataGridViewCheckBoxCell)
                {
                    _grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            };
            _grid.KeyDown += (s, e) => RaiseKeyDown(e);
            _grid.DoubleClick += (s, e) => RaiseDoubleClick(e);
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;
        public event CustomColumnSortEventHandler CustomColumnSort;
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;
        public event RowCellClickEventHandler RowCellClick;

        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public GridColumnSortInfoCollection SortInfo { get; } = new GridColumnSortInfoCollection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();

        public override int RowCount => Table.RowCount;

        public override int FocusedRowHandle
        {
            get
            {
                int index = Table.CurrentCell?.RowIndex ?? -1;
                return index >= 0 && (_master == null || Renderer.OwnerOf(index) == this) ? index : GridControl.InvalidRowHandle;
            }
            set
            {
                var column = Table.Columns.Cast<DataGridViewColumn>().FirstOrDefault(c => c.Visible);
                Table.CurrentCell = value >= 0 && value < Table.RowCount && column != null ? Table.Rows[value].Cells[column.Index] : null;
            }
        }

        internal override Control ViewControl => _grid;

        /// <summary>The view whose row is focused: this one or a LevelTree detail view.</summary>
        internal GridView FocusedOwner => _grid.CurrentCell == null ? this : OwnerOf(_grid.CurrentCell.RowIndex);

        private GridView Renderer => _master ?? this;

        private DataGridView Table => Renderer._grid;

        public override object GetRow(int rowHandle)
        {
            return rowHandle >= 0 && rowHandle < Table.RowCount ? Table.Rows[rowHandle].DataBoundItem : null;
        }

        /// <summary>The handle of the row that shows the DataSource's row at <paramref name="listSourceRowIndex"/>, as sorted and grouped.</summary>
        public int GetRowHandle(int listSourceRowIndex)
        {
            var row = SourceRows().ElementAtOrDefault(listSourceRowIndex);
            var shown = row == null ? null : Table.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.DataBoundItem == row);
            return shown?.Index ?? GridControl.InvalidRowHandle;
        }

        public override int[] GetSelectedRows()
        {
            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect)
            {
                return Table.Rows.Cast<DataGridViewRow>().Where(r => Equals(r.Cells[0].Value, true)).Select(r => r.Index).ToArray();
            }
            return Table.SelectedRows.Cast<DataGridViewRow>().Select(r => r.Index).OrderBy(i => i).ToArray();
        }

        public void ClearSelection()
        {
            Table.ClearSelection();
            if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect)
            {
                foreach (DataGridViewRow row in Table.Rows)
                {
                    row.Cells[0].Value = false;
                }
            }
        }

        public GridHitInfo CalcHitInfo(Point pt)
        {
            var hit = Table.HitTest(pt.X, pt.Y);
            return new GridHitInfo { InRow = hit.RowIndex >= 0, RowHandle = hit.RowIndex >= 0 ? hit.RowIndex : GridControl.InvalidRowHandle };
        }

        internal override void OnListChanged()
        {
            if (_grid.DataSource != GridControl.DataSource)
            {
                Rebind();
            }
        }

        internal override void Rebind()
        {
            if (!IsShown || _rebinding)
            {
                return;
            }
            var source = GridControl.DataSource;
            var properties = source == null ? null : ListBindingHelper.GetListItemProperties(source);
            _rebinding = true;
            try
            {
                if (Columns.Count == 0 && properties != null)
                {
                    AddColumnsFor(properties);
                }
                _grid.DataSource = null;
                _grid.Columns.Clear();
                _grid.MultiSelect = OptionsSelection.MultiSelect;
                if (OptionsSelection.MultiSelectMode == GridMultiSelectMode.CheckBoxRowSelect)
                {
                    _grid.Columns.Add(new DataGridViewCheckBoxColumn { FillWeight = 24, MinimumWidth = 24, HeaderText = string.Empty });
                }
                foreach (var column in Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex < 0 ? int.MaxValue : c.VisibleIndex))
                {
                    _grid.Columns.Add(CreateGridColumn(column, properties?[column.FieldName ?? string.Empty]?.PropertyType));
                }
                _grid.DataSource = source == null ? null : RowsToShow(source);
                FocusedRowHandle = _grid.RowCount > 0 ? 0 : GridControl.InvalidRowHandle;
            }
            finally
            {
                _rebinding = false;
            }
            RaiseFocusedRowChanged();
        }

        private void AddColumnsFor(PropertyDescriptorCollection properties)
        {
            foreach (PropertyDescriptor property in properties)
            {
                Columns.Add(new GridColumn { FieldName = property.Name, Caption = property.Name, VisibleIndex = Columns.Count });
            }
        }

        private DataGridViewColumn CreateGridColumn(GridColumn column, Type type)
        {
            bool image = column.ColumnEdit is RepositoryItemPictureEdit || (type != null && typeof(Image).IsAssignableFrom(type));
            var result = image ? new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Zoom } : (DataGridViewColumn)new DataGridViewTextBoxColumn();
            result.DataPropertyName = column.FieldName;
            result.HeaderText = column.Caption ?? column.FieldName;
            result.Name = column.Name;
            result.Tag = column;
            result.FillWeight = Math.Max(1, column.Width);
            result.MinimumWidth = Math.Max(2, column.MinWidth);
            result.ReadOnly = !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit;
            result.SortMode = DataGridViewColumnSortMode.Programmatic;
            result.HeaderCell.SortGlyphDirection = column.SortOrder == ColumnSortOrder.Ascending ? SortOrder.Ascending
                : column.SortOrder == ColumnSortOrder.Descending ? SortOrder.Descending : SortOrder.None;
            if (column.AppearanceCell.Options.UseTextOptions)
            {
                var align = column.AppearanceCell.TextOptions.HAlignment;
                result.DefaultCellStyle.Alignment = align == HorzAlignment.Center ? DataGridViewContentAlignment.MiddleCenter
                    : align == HorzAlignment.Far ? DataGridViewContentAlignment.MiddleRight : DataGridViewContentAlignment.MiddleLeft;
            }
            return result;
        }

        /// <summary>The list itself, or a sorted copy with each row's LevelTree detail rows after it.</summary>
        private object RowsToShow(object source)
        {
            _detailRows.Clear();
            // Grouping only orders rows here, with grouped columns first by GroupIndex and then
            // the other sorted columns. No group rows are made, unlike DevExpress, where grouping
            // adds group rows with their own negative handles.
            var sortColumns = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex)
                .Concat(Columns.Where(c => c.GroupIndex < 0 && c.SortOrder != ColumnSortOrder.None)).ToList();
            var levels = GridControl.LevelTree.Nodes;
            if (sortColumns.Count == 0 && levels.Count == 0)
            {
                return source;
            }
            var itemType = ListBindingHelper.GetListItemType(source);
            var rows = new List<object>();
            foreach (var row in SourceRows().OrderBy(r => r, Comparer<object>.Create((a, b) => Compare(sortColumns, a, b))))
            {
                rows.Add(row);
                // Detail rows are listed inline after their master row and drawn with the master's
                // DataGridView. That differs from DevExpress, which shows each detail view in an
                // expandable area below the master row. Only detail items of the master list's
                // item type are kept, because every row goes into one array of that type.
                foreach (var level in levels.Where(l => l.LevelTemplate is GridView))
                {
                    var detailView = (GridView)level.LevelTemplate;
                    detailView._master = this;
                    var details = TypeDescriptor.GetProperties(row)[level.RelationName]?.GetValue(row) as IEnumerable;
                    foreach (var detail in details?.Cast<object>().Where(itemType.IsInstanceOfType) ?? Enumerable.Empty<object>())
                    {
                        rows.Add(detail);
                        _detailRows[detail] = detailView;
                    }
                }
            }
            var array = Array.CreateInstance(itemType, rows.Count);
            for (int i = 0; i < rows.Count; i++)
            {
                array.SetValue(rows[i], i);
            }
            return array;
        }

        private int Compare(List<GridColumn> sortColumns, object row1, object row2)
        {
            foreach (var column in sortColumns)
            {
                var args = new CustomColumnSortEventArgs(column, row1, row2, column.GetValue(row1), column.GetValue(row2));
                if (column.SortMode == ColumnSortMode.Custom)
                {
                    CustomColumnSort?.Invoke(this, args);
                }
                int result = args.Handled ? args.Result : CompareValues(args.Value1, args.Value2);
                if (result != 0)
                {
                    return column.SortOrder == ColumnSortOrder.Descending ? -result : result;
                }
            }
            return 0;
        }

        private static int CompareValues(object value1, object value2)
        {
            if (value1 == null || value2 == null)
            {
                return value1 == null ? (value2 == null ? 0 : -1) : 1;
            }
            return value1 is IComparable comparable && value1.GetType() == value2.GetType()
                ? comparable.CompareTo(value2)
                : string.Compare(value1.ToString(), value2.ToString(), StringComparison.CurrentCulture);
        }

        private GridView OwnerOf(int rowIndex)
        {
            var row = rowIndex >= 0 && rowIndex < _grid.RowCount ? _grid.Rows[rowIndex].DataBoundItem : null;
            return row != null && _detailRows.TryGetValue(row, out var view) ? view : this;
        }

        /// <summary>Raised when the focused row handle or the row object under it changes.</summary>
        private void RaiseFocusedRowChanged()
        {
            int handle = _grid.CurrentCell?.RowIndex ?? GridControl.InvalidRowHandle;
            var row = handle >= 0 ? _grid.Rows[handle].DataBoundItem : null;
            if (_rebinding || (handle == _focused && row == _focusedRow))
            {
                return;
            }
            int previous = _focused;
            _focused = handle;
            _focusedRow = row;
            var owner = OwnerOf(handle);
            owner.FocusedRowChanged?.Invoke(owner, new FocusedRowChangedEventArgs(previous, handle));
        }

        /// <summary>Display text through the column's editor and CustomColumnDisplayText; detail rows use their own view's columns.</summary>
        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !(_grid.Columns[e.ColumnIndex].Tag is GridColumn column))
            {
                return;
            }
            if (_grid.Columns[e.ColumnIndex] is DataGridViewImageColumn)
            {
                e.Value = e.Value ?? NoImage;
                e.FormattingApplied = true;
                return;
            }
            var owner = OwnerOf(e.RowIndex);
            string prefix = string.Empty;
            if (owner != this)
            {
                var shown = owner.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
                prefix = shown.FirstOrDefault()?.FieldName == column.FieldName ? "    ↳ " : string.Empty;
                column = shown.FirstOrDefault(c => c.FieldName == column.FieldName);
            }
            var args = new CustomColumnDisplayTextEventArgs(column, e.Value, column?.GetDisplayText(e.Value) ?? string.Empty);
            if (column != null)
            {
                owner.CustomColumnDisplayText?.Invoke(owner, args);
            }
            e.Value = prefix + args.DisplayText;
            e.FormattingApplied = true;
        }

        private void OnCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (!_rebinding && e.RowIndex >= 0 && _grid.Columns[e.ColumnIndex].Tag is GridColumn column)
            {
                var args = new CellValueChangedEventArgs(e.RowIndex, column, _grid.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
                // Raised once the DataGridView's commit is over, as the real grid does: the handler may reload the rows.
                if (_grid.IsHandleCreated)
                {
                    _grid.BeginInvoke(new Action(() => CellValueChanged?.Invoke(this, args)));
                }
                else
                {
                    CellValueChanged?.Invoke(this, args);
                }
            }
        }

        /// <summary>A header click sorts by that column, ascending then descending; grouped columns keep their order.</summary>
        private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !(_grid.Columns[e.ColumnIndex].Tag is GridColumn column)
                || column.OptionsColumn.AllowSort == DefaultBoolean.False)
            {
                return;
            }
            var order = column.SortOrder == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
            foreach (var other in Columns.Where(c => c.GroupIndex < 0))
            {
                other.SetSortOrderSilently(ColumnSortOrder.None);
            }
            column.SortOrder = order;
        }
    }
}

namespace DevExpress.XtraGrid.Views.WinExplorer
{
    public enum WinExplorerViewStyle
    {
        Default,
        ExtraLarge,
        Large,
        Medium,
        Small,
        Tiles,
        List,
        Content
    }

    public enum IconItemSelectionMode
    {
        Default,
        Click,
        Press
    }

    public class WinExplorerViewColumns
    {
        public GridColumn TextColumn { get; set; }
        public GridColumn DescriptionColumn { get; set; }
        public GridColumn SmallImageColumn { get; set; }
        public GridColumn MediumImageColumn { get; set; }
        public GridColumn LargeImageColumn { get; set; }
        public GridColumn ExtraLargeImageColumn { get; set; }
    }

    public class WinExplorerViewOptionsView
    {
        public WinExplorerViewStyle Style { get; set; }
    }

    public class WinExplorerViewOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class WinExplorerViewOptionsSelection
    {
        public IconItemSelectionMode ItemSelectionMode { get; set; }
        public bool MultiSelect { get; set; }
    }

    public class WinExplorerViewHitInfo
    {
        public bool InItem { get; internal set; }
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
    }

    public class WinExplorerItemRow
    {
        internal WinExplorerItemRow(int rowHandle, object rowKey)
        {
            RowHandle = rowHandle;
            RowKey = rowKey;
        }

        public int RowHandle { get; }
        public object RowKey { get; }
    }

    public class WinExplorerItemViewInfo
    {
        internal WinExplorerItemViewInfo(WinExplorerItemRow row)
        {
            Row = row;
        }

        public WinExplorerItemRow Row { get; }
    }

    public delegate void WinExplorerViewItemClickEventHandler(object sender, WinExplorerViewItemClickEventArgs e);

    public class WinExplorerViewItemClickEventArgs : EventArgs
    {
        public WinExplorerViewItemClickEventArgs(WinExplorerItemViewInfo itemInfo, MouseEventArgs mouseInfo)
        {
            ItemInfo = itemInfo;
            MouseInfo = mouseInfo;
        }

        public WinExplorerItemViewInfo ItemInfo { get; }
        public MouseEventArgs MouseInfo { get; }
    }

    public delegate void WinExplorerViewItemDoubleClickEventHandler(object sender, WinExplorerViewItemDoubleClickEventArgs e);

    public class WinExplorerViewItemDoubleClickEventArgs : WinExplorerViewItemClickEventArgs
    {
        public WinExplorerViewItemDoubleClickEventArgs(WinExplorerItemViewInfo itemInfo, MouseEventArgs mouseInfo)
            : base(itemInfo, mouseInfo)
        {
        }
    }

    public delegate void WinExplorerViewDragEventHandler(object sender, WinExplorerViewDragEventArgs e);

    public class WinExplorerViewDragEventArgs : EventArgs
    {
        public WinExplorerViewDragEventArgs(int[] items)
        {
            Items = items;
        }

        public int[] Items { get; }
    }

    /// <summary>Rows as ListView items: text, description and image from ColumnSet, laid out by OptionsView.Style.</summary>
    public class WinExplorerView : ColumnView
    {
        private readonly ListView _list = new ListView { HideSelection = false };
        private readonly ImageList _images = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        private readonly List<object> _rows = new List<object>();

        public WinExplorerView()
        {
            _list.Columns.Add("Text");
            _list.Columns.Add("Description");
            _list.SmallImageList = _images;
            _list.LargeImageList = _images;
            _list.MouseUp += (s, e) => RaiseItemEvent(e, false);
            _list.MouseDoubleClick += (s, e) => RaiseItemEvent(e, true);
            _list.ItemDrag += (s, e) => ItemDrag?.Invoke(this, new WinExplorerViewDragEventArgs(GetSelectedRows()));
            _list.KeyDown += (s, e) => RaiseKeyDown(e);
        }

        public event WinExplorerViewItemClickEventHandler ItemClick;
        public event WinExplorerViewItemDoubleClickEventHandler ItemDoubleClick;
        public event WinExplorerViewDragEventHandler ItemDrag;

        public WinExplorerViewColumns ColumnSet { get; } = new WinExplorerViewColumns();
        public WinExplorerViewOptionsView OptionsView { get; } = new WinExplorerViewOptionsView();
        public WinExplorerViewOptionsBehavior OptionsBehavior { get; } = new WinExplorerViewOptionsBehavior();
        public WinExplorerViewOptionsSelection OptionsSelection { get; } = new WinExplorerViewOptionsSelection();

        public override int RowCount => _rows.Count;

        public override int FocusedRowHandle
        {
            get => _list.FocusedItem?.Index ?? GridControl.InvalidRowHandle;
            set
            {
                _list.SelectedIndices.Clear();
                if (value >= 0 && value < _list.Items.Count)
                {
                    _list.Items[value].Selected = true;
                    _list.FocusedItem = _list.Items[value];
                }
            }
        }

        internal override Control ViewControl => _list;

        public override object GetRow(int rowHandle) => rowHandle >= 0 && rowHandle < _rows.Count ? _rows[rowHandle] : null;

        public override int[] GetSelectedRows() => _list.SelectedIndices.Cast<int>().ToArray();

        public WinExplorerViewHitInfo CalcHitInfo(Point pt)
        {
            var item = _list.GetItemAt(pt.X, pt.Y);
            return new WinExplorerViewHitInfo { InItem = item != null, RowHandle = item?.Index ?? GridControl.InvalidRowHandle };
        }

        internal override void Rebind()
        {
            if (!IsShown)
            {
                return;
            }
            var style = OptionsView.Style;
            var imageColumn = style == WinExplorerViewStyle.Small || style == WinExplorerViewStyle.List ? ColumnSet.SmallImageColumn
                : style == WinExplorerViewStyle.Large ? ColumnSet.LargeImageColumn
                : style == WinExplorerViewStyle.ExtraLarge ? ColumnSet.ExtraLargeImageColumn : ColumnSet.MediumImageColumn;
            _rows.Clear();
            _rows.AddRange(SourceRows());
            var images = _rows.Select(r => imageColumn?.GetValue(r) as Image).ToList();
            _list.BeginUpdate();
            _list.Items.Clear();
            _images.Images.Clear();
            _images.ImageSize = images.FirstOrDefault(i => i != null)?.Size ?? new Size(16, 16);
            _list.View = style == WinExplorerViewStyle.List ? View.List : style == WinExplorerViewStyle.Small ? View.SmallIcon
                : style == WinExplorerViewStyle.Tiles || style == WinExplorerViewStyle.Content ? View.Tile : View.LargeIcon;
            _list.MultiSelect = OptionsSelection.MultiSelect;
            for (int i = 0; i < _rows.Count; i++)
            {
                if (images[i] != null)
                {
                    _images.Images.Add(images[i]);
                }
                var item = new ListViewItem(ColumnSet.TextColumn?.GetValue(_rows[i])?.ToString() ?? string.Empty, images[i] != null ? _images.Images.Count - 1 : -1);
                item.SubItems.Add(ColumnSet.DescriptionColumn?.GetValue(_rows[i])?.ToString() ?? string.Empty);
                _list.Items.Add(item);
            }
            _list.EndUpdate();
        }

        private void RaiseItemEvent(MouseEventArgs e, bool doubleClick)
        {
            var item = _list.GetItemAt(e.X, e.Y);
            if (item == null)
            {
                return;
            }
            var info = new WinExplorerItemViewInfo(new WinExplorerItemRow(item.Index, GetRow(item.Index)));
            if (doubleClick)
            {
                ItemDoubleClick?.Invoke(this, new WinExplorerViewItemDoubleClickEventArgs(info, e));
            }
            else
            {
                ItemClick?.Invoke(this, new WinExplorerViewItemClickEventArgs(info, e));
            }
        }
    }
}

namespace DevExpress.XtraGrid.Localization
{
    /// <summary>
    /// Empty in this stub, unlike DevExpress, which defines an id for each string the grid shows.
    /// </summary>
    public enum GridStringId
    {
    }

    public class GridLocalizer : XtraLocalizer<GridStringId>
    {
        public static GridLocalizer Active { get; set; } = new GridLocalizer();
    }
}
