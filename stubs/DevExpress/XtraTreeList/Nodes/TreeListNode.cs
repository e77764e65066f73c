// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes.Operations;

namespace DevExpress.XtraTreeList.Nodes
{
    /// <summary>
    /// A row of a tree list. An unbound node keeps its own cell values; a bound or virtual node stands
    /// for a data record and reads and writes its cells through the tree list.
    /// </summary>
    public partial class TreeListNode
    {
        private readonly TreeList m_treeList;
        private readonly TreeListNode m_parent;
        private readonly TreeListNodes m_nodes;
        private readonly List<object> m_cells = new List<object>();
        private bool m_expanded;
        private bool m_visible = true;

        internal TreeListNode(TreeList treeList, TreeListNode parent, int id, object record)
        {
            m_treeList = treeList;
            m_parent = parent;
            Id = id;
            Record = record;
            m_nodes = new TreeListNodes();
        }

        /// <summary>The data record of a bound or virtual node; null for an unbound node.</summary>
        internal object Record { get; }

        /// <summary>Whether the children of a virtual node have been asked for.</summary>
        internal bool ChildrenLoaded { get; set; }

        internal TreeList TreeList
        {
            get { return m_treeList; }
        }

        /// <summary>The node's number, unique in its tree list.</summary>
        public int Id { get; }

        public object Tag { get; set; }

        /// <summary>The index of the image drawn from the tree list's StateImageList; -1 draws none.</summary>
        public int StateImageIndex
        {
            get { return m_stateImageIndex; }
            set { InitStateImageIndex(value); m_treeList.Invalidate(); }
        }
        private int m_stateImageIndex = -1;

        /// <summary>Sets the state image of a node that is being added, without a redraw.</summary>
        internal void InitStateImageIndex(int index)
        {
            m_stateImageIndex = index;
        }

        /// <summary>The child nodes; a virtual node asks the data for them the first time.</summary>
        public TreeListNodes Nodes
        {
            get
            {
                if (!ChildrenLoaded)
                {
                    ChildrenLoaded = true;
                    m_treeList.LoadChildren(this);
                }
                return m_nodes;
            }
        }

        public TreeListNode ParentNode
        {
            get { return m_parent; }
        }

        /// <summary>The collection that holds this node.</summary>
        internal TreeListNodes Owner
        {
            get { return m_parent == null ? m_treeList.Nodes : m_parent.Nodes; }
        }

        /// <summary>The next node of the same parent, or null for the last one.</summary>
        public TreeListNode NextNode
        {
            get
            {
                TreeListNodes owner = Owner;
                int index = owner.IndexOf(this);
                return index >= 0 && index + 1 < owner.Count ? owner[index + 1] : null;
            }
        }

        /// <summary>The nesting depth: 0 for a root node.</summary>
        public int Level
        {
            get { return m_parent == null ? 0 : m_parent.Level + 1; }
        }

        public bool HasChildren
        {
            get { return Nodes.Count > 0; }
        }

        public bool Expanded
        {
            get { return m_expanded; }
            set
            {
                if (m_expanded == value)
                {
                    return;
                }
                m_expanded = value;
                m_treeList.OnNodeExpandedChanged(this);
            }
        }

        /// <summary>Whether the node has a row; a hidden node hides its children too.</summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                if (m_visible == value)
                {
                    return;
                }
                m_visible = value;
                m_treeList.OnStructureChanged();
            }
        }

        public bool Selected
        {
            get { return m_treeList.Selection.Contains(this); }
            set
            {
                if (value)
                {
                    m_treeList.Selection.Add(this);
                }
                else
                {
                    m_treeList.Selection.Remove(this);
                }
            }
        }

        public bool Focused
        {
            get { return m_treeList.FocusedNode == this; }
        }

        /// <summary>Whether the given node is this node's parent, grandparent and so on.</summary>
        public bool HasAsParent(TreeListNode node)
        {
            for (TreeListNode parent = m_parent; parent != null; parent = parent.m_parent)
            {
                if (parent == node)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>The cell value of a column given as a TreeListColumn, its index or its field name.</summary>
        public object GetValue(object columnID)
        {
            return m_treeList.GetNodeValue(this, m_treeList.ResolveColumn(columnID), columnID as string);
        }

        public void SetValue(object columnID, object val)
        {
            m_treeList.SetNodeValue(this, m_treeList.ResolveColumn(columnID), columnID as string, val);
        }

        /// <summary>The cell value as the tree list shows it.</summary>
        public string GetDisplayText(object columnID)
        {
            return TreeList.DisplayText(m_treeList.ResolveColumn(columnID), GetValue(columnID));
        }

        public object this[object columnID]
        {
            get { return GetValue(columnID); }
            set { SetValue(columnID, value); }
        }

        /// <summary>The stored value of an unbound cell.</summary>
        internal object GetCell(int index)
        {
            return index >= 0 && index < m_cells.Count ? m_cells[index] : null;
        }

        internal void SetCell(int index, object value)
        {
            while (m_cells.Count <= index)
            {
                m_cells.Add(null);
            }
            m_cells[index] = value;
        }
    }

    /// <summary>The child nodes of a node, or the root nodes of a tree list.</summary>
    public partial class TreeListNodes : ReadOnlyCollection<TreeListNode>
    {
        internal TreeListNodes() : base(new List<TreeListNode>())
        {
        }

        internal void Add(TreeListNode node)
        {
            Items.Add(node);
        }

        internal void Clear()
        {
            Items.Clear();
        }
    }

    /// <summary>Walks the nodes of a tree list and applies an operation to each.</summary>
    public partial class TreeListNodesIterator
    {
        private readonly TreeList m_treeList;

        internal TreeListNodesIterator(TreeList treeList)
        {
            m_treeList = treeList;
        }

        /// <summary>
        /// Applies the operation to every root node and, depth first, to the children of each node it
        /// wants to enter (NeedsVisitChildren). Without NeedsFullIteration only the children of
        /// expanded nodes are entered.
        /// </summary>
        public void DoOperation(TreeListOperation operation)
        {
            DoOperation(m_treeList.Nodes, operation);
        }

        private static void DoOperation(TreeListNodes nodes, TreeListOperation operation)
        {
            TreeListNode[] snapshot = new List<TreeListNode>(nodes).ToArray();
            foreach (TreeListNode node in snapshot)
            {
                operation.Execute(node);
                if (operation.NeedsVisitChildren(node) && (operation.NeedsFullIteration || node.Expanded))
                {
                    DoOperation(node.Nodes, operation);
                }
            }
        }
    }
}
