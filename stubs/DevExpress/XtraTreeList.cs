// Stand-in for DevExpress WinForms (no registry serves it), written from the project's callers:
// DevExpress.XtraTreeList (+ .Columns, .Nodes). TreeList is a TreeView that shows its first
// column; its nodes are TreeNodes, its images come from SelectImageList.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    public enum DragNodesMode
    {
        None,
        Single,
        Multiple
    }

    public enum DropNodesMode
    {
        Default,
        Standard,
        Advanced
    }

    /// <summary>
    /// Editable is never read here, so no cell can be edited in place, unlike DevExpress, where a
    /// true value lets the user edit cells.
    /// </summary>
    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    /// <summary>
    /// None of these flags is read in this stub, so lines, indicator and column headers look the
    /// same however they are set, unlike DevExpress, where each flag turns its part of the view on
    /// or off.
    /// </summary>
    public class TreeListOptionsView
    {
        public bool ShowHorzLines { get; set; } = true;
        public bool ShowVertLines { get; set; } = true;
        public bool ShowIndicator { get; set; } = true;
        public bool ShowColumns { get; set; } = true;
    }

    public class TreeListOptionsDragAndDrop
    {
        private readonly TreeList _treeList;
        private DragNodesMode _dragNodesMode;

        internal TreeListOptionsDragAndDrop(TreeList treeList)
        {
            _treeList = treeList;
        }

        /// <summary>Anything but None lets nodes be dragged, and dropped on the tree.</summary>
        public DragNodesMode DragNodesMode
        {
            get => _dragNodesMode;
            set
            {
                _dragNodesMode = value;
                _treeList.AllowDrop = value != DragNodesMode.None;
            }
        }

        /// <summary>
        /// Only stored: nothing here reads it, so it changes no drop behavior, unlike DevExpress.
        /// </summary>
        public DropNodesMode DropNodesMode { get; set; }
    }

    public class TreeListHitInfo
    {
        internal TreeListHitInfo(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class GraphicsCache
    {
        internal GraphicsCache(Graphics graphics)
        {
            Graphics = graphics;
        }

        public Graphics Graphics { get; }
    }

    public delegate void NodeEventHandler(object sender, NodeEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node)
            : base(node)
        {
            OldNode = oldNode;
        }

        public TreeListNode OldNode { get; }
    }

    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);

    public class BeforeFocusNodeEventArgs : NodeEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode node)
            : base(node)
        {
        }

        public bool CanFocus { get; set; } = true;
    }

    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node)
            : base(node)
        {
        }

        public bool CanDrag { get; set; } = true;
    }

    public delegate void BeforeDropNodeEventHandler(object sender, BeforeDropNodeEventArgs e);

    public class BeforeDropNodeEventArgs : EventArgs
    {
        public BeforeDropNodeEventArgs(TreeListNode sourceNode, TreeListNode destinationNode)
        {
            SourceNode = sourceNode;
            DestinationNode = destinationNode;
        }

        public TreeListNode SourceNode { get; }
        public TreeListNode DestinationNode { get; }
        /// <summary>
        /// Nothing here reads Cancel, and the tree never moves a dropped node itself, while
        /// DevExpress moves the node unless a handler sets Cancel.
        /// </summary>
        public bool Cancel { get; set; }
    }

    public delegate void GetCustomNodeCellStyleEventHandler(object sender, GetCustomNodeCellStyleEventArgs e);

    public class GetCustomNodeCellStyleEventArgs : NodeEventArgs
    {
        public GetCustomNodeCellStyleEventArgs(TreeListNode node, TreeListColumn column)
            : base(node)
        {
            Column = column;
        }

        public TreeListColumn Column { get; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
    }

    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        private readonly Action _defaultDraw;
        private bool _drawn;

        internal CustomDrawNodeCellEventArgs(TreeListNode node, TreeListColumn column, Rectangle bounds, Graphics graphics, Action defaultDraw)
            : base(node)
        {
            Column = column;
            Bounds = bounds;
            Cache = new GraphicsCache(graphics);
            _defaultDraw = defaultDraw;
        }

        public TreeListColumn Column { get; }
        public Rectangle Bounds { get; }
        public GraphicsCache Cache { get; }
        public bool Handled { get; set; }

        /// <summary>Draws the cell as the tree would (once), so that the handler can draw over it.</summary>
        public void DefaultDraw()
        {
            if (!_drawn)
            {
                _drawn = true;
                _defaultDraw();
            }
        }
    }

    /// <summary>
    /// A TreeView that draws its nodes' text itself, so that NodeCellStyle and CustomDrawNodeCell
    /// apply; focus, expand and drag-and-drop go through the DevExpress events.
    /// </summary>
    public class TreeList : TreeView, ISupportInitialize
    {
        private bool _focusing;

        public TreeList()
        {
            DrawMode = TreeViewDrawMode.OwnerDrawText;
            HideSelection = false;
            OptionsDragAndDrop = new TreeListOptionsDragAndDrop(this);
        }

        public new event NodeEventHandler AfterExpand;
        public new event NodeEventHandler AfterCollapse;
        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
        public event GetCustomNodeCellStyleEventHandler NodeCellStyle;
        public event BeforeDragNodeEventHandler BeforeDragNode;
        public event BeforeDropNodeEventHandler BeforeDropNode;

        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsDragAndDrop OptionsDragAndDrop { get; }

        public new TreeListNodes Nodes => new TreeListNodes(base.Nodes);

        public ImageList SelectImageList
        {
            get => ImageList;
            set => ImageList = value;
        }

        /// <summary>Asks BeforeFocusNode, selects the node and raises FocusedNodeChanged, with or without a handle.</summary>
        public TreeListNode FocusedNode
        {
            get => SelectedNode as TreeListNode;
            set
            {
                if (value == SelectedNode || !AllowsFocus(value))
                {
                    return;
                }
                _focusing = true;
                try
                {
                    SelectedNode = value;
                }
                finally
                {
                    _focusing = false;
                }
                // OldNode is always null, here and in OnAfterSelect, where DevExpress passes the
                // node that had focus before.
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null, value));
            }
        }

        /// <summary>Adds a node showing the first value, under <paramref name="parentNode"/> or at the root.</summary>
        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode, object tag)
        {
            // Only the first value of nodeData becomes the node's text and the rest is dropped,
            // whereas DevExpress keeps one value per column.
            var node = new TreeListNode { Text = Convert.ToString(nodeData?.FirstOrDefault()), Tag = tag };
            (parentNode == null ? base.Nodes : parentNode.ChildNodes).Add(node);
            return node;
        }

        public TreeListHitInfo CalcHitInfo(Point pt) => new TreeListHitInfo(GetNodeAt(pt) as TreeListNode);

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            AfterExpand?.Invoke(this, new NodeEventArgs(e.Node as TreeListNode));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            AfterCollapse?.Invoke(this, new NodeEventArgs(e.Node as TreeListNode));
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            e.Cancel |= !_focusing && !AllowsFocus(e.Node as TreeListNode);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (!_focusing)
            {
                FocusedNodeChanged?.Invoke(this, new FocusedNodeChangedEventArgs(null, e.Node as TreeListNode));
            }
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            base.OnItemDrag(e);
            var args = new BeforeDragNodeEventArgs(e.Item as TreeListNode);
            BeforeDragNode?.Invoke(this, args);
            if (args.CanDrag && args.Node != null && OptionsDragAndDrop.DragNodesMode != DragNodesMode.None)
            {
                DoDragDrop(args.Node, DragDropEffects.Move);
            }
        }

        /// <summary>Raises BeforeDropNode for a dragged node; the callers cancel it and move the item themselves.</summary>
        protected override void OnDragDrop(DragEventArgs e)
        {
            base.OnDragDrop(e);
            if (e.Data.GetData(typeof(TreeListNode)) is TreeListNode source)
            {
                BeforeDropNode?.Invoke(this, new BeforeDropNodeEventArgs(source, CalcHitInfo(PointToClient(new Point(e.X, e.Y))).Node));
            }
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            base.OnDrawNode(e);
            if (!(e.Node is TreeListNode node) || e.Bounds.IsEmpty)
            {
                e.DrawDefault = true;
                return;
            }
            // The style and custom-draw events are raised once per node, for the first column only
            // (null when Columns is empty), while DevExpress raises them for each visible cell.
            var column = Columns.FirstOrDefault();
            var style = new GetCustomNodeCellStyleEventArgs(node, column);
            NodeCellStyle?.Invoke(this, style);
            var bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, Math.Max(e.Bounds.Width, ClientSize.Width - e.Bounds.X), e.Bounds.Height);
            var args = new CustomDrawNodeCellEventArgs(node, column, bounds, e.Graphics, () => DrawText(e, style.Appearance));
            CustomDrawNodeCell?.Invoke(this, args);
            if (!args.Handled)
            {
                args.DefaultDraw();
            }
        }

        private bool AllowsFocus(TreeListNode node)
        {
            var args = new BeforeFocusNodeEventArgs(node);
            if (node != null)
            {
                BeforeFocusNode?.Invoke(this, args);
            }
            return args.CanFocus;
        }

        private void DrawText(DrawTreeNodeEventArgs e, AppearanceObject appearance)
        {
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            var back = selected ? SystemColors.Highlight : appearance.Options.UseBackColor ? appearance.BackColor : BackColor;
            var fore = selected ? SystemColors.HighlightText : appearance.Options.UseForeColor ? appearance.ForeColor : ForeColor;
            using (var brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, appearance.Font ?? Font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>
    /// Visible, VisibleIndex and Width change nothing on screen here, since the tree shows only the
    /// node text, unlike DevExpress, which lays out visible columns by them.
    /// </summary>
    public class TreeListColumn : Component
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; } = -1;
        public int Width { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A tree node; its first value is its text, SelectImageIndex its image while focused.</summary>
    public class TreeListNode : TreeNode
    {
        public new TreeListNodes Nodes => new TreeListNodes(base.Nodes);

        public int SelectImageIndex
        {
            get => SelectedImageIndex;
            set => SelectedImageIndex = value;
        }

        internal TreeNodeCollection ChildNodes => base.Nodes;

        /// <summary>Sets the value of a column; the tree shows its first column.</summary>
        public void SetValue(TreeListColumn column, object value)
        {
            var columns = (TreeView as TreeList)?.Columns;
            if (columns == null || columns.IndexOf(column) <= 0)
            {
                // Only the first column, a column not in the list, or a node outside a TreeList
                // sets the node text; a value for any later column is ignored, unlike DevExpress,
                // which stores it for that column.
                Text = Convert.ToString(value);
            }
        }
    }

    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        private readonly TreeNodeCollection _nodes;

        internal TreeListNodes(TreeNodeCollection nodes)
        {
            _nodes = nodes;
        }

        public int Count => _nodes.Count;

        public TreeListNode this[int index] => (TreeListNode)_nodes[index];

        public void Clear() => _nodes.Clear();

        public IEnumerator<TreeListNode> GetEnumerator() => _nodes.OfType<TreeListNode>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
