// DevExpress 的替代品（replacement），基于 Windows Forms：TreeList 包装一个 TreeView，节点显示第一列的值。
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree of nodes shown by a TreeView that fills the control; each node shows its first value.
    /// Click, DoubleClick and KeyDown of the TreeView are raised as the TreeList's own.
    /// </summary>
    public class TreeList : Control, ISupportInitialize
    {
        readonly TreeView view = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
        int lastId = -1;

        public TreeList()
        {
            Nodes = new TreeListNodes(view.Nodes);
            Controls.Add(view);
            view.MouseDown += (s, e) => SelectAt(e.Location);
            view.Click += (s, e) => OnClick(e);
            view.DoubleClick += (s, e) => OnDoubleClick(e);
            view.KeyDown += (s, e) => OnKeyDown(e);
        }

        public List<TreeListColumn> Columns { get; } = new List<TreeListColumn>();
        public TreeListNodes Nodes { get; }
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();

        public BorderStyles BorderStyle
        {
            get => view.BorderStyle == System.Windows.Forms.BorderStyle.None ? BorderStyles.NoBorder : BorderStyles.Default;
            set => view.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.Fixed3D;
        }

        /// <summary>Images of the nodes, picked by their ImageIndex and SelectImageIndex.</summary>
        public ImageList SelectImageList { get => view.ImageList; set => view.ImageList = value; }

        /// <summary>The selected node; setting it selects that node (null, or a hidden node, clears the selection).</summary>
        public TreeListNode FocusedNode
        {
            get => view.SelectedNode?.Tag as TreeListNode;
            set => view.SelectedNode = value != null && value.ViewNode.TreeView == view ? value.ViewNode : null;
        }

        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode) => AppendNode(nodeData, parentNode, null);

        /// <summary>Adds a node under <paramref name="parentNode"/> (null: at the root) with the next Id.</summary>
        public TreeListNode AppendNode(object[] nodeData, TreeListNode parentNode, object tag)
        {
            var node = new TreeListNode(this, ++lastId, nodeData, tag);
            (parentNode?.Nodes ?? Nodes).Add(node);
            return node;
        }

        public TreeListNode FindNodeByID(int nodeID) => Nodes.All.FirstOrDefault(n => n.Id == nodeID);

        /// <summary>The first node, at any level, whose value in the column <paramref name="fieldName"/> reads as <paramref name="cellValue"/>.</summary>
        public TreeListNode FindNodeByFieldValue(string fieldName, object cellValue) =>
            Nodes.All.FirstOrDefault(n => n.GetDisplayText(fieldName) == Convert.ToString(cellValue));

        public void BeginUpdate() => view.BeginUpdate();
        public void EndUpdate() => view.EndUpdate();

        /// <summary>Nothing to do: the TreeView fits its rows to their text.</summary>
        public void BestFitColumns() { }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        /// <summary>Selects a node as the mouse goes down on its text or image, so that Click already sees it focused (Mono selects later).</summary>
        void SelectAt(System.Drawing.Point location)
        {
            var hit = view.HitTest(location);
            if (hit.Node != null && (hit.Location == TreeViewHitTestLocations.Label || hit.Location == TreeViewHitTestLocations.Image))
                view.SelectedNode = hit.Node;
        }

        internal int ColumnIndex(string fieldName) => Columns.FindIndex(c => c.FieldName == fieldName);
    }

    public class TreeListOptionsBehavior
    {
        public bool Editable { get; set; }
    }

    public class TreeListOptionsSelection
    {
        public bool InvertSelection { get; set; }
    }

    public class TreeListOptionsView
    {
        public bool ShowColumns { get; set; }
        public bool ShowHorzLines { get; set; }
        public bool ShowIndicator { get; set; }
        public bool ShowVertLines { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Columns
{
    public class TreeListColumn
    {
        public string Caption { get; set; }
        public string FieldName { get; set; }
        public int MinWidth { get; set; }
        public string Name { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
    }
}

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>A node of a TreeList, shown by a TreeNode while <see cref="Visible"/>.</summary>
    public class TreeListNode
    {
        readonly TreeList owner;
        readonly object[] values;
        bool visible = true;

        internal TreeListNode(TreeList owner, int id, object[] values, object tag)
        {
            this.owner = owner;
            this.values = values ?? new object[0];
            Id = id;
            Tag = tag;
            ViewNode = new TreeNode(Convert.ToString(this.values.FirstOrDefault())) { Tag = this };
            Nodes = new TreeListNodes(ViewNode.Nodes);
        }

        public int Id { get; }
        public object Tag { get; set; }
        public TreeListNodes Nodes { get; }
        public int ImageIndex { get => ViewNode.ImageIndex; set => ViewNode.ImageIndex = value; }
        public int SelectImageIndex { get => ViewNode.SelectedImageIndex; set => ViewNode.SelectedImageIndex = value; }

        /// <summary>False takes the node out of view; true puts it back at its place among its siblings.</summary>
        public bool Visible
        {
            get => visible;
            set
            {
                if (visible == value) return;
                visible = value;
                if (value) Siblings.Show(this);
                else ViewNode.Remove();
            }
        }

        /// <summary>The node's value in the column with that FieldName, as text ("" when there is none).</summary>
        public string GetDisplayText(string fieldName)
        {
            int index = owner.ColumnIndex(fieldName);
            return index >= 0 && index < values.Length ? Convert.ToString(values[index]) : "";
        }

        internal TreeNode ViewNode { get; }
        internal TreeListNodes Siblings { get; set; }
    }

    /// <summary>The child nodes of a TreeList or of a node, kept in step with the matching TreeNodeCollection.</summary>
    public class TreeListNodes : IEnumerable<TreeListNode>
    {
        readonly List<TreeListNode> list = new List<TreeListNode>();
        readonly TreeNodeCollection viewNodes;

        internal TreeListNodes(TreeNodeCollection viewNodes) { this.viewNodes = viewNodes; }

        public void Clear()
        {
            list.Clear();
            viewNodes.Clear();
        }

        public IEnumerator<TreeListNode> GetEnumerator() => list.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>These nodes and all below them, depth first.</summary>
        internal IEnumerable<TreeListNode> All => list.SelectMany(n => new[] { n }.Concat(n.Nodes.All));

        internal void Add(TreeListNode node)
        {
            node.Siblings = this;
            list.Add(node);
            viewNodes.Add(node.ViewNode);
        }

        internal void Show(TreeListNode node) =>
            viewNodes.Insert(list.TakeWhile(n => n != node).Count(n => n.Visible), node.ViewNode);
    }
}
