// Stand-in for DevExpress (DevExpress.XtraTreeList), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList
{
    /// <summary>
    /// A tree of rows shown in columns. Its nodes are appended unbound (AppendNode), made from the
    /// items of a list DataSource (cells read from the items' properties by field name), or asked
    /// from a DataSource that implements IVirtualTreeListData (children and cells asked node by
    /// node, again after RefreshDataSource). This file holds the data; TreeList.View.cs draws the
    /// rows and handles the mouse, the keyboard, the in-place editors and dragging.
    /// </summary>
    public partial class TreeList : Control, ISupportInitialize
    {
        /// <summary>A data source that hands the tree list its nodes one parent at a time.</summary>
        public interface IVirtualTreeListData
        {
            void VirtualTreeGetChildNodes(VirtualTreeGetChildNodesInfo info);
            void VirtualTreeGetCellValue(VirtualTreeGetCellValueInfo info);
            void VirtualTreeSetCellValue(VirtualTreeSetCellValueInfo info);
        }

        private readonly TreeListNodes m_nodes;
        private readonly TreeListColumnCollection m_columns;
        private readonly TreeListMultiSelection m_selection;
        private readonly Dictionary<int, TreeListNode> m_nodesById = new Dictionary<int, TreeListNode>();
        private object m_dataSource;
        private TreeListNode m_focusedNode;
        private List<TreeListNode> m_visibleNodes;
        private List<TreeListColumn> m_visibleColumns;
        private int m_nextId;
        private bool m_initializing;
        private bool m_reloadPending;

        public event FocusedNodeChangedEventHandler FocusedNodeChanged;
        public event BeforeFocusNodeEventHandler BeforeFocusNode;
        public event EventHandler SelectionChanged;
        public event EventHandler NodesReloaded;

        public TreeList()
        {
            m_nodes = new TreeListNodes();
            m_columns = new TreeListColumnCollection(this);
            m_selection = new TreeListMultiSelection(this);
            NodesIterator = new TreeListNodesIterator(this);
            InitializeView();
        }

        public TreeListNodes Nodes
        {
            get { return m_nodes; }
        }

        public TreeListColumnCollection Columns
        {
            get { return m_columns; }
        }

        public TreeListMultiSelection Selection
        {
            get { return m_selection; }
        }

        public TreeListNodesIterator NodesIterator { get; }

        public TreeListAppearanceCollection Appearance { get; } = new TreeListAppearanceCollection();
        public TreeListOptionsBehavior OptionsBehavior { get; } = new TreeListOptionsBehavior();
        public TreeListOptionsView OptionsView { get; } = new TreeListOptionsView();
        public TreeListOptionsSelection OptionsSelection { get; } = new TreeListOptionsSelection();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        /// <summary>The editors that columns can name in ColumnEdit.</summary>
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();

        public ShowButtonModeEnum ShowButtonMode { get; set; }

        /// <summary>Kept for the designer; the stand-in has no customization form.</summary>
        public Rectangle CustomizationFormBounds { get; set; }

        /// <summary>
        /// The data the nodes come from: an IVirtualTreeListData (virtual nodes) or a list (one root
        /// node per item). Setting it builds the nodes anew, all collapsed.
        /// </summary>
        public object DataSource
        {
            get { return m_dataSource; }
            set
            {
                m_dataSource = value;
                LoadNodes();
                m_reloadPending = !IsHandleCreated;
                if (!m_reloadPending)
                {
                    OnNodesReloaded();
                }
            }
        }

        /// <summary>Nodes loaded before the control was shown are reported as reloaded when it is created.</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (m_reloadPending)
            {
                m_reloadPending = false;
                OnNodesReloaded();
            }
        }

        /// <summary>The data record of a bound or virtual node; null for an unbound node.</summary>
        public object GetDataRecordByNode(TreeListNode node)
        {
            return node == null ? null : node.Record;
        }

        /// <summary>Builds the nodes again from the data source, keeping expanded, focused and selected records.</summary>
        public void RefreshDataSource()
        {
            if (m_dataSource == null)
            {
                Invalidate();
                return;
            }
            HashSet<object> expanded = new HashSet<object>(RecordComparer.Instance);
            CollectExpanded(m_nodes, expanded);
            object focused = GetDataRecordByNode(m_focusedNode);
            int focusedIndex = GetVisibleIndexByNode(m_focusedNode);
            HashSet<object> selected = new HashSet<object>(RecordComparer.Instance);
            foreach (TreeListNode node in m_selection)
            {
                if (node.Record != null)
                {
                    selected.Add(node.Record);
                }
            }

            TreeListNode oldFocused = m_focusedNode;
            LoadNodes();
            List<TreeListNode> restored = new List<TreeListNode>();
            RestoreExpanded(m_nodes, expanded, restored);
            m_selection.Set(restored.FindAll(node => selected.Contains(node.Record)));
            TreeListNode newFocused = restored.Find(node => RecordComparer.Instance.Equals(node.Record, focused));
            if (newFocused == null && focused != null)
            {
                newFocused = GetNodeByVisibleIndex(Math.Min(focusedIndex, VisibleNodes.Count - 1));
            }
            m_focusedNode = newFocused;
            if (GetDataRecordByNode(newFocused) != focused || (newFocused == null) != (oldFocused == null))
            {
                OnFocusedNodeChanged(new FocusedNodeChangedEventArgs(newFocused));
            }
            OnNodesReloaded();
        }

        private static void CollectExpanded(TreeListNodes nodes, HashSet<object> expanded)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.Expanded && node.Record != null)
                {
                    expanded.Add(node.Record);
                    CollectExpanded(node.Nodes, expanded);
                }
            }
        }

        private static void RestoreExpanded(TreeListNodes nodes, HashSet<object> expanded, List<TreeListNode> restored)
        {
            foreach (TreeListNode node in nodes)
            {
                restored.Add(node);
                if (expanded.Contains(node.Record))
                {
                    node.Expanded = true;
                    RestoreExpanded(node.Nodes, expanded, restored);
                }
            }
        }

        /// <summary>Drops all nodes and builds the root nodes from the data source.</summary>
        private void LoadNodes()
        {
            HideEditor();
            m_nodes.Clear();
            m_nodesById.Clear();
            m_nextId = 0;
            m_focusedNode = null;
            m_selection.Set(new TreeListNode[0]);
            if (m_dataSource is IVirtualTreeListData)
            {
                AddRecordNodes(null, QueryChildren(m_dataSource));
            }
            else if (m_dataSource is IEnumerable && !(m_dataSource is string))
            {
                AddRecordNodes(null, (IEnumerable)m_dataSource);
            }
            OnStructureChanged();
        }

        protected virtual void OnNodesReloaded()
        {
            NodesReloaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Asks the virtual data for the children of a node; called the first time they are needed.</summary>
        internal void LoadChildren(TreeListNode parent)
        {
            if (parent.Record != null && m_dataSource is IVirtualTreeListData)
            {
                AddRecordNodes(parent, QueryChildren(parent.Record));
            }
        }

        private IList QueryChildren(object record)
        {
            VirtualTreeGetChildNodesInfo info = new VirtualTreeGetChildNodesInfo(record);
            VirtualData(record).VirtualTreeGetChildNodes(info);
            return info.Children;
        }

        /// <summary>The virtual data that answers for a record: the record itself, else the data source.</summary>
        private IVirtualTreeListData VirtualData(object record)
        {
            return record as IVirtualTreeListData ?? (IVirtualTreeListData)m_dataSource;
        }

        private void AddRecordNodes(TreeListNode parent, IEnumerable records)
        {
            if (records == null)
            {
                return;
            }
            TreeListNodes owner = parent == null ? m_nodes : parent.Nodes;
            foreach (object record in records)
            {
                TreeListNode node = CreateNode(parent, record);
                node.ChildrenLoaded = !(m_dataSource is IVirtualTreeListData);
                owner.Add(node);
            }
        }

        private TreeListNode CreateNode(TreeListNode parent, object record)
        {
            TreeListNode node = new TreeListNode(this, parent, m_nextId++, record);
            m_nodesById[node.Id] = node;
            return node;
        }

        /// <summary>Adds an unbound node whose cells are the items of nodeData (an object[]), in column order.</summary>
        public TreeListNode AppendNode(object nodeData, TreeListNode parentNode)
        {
            TreeListNode node = CreateNode(parentNode, null);
            node.ChildrenLoaded = true;
            object[] cells = nodeData as object[];
            for (int i = 0; cells != null && i < cells.Length; i++)
            {
                node.SetCell(i, cells[i]);
            }
            (parentNode == null ? m_nodes : parentNode.Nodes).Add(node);
            // Under a collapsed parent that already shows its button, the rows stay as they are.
            if (parentNode == null || parentNode.Nodes.Count == 1 || IsRowShown(node))
            {
                OnStructureChanged();
            }
            return node;
        }

        /// <summary>
        /// Adds an unbound node under the node with the given Id (-1 for a root node) with its state
        /// image; the tree list has no select image list, so the other two indexes show nothing.
        /// </summary>
        public TreeListNode AppendNode(object nodeData, int parentNodeId, int imageIndex, int selectImageIndex, int stateImageIndex)
        {
            TreeListNode parent;
            m_nodesById.TryGetValue(parentNodeId, out parent);
            TreeListNode node = AppendNode(nodeData, parent);
            node.InitStateImageIndex(stateImageIndex);
            return node;
        }

        /// <summary>Removes all nodes.</summary>
        public void ClearNodes()
        {
            HideEditor();
            m_nodes.Clear();
            m_nodesById.Clear();
            m_selection.Clear();
            if (m_focusedNode != null)
            {
                m_focusedNode = null;
                OnFocusedNodeChanged(new FocusedNodeChangedEventArgs(null));
            }
            OnStructureChanged();
        }

        /// <summary>Finds the column a caller names by a TreeListColumn, its index in Columns or its field name.</summary>
        internal TreeListColumn ResolveColumn(object columnID)
        {
            if (columnID is TreeListColumn)
            {
                return (TreeListColumn)columnID;
            }
            if (columnID is int)
            {
                int index = (int)columnID;
                return index >= 0 && index < m_columns.Count ? m_columns[index] : null;
            }
            string fieldName = columnID as string;
            return fieldName == null ? null : m_columns[fieldName];
        }

        internal object GetNodeValue(TreeListNode node, TreeListColumn column, string fieldName)
        {
            if (m_dataSource is IVirtualTreeListData && node.Record != null)
            {
                if (column == null)
                {
                    return null;
                }
                VirtualTreeGetCellValueInfo info = new VirtualTreeGetCellValueInfo(node.Record, column);
                VirtualData(node.Record).VirtualTreeGetCellValue(info);
                return info.CellData;
            }
            if (node.Record != null)
            {
                PropertyDescriptor property = FindProperty(node.Record, column != null ? column.FieldName : fieldName);
                return property == null ? null : property.GetValue(node.Record);
            }
            return column == null ? null : node.GetCell(column.AbsoluteIndex);
        }

        internal void SetNodeValue(TreeListNode node, TreeListColumn column, string fieldName, object value)
        {
            if (m_dataSource is IVirtualTreeListData && node.Record != null)
            {
                if (column != null)
                {
                    VirtualData(node.Record).VirtualTreeSetCellValue(new VirtualTreeSetCellValueInfo(node.Record, column));
                }
            }
            else if (node.Record != null)
            {
                PropertyDescriptor property = FindProperty(node.Record, column != null ? column.FieldName : fieldName);
                if (property != null && !property.IsReadOnly)
                {
                    property.SetValue(node.Record, value);
                }
            }
            else if (column != null)
            {
                node.SetCell(column.AbsoluteIndex, value);
            }
            Invalidate();
        }

        private static PropertyDescriptor FindProperty(object record, string fieldName)
        {
            return string.IsNullOrEmpty(fieldName) ? null : TypeDescriptor.GetProperties(record)[fieldName];
        }

        /// <summary>The text a cell value is shown as: as the column's editor shows it, else the value's own text.</summary>
        internal static string DisplayText(TreeListColumn column, object value)
        {
            if (column != null && column.ColumnEdit != null)
            {
                return column.ColumnEdit.GetDisplayText(value);
            }
            return value == null ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        public TreeListNode FocusedNode
        {
            get { return m_focusedNode; }
            set { SetFocusedNode(value, null); }
        }

        /// <summary>
        /// Moves the focus to a node (raising BeforeFocusNode first), expanding its parents and
        /// scrolling it into view. A non-null select action updates the selection before
        /// FocusedNodeChanged is raised.
        /// </summary>
        internal void SetFocusedNode(TreeListNode node, Action select)
        {
            if (node != m_focusedNode)
            {
                OnBeforeFocusNode(new BeforeFocusNodeEventArgs(node));
            }
            select?.Invoke();
            if (node == m_focusedNode)
            {
                return;
            }
            CloseEditor();
            m_focusedNode = node;
            for (TreeListNode parent = node == null ? null : node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                parent.Expanded = true;
            }
            MakeNodeVisible(node);
            Invalidate();
            OnFocusedNodeChanged(new FocusedNodeChangedEventArgs(node));
        }

        protected virtual void OnBeforeFocusNode(BeforeFocusNodeEventArgs e)
        {
            BeforeFocusNode?.Invoke(this, e);
        }

        protected virtual void OnFocusedNodeChanged(FocusedNodeChangedEventArgs e)
        {
            FocusedNodeChanged?.Invoke(this, e);
        }

        /// <summary>Redraws the rows and raises SelectionChanged.</summary>
        protected internal virtual void OnSelectionChanged()
        {
            Invalidate();
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        internal void OnNodeExpandedChanged(TreeListNode node)
        {
            if (!node.Expanded && m_focusedNode != null && m_focusedNode.HasAsParent(node))
            {
                SetFocusedNode(node, null);
            }
            OnStructureChanged();
        }

        /// <summary>Expands every node that has children (virtual nodes are all asked for).</summary>
        public void ExpandAll()
        {
            ExpandAll(m_nodes);
        }

        private static void ExpandAll(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (node.HasChildren)
                {
                    node.Expanded = true;
                    ExpandAll(node.Nodes);
                }
            }
        }

        /// <summary>The nodes shown as rows: root nodes and the children of expanded nodes, in order.</summary>
        internal List<TreeListNode> VisibleNodes
        {
            get
            {
                if (m_visibleNodes == null)
                {
                    m_visibleNodes = new List<TreeListNode>();
                    AddVisibleNodes(m_nodes);
                }
                return m_visibleNodes;
            }
        }

        private void AddVisibleNodes(TreeListNodes nodes)
        {
            foreach (TreeListNode node in nodes)
            {
                if (!node.Visible)
                {
                    continue;
                }
                m_visibleNodes.Add(node);
                if (node.Expanded)
                {
                    AddVisibleNodes(node.Nodes);
                }
            }
        }

        /// <summary>Whether all the node's parents are expanded, so it has a row.</summary>
        private static bool IsRowShown(TreeListNode node)
        {
            for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
            {
                if (!parent.Expanded)
                {
                    return false;
                }
            }
            return true;
        }

        public int GetVisibleIndexByNode(TreeListNode node)
        {
            return node == null ? -1 : VisibleNodes.IndexOf(node);
        }

        public TreeListNode GetNodeByVisibleIndex(int index)
        {
            return index >= 0 && index < VisibleNodes.Count ? VisibleNodes[index] : null;
        }

        /// <summary>Focuses the last row and returns it (null when there are no rows).</summary>
        public TreeListNode MoveLastVisible()
        {
            TreeListNode last = GetNodeByVisibleIndex(VisibleNodes.Count - 1);
            if (last != null)
            {
                SetFocusedNode(last, null);
            }
            return last;
        }

        /// <summary>The visible columns, in VisibleIndex order.</summary>
        internal List<TreeListColumn> VisibleColumns
        {
            get
            {
                if (m_visibleColumns == null)
                {
                    m_visibleColumns = new List<TreeListColumn>();
                    foreach (TreeListColumn column in m_columns)
                    {
                        if (column.Visible)
                        {
                            m_visibleColumns.Add(column);
                        }
                    }
                    m_visibleColumns.Sort((a, b) => a.VisibleIndex != b.VisibleIndex
                        ? a.VisibleIndex.CompareTo(b.VisibleIndex) : a.AbsoluteIndex.CompareTo(b.AbsoluteIndex));
                }
                return m_visibleColumns;
            }
        }

        internal void OnColumnsChanged()
        {
            m_visibleColumns = null;
            Invalidate();
        }

        /// <summary>The rows changed: they are listed again and the scroll bar is updated.</summary>
        internal void OnStructureChanged()
        {
            m_visibleNodes = null;
            if (!m_initializing)
            {
                UpdateScrollBar();
            }
            Invalidate();
        }

        public void BeginInit()
        {
            m_initializing = true;
        }

        public void EndInit()
        {
            m_initializing = false;
            OnStructureChanged();
        }

        /// <summary>Compares data records by identity, so records that define Equals stay distinct.</summary>
        private sealed class RecordComparer : IEqualityComparer<object>
        {
            public static readonly RecordComparer Instance = new RecordComparer();

            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
