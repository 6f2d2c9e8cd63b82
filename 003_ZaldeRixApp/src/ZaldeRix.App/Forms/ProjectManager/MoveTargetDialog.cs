/*
 * Shows a modal picker for where an item should be moved: either one group or the project root.
 * The constructor first blocks the moving group and all its descendants. It then builds a tree
 * with a synthetic root above every group and focuses the first allowed node. One check,
 * IsTargetAllowed, drives the focus veto, the graying, the Move button state and the final click.
 * On OK, SelectedTargetGroupId holds the chosen group's id, or null when the synthetic root was
 * picked.
 */
using ZaldeRix.App.Windowing;
using ZaldeRix.Core.ProjectManagement;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using ZaldeRix.Core.Models;
using DevExpress.XtraTreeList;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZaldeRix.App.Forms.ProjectManager
{
    public class MoveTargetDialog : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// Holds the moving group plus every descendant; CollectSubtree fills it, and only the
        /// constructor calls that.
        /// </summary>
        private readonly HashSet<Guid> _blockedGroupIds = new HashSet<Guid>();
        /// <summary>
        /// When true, the synthetic root (null id) is not a valid target.
        /// </summary>
        private readonly bool _isProject;
        private DevExpress.XtraTreeList.Nodes.TreeListNode _rootNode;

        public Guid? SelectedTargetGroupId { get; private set; }

        /// <summary>
        /// The blocked set is filled before focusing so FocusFirstAllowedNode and UpdateMoveEnabled
        /// see it; a null movingGroupId blocks no group.
        /// </summary>
        public MoveTargetDialog(string itemName, bool isProject,
            IReadOnlyList<Group> allGroups, Guid? movingGroupId)
        {
            InitializeComponent();
            ControlLocalizer.LocalizeControl(this);
            _isProject = isProject;
            lblItem.Text = itemName;

            if (movingGroupId.HasValue)
                CollectSubtree(movingGroupId.Value, allGroups);

            BuildTree(allGroups);
            // If no node qualifies, such as a project move with no groups, focus is not set here
            // and UpdateMoveEnabled then disables Move.
            FocusFirstAllowedNode(treeTargets.Nodes);
            UpdateMoveEnabled();
        }

        private void treeTargets_BeforeFocusNode(object sender,
            BeforeFocusNodeEventArgs e)
        {
            // Disablement goes through the node's own focus-movement veto too,
            // so keyboard navigation skips blocked nodes instead of landing on
            // them.
            e.CanFocus = IsNodeAllowed(e.Node);
        }

        private void treeTargets_NodeCellStyle(object sender,
            GetCustomNodeCellStyleEventArgs e)
        {
            if (!IsNodeAllowed(e.Node))
                e.Appearance.ForeColor = SystemColors.GrayText;
        }

        private void treeTargets_FocusedNodeChanged(object sender,
            FocusedNodeChangedEventArgs e)
        {
            UpdateMoveEnabled();
        }

        private void btnMove_Click(object sender, EventArgs e)
        {
            var node = treeTargets.FocusedNode;
            // Re-checks the focused node, so a null or blocked focus never yields OK or a
            // SelectedTargetGroupId.
            if (!IsNodeAllowed(node))
                return;

            var group = node.Tag as Group;
            SelectedTargetGroupId = group?.Id;  // null ⇒ project root
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A target is allowed unless it is a group inside the source group's
        /// own subtree (which would turn it into its own descendant). Null
        /// means the project root, which is not allowed when a project is
        /// being moved.
        /// </summary>
        public bool IsTargetAllowed(Guid? groupId)
        {
            if (!groupId.HasValue)
                return !_isProject;

            return !_blockedGroupIds.Contains(groupId.Value);
        }

        private bool IsNodeAllowed(TreeListNode node)
        {
            if (node == null)
                return false;

            var group = node.Tag as Group;
            return IsTargetAllowed(group?.Id);
        }

        private void CollectSubtree(Guid rootId, IReadOnlyList<Group> allGroups)
        {
            // Add returns false for an id already seen, which stops recursion on a cyclic parent
            // chain: with A parenting B and B parenting A, moving A adds A, then B, then meets A
            // again and returns.
            if (!_blockedGroupIds.Add(rootId))
                return;

            // Each level scans the whole list, so cost grows with subtree size times group count.
            foreach (var child in allGroups)
            {
                var parentId = child.ParentGroupId;
                if (parentId.HasValue && parentId.Value == rootId)
                    CollectSubtree(child.Id, allGroups);
            }
        }

        private void BuildTree(IReadOnlyList<Group> allGroups)
        {
            treeTargets.Nodes.Clear();

            // Synthetic root so the project root can be offered as a target.
            _rootNode = treeTargets.AppendNode(
                new object[] { Localizer2.GetString("MoveTargetDialog.tree.AllGroups", "All Groups", Array.Empty<object>()) }, null, null);

            var nodesByGroupId = new Dictionary<Guid, TreeListNode>();

            // Parent-before-child ordering guarantees the parent node already
            // exists when its child is appended.
            foreach (var group in TreeNameOrdering.GroupsParentFirstByName(allGroups, g => g.Name))
            {
                // A group whose parent id has no node yet falls back under the synthetic root
                // instead of being dropped.
                var parentNode = _rootNode;
                if (group.ParentGroupId.HasValue
                    && nodesByGroupId.TryGetValue(group.ParentGroupId.Value, out var parent))
                {
                    parentNode = parent;
                }

                // The Group goes into the node Tag; IsNodeAllowed reads it back, and the root's
                // null Tag maps to the project root.
                nodesByGroupId[group.Id] = treeTargets.AppendNode(new object[] { group.Name }, parentNode, group);
            }

            treeTargets.ExpandAll();
        }

        /// <summary>
        /// Pre-order and depth-first, so an allowed parent wins over its children; returning true
        /// ends the whole walk once focus is set.
        /// </summary>
        private bool FocusFirstAllowedNode(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (IsNodeAllowed(node))
                {
                    treeTargets.FocusedNode = node;
                    return true;
                }

                if (FocusFirstAllowedNode(node.Nodes))
                    return true;
            }

            return false;
        }

        private void UpdateMoveEnabled()
        {
            // A null focused node also disables Move.
            btnMove.Enabled = IsNodeAllowed(treeTargets.FocusedNode);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the three tree events and the Move click; AcceptButton routes Enter to
        /// btnMove_Click, while btnCancel closes through its own DialogResult.
        /// </summary>
        private void InitializeComponent()
        {
            lblItem = new DevExpress.XtraEditors.LabelControl();
            lblCaption = new DevExpress.XtraEditors.LabelControl();
            treeTargets = new DevExpress.XtraTreeList.TreeList();
            colName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            btnMove = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)treeTargets).BeginInit();
            SuspendLayout();
            // 
            // lblItem
            // 
            lblItem.Appearance.Font = new Font("Segoe UI", 9F, FontStyle.Bold);
            lblItem.Appearance.Options.UseFont = true;
            lblItem.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblItem.Location = new Point(12, 12);
            lblItem.Name = "lblItem";
            lblItem.Size = new Size(336, 18);
            lblItem.TabIndex = 0;
            lblItem.Tag = "NoLoc";
            lblItem.Text = "Item";
            // 
            // lblCaption
            // 
            lblCaption.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            lblCaption.Location = new Point(12, 34);
            lblCaption.Name = "lblCaption";
            lblCaption.Size = new Size(336, 16);
            lblCaption.TabIndex = 1;
            lblCaption.Text = "Move to:";
            // 
            // treeTargets
            // 
            this.treeTargets.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.colName});
            treeTargets.Location = new Point(12, 56);
            treeTargets.Name = "treeTargets";
            this.treeTargets.OptionsBehavior.Editable = false;
            this.treeTargets.OptionsView.ShowColumns = false;
            this.treeTargets.OptionsView.ShowHorzLines = false;
            this.treeTargets.OptionsView.ShowIndicator = false;
            this.treeTargets.OptionsView.ShowVertLines = false;
            treeTargets.Size = new Size(336, 290);
            treeTargets.TabIndex = 2;
            treeTargets.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(treeTargets_BeforeFocusNode);
            treeTargets.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(treeTargets_FocusedNodeChanged);
            treeTargets.NodeCellStyle += new DevExpress.XtraTreeList.GetCustomNodeCellStyleEventHandler(treeTargets_NodeCellStyle);
            // 
            // colName
            // 
            this.colName.Caption = "Name";
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 0;
            // 
            // btnMove
            // 
            btnMove.Location = new Point(180, 360);
            btnMove.Name = "btnMove";
            btnMove.Size = new Size(84, 26);
            btnMove.TabIndex = 3;
            btnMove.Text = "Move";
            btnMove.Click += new EventHandler(btnMove_Click);
            // 
            // btnCancel
            //
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(270, 360);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(78, 26);
            btnCancel.TabIndex = 4;
            btnCancel.Text = "Cancel";
            // 
            // MoveTargetDialog
            //
            AcceptButton = btnMove;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new Size(360, 398);
            Controls.Add(btnCancel);
            Controls.Add(btnMove);
            Controls.Add(treeTargets);
            Controls.Add(lblCaption);
            Controls.Add(lblItem);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            IconOptions.SvgImage = ImageResources.ResourceIcon40();
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "MoveTargetDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Move to…";
            ((System.ComponentModel.ISupportInitialize)treeTargets).EndInit();
            ResumeLayout(false);
        }

        #region Disposer

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.LabelControl lblItem;
        private DevExpress.XtraEditors.LabelControl lblCaption;
        private DevExpress.XtraTreeList.TreeList treeTargets;
        private DevExpress.XtraTreeList.Columns.TreeListColumn colName;
        private DevExpress.XtraEditors.SimpleButton btnMove;
        private DevExpress.XtraEditors.SimpleButton btnCancel;

        #endregion
    }
}
