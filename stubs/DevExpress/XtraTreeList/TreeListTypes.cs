// Stand-in for DevExpress (DevExpress.XtraTreeList), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using DevExpress.Utils;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>When the buttons of cell editors are shown; the stand-in shows them in the open editor.</summary>
    public enum ShowButtonModeEnum
    {
        Default
    }

    /// <summary>The part of a tree list under a point.</summary>
    public enum HitInfoType
    {
        None,
        Empty,
        Column,
        RowIndicator,
        Row,
        Button,
        StateImage,
        Cell
    }

    /// <summary>What lies under a point of a tree list (TreeList.CalcHitInfo).</summary>
    public partial class TreeListHitInfo
    {
        internal TreeListHitInfo(HitInfoType hitInfoType, TreeListNode node, TreeListColumn column)
        {
            HitInfoType = hitInfoType;
            Node = node;
            Column = column;
        }

        public HitInfoType HitInfoType { get; }
        public TreeListNode Node { get; }
        public TreeListColumn Column { get; }
    }

    /// <summary>Names a cell that a tooltip is shown for; two name the same cell when node and column match.</summary>
    public partial class TreeListCellToolTipInfo
    {
        private readonly TreeListNode m_node;
        private readonly TreeListColumn m_column;

        public TreeListCellToolTipInfo(TreeListNode node, TreeListColumn column, object obj)
        {
            m_node = node;
            m_column = column;
        }

        public override bool Equals(object obj)
        {
            TreeListCellToolTipInfo other = obj as TreeListCellToolTipInfo;
            return other != null && other.m_node == m_node && other.m_column == m_column;
        }

        public override int GetHashCode()
        {
            return (m_node == null ? 0 : m_node.GetHashCode()) ^ (m_column == null ? 0 : m_column.GetHashCode());
        }
    }

    /// <summary>The appearances a tree list draws its rows with.</summary>
    public partial class TreeListAppearanceCollection
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject SelectedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedRow { get; } = new AppearanceObject();
        public AppearanceObject FocusedCell { get; } = new AppearanceObject();

        /// <summary>The focused and selected rows while the tree list doesn't have the focus.</summary>
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
    }

    public partial class TreeListOptionsBehavior
    {
        /// <summary>Whether cells can be edited in place.</summary>
        public bool Editable { get; set; } = true;

        /// <summary>Whether the user can drag nodes (BeforeDragNode can still refuse).</summary>
        public bool DragNodes { get; set; }

        public bool PopulateServiceColumns { get; set; }
    }

    public partial class TreeListOptionsView
    {
        /// <summary>Whether the indicator column left of the rows is shown.</summary>
        public bool ShowIndicator { get; set; } = true;

        /// <summary>Whether root nodes get an expand button and an indent of their own.</summary>
        public bool ShowRoot { get; set; } = true;
    }

    public partial class TreeListOptionsSelection
    {
        /// <summary>Whether several nodes can be selected with Ctrl and Shift.</summary>
        public bool MultiSelect { get; set; }
    }

    /// <summary>The selected nodes of a tree list.</summary>
    public partial class TreeListMultiSelection : ReadOnlyCollection<TreeListNode>
    {
        private readonly TreeList m_treeList;

        internal TreeListMultiSelection(TreeList treeList) : base(new List<TreeListNode>())
        {
            m_treeList = treeList;
        }

        public void Add(TreeListNode node)
        {
            if (node != null && !Items.Contains(node))
            {
                Items.Add(node);
                m_treeList.OnSelectionChanged();
            }
        }

        public void Remove(TreeListNode node)
        {
            if (Items.Remove(node))
            {
                m_treeList.OnSelectionChanged();
            }
        }

        public void Clear()
        {
            if (Items.Count > 0)
            {
                Items.Clear();
                m_treeList.OnSelectionChanged();
            }
        }

        /// <summary>Makes the given nodes the selection, raising one change.</summary>
        internal void Set(IEnumerable<TreeListNode> nodes)
        {
            Items.Clear();
            foreach (TreeListNode node in nodes)
            {
                if (node != null && !Items.Contains(node))
                {
                    Items.Add(node);
                }
            }
            m_treeList.OnSelectionChanged();
        }
    }

    /// <summary>Asks a virtual data record for its children (TreeList.IVirtualTreeListData).</summary>
    public partial class VirtualTreeGetChildNodesInfo
    {
        internal VirtualTreeGetChildNodesInfo(object node)
        {
            Node = node;
        }

        /// <summary>The record whose children are wanted.</summary>
        public object Node { get; }

        /// <summary>Set by the record: its children, in order.</summary>
        public IList Children { get; set; }
    }

    /// <summary>Names a cell of a virtual data record: the record and the column.</summary>
    public abstract class VirtualTreeCellInfo
    {
        internal VirtualTreeCellInfo(object node, TreeListColumn column)
        {
            Node = node;
            Column = column;
        }

        public object Node { get; }
        public TreeListColumn Column { get; }
    }

    /// <summary>Asks a virtual data record for the value of one of its cells.</summary>
    public partial class VirtualTreeGetCellValueInfo : VirtualTreeCellInfo
    {
        internal VirtualTreeGetCellValueInfo(object node, TreeListColumn column) : base(node, column)
        {
        }

        /// <summary>Set by the record: the cell's value.</summary>
        public object CellData { get; set; }
    }

    /// <summary>Hands a virtual data record the new value of one of its cells.</summary>
    public partial class VirtualTreeSetCellValueInfo : VirtualTreeCellInfo
    {
        internal VirtualTreeSetCellValueInfo(object node, TreeListColumn column) : base(node, column)
        {
        }
    }

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(TreeListNode node)
        {
            Node = node;
        }

        public TreeListNode Node { get; }
    }

    public class FocusedNodeChangedEventArgs : NodeEventArgs
    {
        public FocusedNodeChangedEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public class BeforeFocusNodeEventArgs : FocusedNodeChangedEventArgs
    {
        public BeforeFocusNodeEventArgs(TreeListNode node) : base(node)
        {
        }
    }

    public class BeforeDragNodeEventArgs : NodeEventArgs
    {
        public BeforeDragNodeEventArgs(TreeListNode node, bool canDrag) : base(node)
        {
            CanDrag = canDrag;
        }

        public bool CanDrag { get; set; }
    }

    public class GetStateImageEventArgs : NodeEventArgs
    {
        public GetStateImageEventArgs(TreeListNode node, int nodeImageIndex) : base(node)
        {
            NodeImageIndex = nodeImageIndex;
        }

        /// <summary>The index in StateImageList of the node's state image; -1 for none.</summary>
        public int NodeImageIndex { get; set; }
    }

    public class CalcNodeHeightEventArgs : NodeEventArgs
    {
        public CalcNodeHeightEventArgs(TreeListNode node, int nodeHeight) : base(node)
        {
            NodeHeight = nodeHeight;
        }

        public int NodeHeight { get; set; }
    }

    public class CustomDrawNodeCellEventArgs : NodeEventArgs
    {
        public CustomDrawNodeCellEventArgs(Graphics graphics, Rectangle bounds, AppearanceObject appearance,
            TreeListNode node, TreeListColumn column, object cellValue, string cellText) : base(node)
        {
            Graphics = graphics;
            Bounds = bounds;
            Appearance = appearance;
            Column = column;
            CellValue = cellValue;
            CellText = cellText;
        }

        public Graphics Graphics { get; }
        public Rectangle Bounds { get; }
        public AppearanceObject Appearance { get; }
        public TreeListColumn Column { get; }
        public object CellValue { get; }
        public string CellText { get; set; }

        /// <summary>Set when the handler drew the cell itself.</summary>
        public bool Handled { get; set; }
    }

    public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);
    public delegate void BeforeFocusNodeEventHandler(object sender, BeforeFocusNodeEventArgs e);
    public delegate void BeforeDragNodeEventHandler(object sender, BeforeDragNodeEventArgs e);
    public delegate void GetStateImageEventHandler(object sender, GetStateImageEventArgs e);
    public delegate void CalcNodeHeightEventHandler(object sender, CalcNodeHeightEventArgs e);
    public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);
}
