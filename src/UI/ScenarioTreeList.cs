using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// The steps of one scenario or component. Its DataSource is a RootContainer holding the
    /// block, and the nodes come from the commands through IVirtualTreeListData, so the single
    /// root node is the block itself. Every edit goes to the commands (which record it for undo);
    /// the tree follows the commands' list changes and builds its nodes again.
    /// </summary>
    public class ScenarioTreeList : TreeList
    {
        /// <summary>
        /// Copied steps, shared by all trees so that a step copied in one component can be pasted
        /// into another. The list holds copies, never steps of a scenario.
        /// </summary>
        private static readonly List<BelmetoCommand> s_clipboard = new List<BelmetoCommand>();

        private readonly TreeListColumn m_colStep;
        private readonly TreeListColumn m_colExecTime;
        /// <summary>
        /// The commands whose child lists are watched for changes.
        /// </summary>
        private readonly List<BelmetoCommand> m_watched = new List<BelmetoCommand>();
        private int m_changing = 0;
        private bool m_refreshPending = false;
        private bool m_cacheValid = false;
        private bool m_dropAfter = false;
        private bool m_showComments = true;
        private TreeListNode m_errorNode = null;

        public ScenarioTreeList()
        {
            AllowAutoExpand = true;
            AddColumn("Action", 250, true);
            AddColumn("Description", 350, true);
            m_colStep = AddColumn("Step", 50, false);
            AddColumn("Image", 120, false);
            m_colExecTime = AddColumn("Exec time", 70, false);
            OptionsBehavior.Editable = false;
            OptionsBehavior.DragNodes = true;
            OptionsSelection.MultiSelect = true;
            AllowDrop = true;

            mainForm form = Singleton.s_singleton.GetMainForm();
            if (form != null)
            {
                StateImageList = form.imageListSmall;
                ContextMenuStrip = form.scenarioTreeListMenuStrip;
            }
            NodesReloaded += new EventHandler(OnNodesReloaded);
            FocusedNodeChanged += new FocusedNodeChangedEventHandler(OnFocusedNodeChanged);
            SelectionChanged += new EventHandler(OnSelectionChanged);
            GetStateImage += new GetStateImageEventHandler(OnGetStateImage);
            CustomDrawNodeCell += new CustomDrawNodeCellEventHandler(OnCustomDrawNodeCell);
        }

        private TreeListColumn AddColumn(string caption, int width, bool visible)
        {
            TreeListColumn column = new TreeListColumn();
            column.Caption = caption;
            column.FieldName = caption;
            column.Width = width;
            column.OptionsColumn.AllowEdit = false;
            Columns.Add(column);
            column.Visible = visible;
            return column;
        }

        /// <summary>
        /// While false, the tree searches (selectCommand, FocusNodeWithLine) leave collapsed nodes
        /// collapsed.
        /// </summary>
        public bool AllowAutoExpand { get; set; }

        /// <summary>
        /// The copied steps that Paste inserts.
        /// </summary>
        public List<BelmetoCommand> Clipboard
        {
            get { return s_clipboard; }
        }

        private RootContainer Root
        {
            get { return DataSource as RootContainer; }
        }

        /// <summary>
        /// The name of the component (or scenario) shown, which the main window keeps its
        /// changed flags by.
        /// </summary>
        public string getName()
        {
            return Root.GetBlock().GetBlockName();
        }

        /// <summary>
        /// True when nothing changed since the last call (no edit, no focus or selection change),
        /// so the callers can skip updating the buttons.
        /// </summary>
        public bool IsCacheValid()
        {
            bool valid = m_cacheValid;
            m_cacheValid = true;
            return valid;
        }

        /// <summary>
        /// Called when the tab of this tree comes to the front: the buttons and the property grid
        /// are brought up to date with it.
        /// </summary>
        internal void OnSelecting()
        {
            m_cacheValid = false;
            ShowInPropertyGrid();
        }

        #region Model changes

        /// <summary>
        /// Makes one change of the steps: the component is marked changed, the tree is built again
        /// once at the end, and the undo entries the change made are linked so that one undo takes
        /// all of it back.
        /// </summary>
        private void ChangeModel(Action change)
        {
            List<DoUndoBase> before = new List<DoUndoBase>();
            for (int i = 0; i < DoUndoList.Current.Count(); i++)
            {
                before.Add(DoUndoList.Current.At(i));
            }
            Singleton.s_singleton.GetMainForm().editChangedDefineComponent(getName(), true);
            m_changing++;
            try
            {
                change();
            }
            finally
            {
                m_changing--;
                LinkNewUndoEntries(before);
                if (m_refreshPending)
                {
                    m_refreshPending = false;
                    RefreshDataSource();
                }
            }
        }

        private static void LinkNewUndoEntries(List<DoUndoBase> before)
        {
            DoUndoList list = DoUndoList.Current;
            int first = list.Count();
            while (first > 0 && !before.Contains(list.At(first - 1)))
            {
                first--;
            }
            for (int i = first; i < list.Count() - 1; i++)
            {
                list.At(i).b_linkedWithNext = true;
                list.At(i + 1).b_linkedWithPrev = true;
            }
        }

        /// <summary>
        /// Watches the child lists of every command shown, because the virtual nodes are copies
        /// of those lists taken when the nodes were built.
        /// </summary>
        private void WatchModel()
        {
            foreach (BelmetoCommand command in m_watched)
            {
                command.ListChanged -= new ListChangedEventHandler(OnModelChanged);
            }
            m_watched.Clear();
            if (Root != null)
            {
                Watch(Root);
            }
        }

        private void Watch(BelmetoCommand command)
        {
            command.ListChanged += new ListChangedEventHandler(OnModelChanged);
            m_watched.Add(command);
            foreach (BelmetoCommand child in command)
            {
                Watch(child);
            }
        }

        private void OnModelChanged(object sender, ListChangedEventArgs e)
        {
            m_cacheValid = false;
            if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                if (!m_showComments)
                {
                    ApplyCommentVisibility();
                }
                Invalidate();
            }
            else if (m_changing > 0)
            {
                m_refreshPending = true;
            }
            else
            {
                RefreshDataSource();
            }
        }

        private void OnNodesReloaded(object sender, EventArgs e)
        {
            m_cacheValid = false;
            WatchModel();
            if (!m_showComments)
            {
                ApplyCommentVisibility();
            }
        }

        /// <summary>
        /// The command that holds the children shown under a node: an If shows the steps of its
        /// first part.
        /// </summary>
        private static BelmetoCommand ContainerOf(BelmetoCommand shown)
        {
            if (shown is IfCommand)
            {
                return shown[0];
            }
            return shown;
        }

        /// <summary>
        /// A copy of a step with all its children, made through its XML, so that the copy shares
        /// nothing with the original.
        /// </summary>
        private static BelmetoCommand CloneCommand(BelmetoCommand command)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = command.CreateSubNodeForToXml(doc);
            doc.AppendChild(node);
            command.toXmlNode(doc, node);
            BelmetoCommand copy = CommandFactory.CreateCommand(command.GetCommandType());
            copy.fromXmlNode(node);
            return copy;
        }

        #endregion

        #region Selection

        private BelmetoCommand GetCommand(TreeListNode node)
        {
            return GetDataRecordByNode(node) as BelmetoCommand;
        }

        /// <summary>
        /// The selected commands that lie under no other selected command, in tree order (the
        /// focused command when focusedIfNoSelection is set and nothing is selected). With
        /// toTheEndOfLevel the steps after the first of them on its level are added. Null when
        /// there is none.
        /// </summary>
        public BelmetoCommand[] GetTopLevelOfSelectedCommands(bool focusedIfNoSelection, bool toTheEndOfLevel)
        {
            List<TreeListNode> nodes = GetTopLevelOfSelectedNodes(focusedIfNoSelection);
            if (nodes.Count == 0)
            {
                return null;
            }
            if (toTheEndOfLevel)
            {
                TreeListNode first = nodes[0];
                nodes.Clear();
                for (TreeListNode node = first; node != null; node = node.NextNode)
                {
                    nodes.Add(node);
                }
            }
            return nodes.ConvertAll(node => GetCommand(node)).ToArray();
        }

        private List<TreeListNode> GetTopLevelOfSelectedNodes(bool focusedIfNoSelection)
        {
            List<TreeListNode> selected = new List<TreeListNode>(Selection);
            if (selected.Count == 0 && focusedIfNoSelection && FocusedNode != null)
            {
                selected.Add(FocusedNode);
            }
            HashSet<TreeListNode> ancestors = new HashSet<TreeListNode>();
            foreach (TreeListNode node in selected)
            {
                for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                {
                    ancestors.Add(parent);
                }
            }
            List<TreeListNode> result = new List<TreeListNode>();
            CollectTopLevel(Nodes, selected, ancestors, result);
            return result;
        }

        private static void CollectTopLevel(TreeListNodes nodes, List<TreeListNode> selected, HashSet<TreeListNode> ancestors, List<TreeListNode> result)
        {
            foreach (TreeListNode node in nodes)
            {
                if (selected.Contains(node))
                {
                    result.Add(node);
                }
                else if (ancestors.Contains(node))
                {
                    CollectTopLevel(node.Nodes, selected, ancestors, result);
                }
            }
        }

        private void SelectNodes(IList<TreeListNode> nodes)
        {
            Selection.Clear();
            if (nodes.Count > 0)
            {
                FocusedNode = nodes[0];
            }
            foreach (TreeListNode node in nodes)
            {
                Selection.Add(node);
            }
        }

        /// <summary>
        /// Focuses and selects the node of the command; false when the tree does not show it.
        /// </summary>
        public bool selectCommand(BelmetoCommand command)
        {
            TreeListOperationFindNodeByCommand op = new TreeListOperationFindNodeByCommand(command);
            op.treeList1 = this;
            NodesIterator.DoOperation(op);
            if (op.Node == null)
            {
                return false;
            }
            SelectNodes(new TreeListNode[] { op.Node });
            return true;
        }

        public void selectCommands(List<BelmetoCommand> commands)
        {
            TreeListOperationFindNodeByCommands op = new TreeListOperationFindNodeByCommands(commands.ToArray());
            op.treeList1 = this;
            NodesIterator.DoOperation(op);
            SelectNodes(op.Nodes);
        }

        /// <summary>
        /// Focuses the step with the given line number (as the player reports it).
        /// </summary>
        public bool FocusNodeWithLine(int line)
        {
            TreeListNode node = FindNodeWithLine(line);
            if (node == null)
            {
                return false;
            }
            SelectNodes(new TreeListNode[] { node });
            return true;
        }

        public BelmetoCommand GetCommandWithLine(int line)
        {
            return GetCommand(FindNodeWithLine(line));
        }

        private TreeListNode FindNodeWithLine(int line)
        {
            TreeListOperationFindNodeByLine op = new TreeListOperationFindNodeByLine(line);
            op.treeList1 = this;
            NodesIterator.DoOperation(op);
            return op.Node;
        }

        /// <summary>
        /// Marks the focused step as the one that failed, until the focus moves.
        /// </summary>
        public void SetColorsToError()
        {
            m_errorNode = FocusedNode;
            Invalidate();
        }

        public bool CanSelectSimilar()
        {
            return FocusedNode != null && FocusedNode.ParentNode != null;
        }

        /// <summary>
        /// Selects every step of the same kind as the focused one, so that they can be changed
        /// together in the property grid.
        /// </summary>
        public void SelectSimilarItems()
        {
            BelmetoCommand focused = GetCommand(FocusedNode);
            if (focused == null)
            {
                return;
            }
            List<TreeListNode> similar = new List<TreeListNode>();
            CollectSimilar(Nodes, focused.GetCommandType(), similar);
            similar.Remove(FocusedNode);
            similar.Insert(0, FocusedNode);
            foreach (TreeListNode node in similar)
            {
                for (TreeListNode parent = node.ParentNode; parent != null; parent = parent.ParentNode)
                {
                    parent.Expanded = true;
                }
            }
            SelectNodes(similar);
        }

        private void CollectSimilar(TreeListNodes nodes, string type, List<TreeListNode> similar)
        {
            foreach (TreeListNode node in nodes)
            {
                BelmetoCommand command = GetCommand(node);
                if (node.ParentNode != null && command != null && command.GetCommandType() == type)
                {
                    similar.Add(node);
                }
                CollectSimilar(node.Nodes, type, similar);
            }
        }

        private void OnFocusedNodeChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            m_errorNode = null;
            OnSelectionChanged(sender, e);
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            m_cacheValid = false;
            mainForm form = Singleton.s_singleton.GetMainForm();
            if (form != null && form.GetTreelist() == this)
            {
                ShowInPropertyGrid();
            }
        }

        /// <summary>
        /// Shows the focused step in the property grid and its help in the description panel;
        /// several selected steps are shown together.
        /// </summary>
        private void ShowInPropertyGrid()
        {
            mainForm form = Singleton.s_singleton.GetMainForm();
            BelmetoCommand focused = GetCommand(FocusedNode);
            if (form == null || form.propertyGridControl1 == null)
            {
                return;
            }
            List<BelmetoCommand> selected = new List<BelmetoCommand>();
            foreach (TreeListNode node in Selection)
            {
                selected.Add(GetCommand(node));
            }
            form.propertyGridControl1.SetCommand(selected.Count > 1 ? new MultiSelectionCommand(selected) : focused);
            form.propertyGridControl1.RedrawGrid();
            if (focused != null)
            {
                form.propertyGridControl1.SetRichText(focused.GetDisplayName(), focused.GetHelp());
            }
        }

        #endregion

        #region Editing

        /// <summary>
        /// Whether the selection holds steps and no block (the block of the tab can't be taken
        /// out), and each step passes the check.
        /// </summary>
        private bool CanEachSelected(Predicate<BelmetoCommand> check)
        {
            List<TreeListNode> nodes = GetTopLevelOfSelectedNodes(true);
            if (nodes.Count == 0)
            {
                return false;
            }
            foreach (TreeListNode node in nodes)
            {
                if (node.ParentNode == null || !check(GetCommand(node)))
                {
                    return false;
                }
            }
            return true;
        }

        public bool CanRemove()
        {
            return CanEachSelected(command => command.CanBeCut());
        }

        public bool CanCut()
        {
            return CanEachSelected(command => command.CanBeCut() && command.CanBeCopied());
        }

        public bool CanCopy()
        {
            return CanEachSelected(command => command.CanBeCopied());
        }

        public bool CanPaste()
        {
            return s_clipboard.Count > 0 && FocusedNode != null;
        }

        public bool CanAddFavorites()
        {
            return Selection.Count == 1 && FocusedNode != null && FocusedNode.ParentNode != null;
        }

        /// <summary>
        /// Puts copies of the selected steps on the clipboard, in place of what it held.
        /// </summary>
        public void Copy()
        {
            if (!CanCopy())
            {
                return;
            }
            s_clipboard.Clear();
            foreach (BelmetoCommand command in GetTopLevelOfSelectedCommands(true, false))
            {
                s_clipboard.Add(CloneCommand(command));
            }
            m_cacheValid = false;
        }

        /// <summary>
        /// Takes the selected steps out of the scenario, onto the clipboard unless isDelete is
        /// set. The step that took the place of the first one (or the one before, or the parent)
        /// gets the focus.
        /// </summary>
        public void Cut(bool isDelete)
        {
            if (!(isDelete ? CanRemove() : CanCut()))
            {
                return;
            }
            if (!isDelete)
            {
                Copy();
            }
            BelmetoCommand[] commands = GetTopLevelOfSelectedCommands(true, false);
            BelmetoCommand parent = commands[0].GetParent();
            int index = parent.IndexOf(commands[0]);
            ChangeModel(delegate
            {
                foreach (BelmetoCommand command in commands)
                {
                    command.RemoveFromParent();
                }
            });
            if (index < parent.Count)
            {
                selectCommand(parent[index]);
            }
            else if (index > 0)
            {
                selectCommand(parent[index - 1]);
            }
            else if (!selectCommand(parent))
            {
                selectCommand(parent.GetParent());
            }
        }

        /// <summary>
        /// Deletes the selected steps without putting them on the clipboard.
        /// </summary>
        public void Delete()
        {
            Cut(true);
        }

        /// <summary>
        /// Inserts copies of the clipboard steps where a new step from the catalogue would go
        /// (after the focused step, or into the focused container).
        /// </summary>
        public void Paste()
        {
            if (!CanPaste())
            {
                return;
            }
            ChangeModel(delegate
            {
                foreach (BelmetoCommand command in s_clipboard)
                {
                    Singleton.s_singleton.GetMainForm().AddANewCommand(CloneCommand(command));
                }
            });
        }

        /// <summary>
        /// Inserts copies of the clipboard steps into parent, after position (first when position
        /// is not one of its steps).
        /// </summary>
        public void pasteInGraphical(BelmetoCommand parent, BelmetoCommand position)
        {
            ChangeModel(delegate
            {
                foreach (BelmetoCommand command in s_clipboard)
                {
                    BelmetoCommand copy = CloneCommand(command);
                    if (parent.CanAcceptDropFrom(copy))
                    {
                        parent.DropHere(copy, position);
                        position = copy;
                    }
                }
            });
        }

        /// <summary>
        /// Moves (or inserts) source into parent, after position, and focuses it.
        /// </summary>
        public void DropHere(BelmetoCommand parent, BelmetoCommand source, BelmetoCommand position)
        {
            DropHere(parent, source, position, true);
        }

        public void DropHere(BelmetoCommand parent, BelmetoCommand source, BelmetoCommand position, bool doSelect)
        {
            ChangeModel(delegate { parent.DropHere(source, position); });
            if (doSelect)
            {
                selectCommand(source);
            }
        }

        /// <summary>
        /// For each selected step, the container it would move to and the step it would follow
        /// there; empty when any of them can't move.
        /// </summary>
        private List<KeyValuePair<TreeListNode, BelmetoCommand[]>> GetMoves(bool toTheLeft)
        {
            List<KeyValuePair<TreeListNode, BelmetoCommand[]>> moves = new List<KeyValuePair<TreeListNode, BelmetoCommand[]>>();
            List<TreeListNode> nodes = GetTopLevelOfSelectedNodes(true);
            foreach (TreeListNode node in nodes)
            {
                BelmetoCommand command = GetCommand(node);
                TreeListNode parentNode = node.ParentNode;
                BelmetoCommand target = null;
                BelmetoCommand position = null;
                if (toTheLeft && parentNode != null && parentNode.ParentNode != null)
                {
                    target = ContainerOf(GetCommand(parentNode.ParentNode));
                    position = GetCommand(parentNode);
                }
                else if (!toTheLeft && parentNode != null)
                {
                    TreeListNode previous = null;
                    foreach (TreeListNode sibling in parentNode.Nodes)
                    {
                        if (sibling == node)
                        {
                            break;
                        }
                        if (!nodes.Contains(sibling))
                        {
                            previous = sibling;
                        }
                    }
                    if (previous != null)
                    {
                        target = ContainerOf(GetCommand(previous));
                        position = target.Count > 0 ? target[target.Count - 1] : null;
                    }
                }
                if (target == null || !target.CanAcceptDropFrom(command))
                {
                    return new List<KeyValuePair<TreeListNode, BelmetoCommand[]>>();
                }
                moves.Add(new KeyValuePair<TreeListNode, BelmetoCommand[]>(node, new BelmetoCommand[] { target, position }));
            }
            return moves;
        }

        public bool CanMoveLeft()
        {
            return GetMoves(true).Count > 0;
        }

        public bool CanMoveRight()
        {
            return GetMoves(false).Count > 0;
        }

        /// <summary>
        /// Moves the selected steps out of their container, right after it.
        /// </summary>
        public void MoveLeft()
        {
            Move(GetMoves(true));
        }

        /// <summary>
        /// Moves the selected steps into the step before them, after its last child.
        /// </summary>
        public void MoveRight()
        {
            Move(GetMoves(false));
        }

        private void Move(List<KeyValuePair<TreeListNode, BelmetoCommand[]>> moves)
        {
            if (moves.Count == 0)
            {
                return;
            }
            List<BelmetoCommand> moved = new List<BelmetoCommand>();
            ChangeModel(delegate
            {
                BelmetoCommand lastTarget = null;
                BelmetoCommand lastMoved = null;
                foreach (KeyValuePair<TreeListNode, BelmetoCommand[]> move in moves)
                {
                    BelmetoCommand command = GetCommand(move.Key);
                    BelmetoCommand target = move.Value[0];
                    // Steps that go to the same place keep their order.
                    BelmetoCommand position = target == lastTarget ? lastMoved : move.Value[1];
                    target.DropHere(command, position);
                    lastTarget = target;
                    lastMoved = command;
                    moved.Add(command);
                }
            });
            selectCommands(moved);
        }

        public bool CanMoveUp()
        {
            return FocusedNode != null && FocusedNode.ParentNode != null && FocusedNode.ParentNode.Nodes.IndexOf(FocusedNode) > 0;
        }

        public bool CanMoveDown()
        {
            return FocusedNode != null && FocusedNode.ParentNode != null && FocusedNode.NextNode != null;
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// The next drop goes after the target row instead of into it (a drop below the last row).
        /// </summary>
        public void SetDragDropArrowAfter()
        {
            m_dropAfter = true;
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);
            TreeListNode node = drgevent.Data.GetData(typeof(TreeListNode)) as TreeListNode;
            if (node == null)
            {
                drgevent.Effect = DragDropEffects.None;
            }
            else if (node.Tag is TreeListNavigatorDescriptor || (drgevent.KeyState & 8) != 0)
            {
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
            {
                drgevent.Effect = DragDropEffects.Move;
            }
        }

        /// <summary>
        /// A catalogue entry dropped here is added as a new step; a step of the tree is moved
        /// (copied with Ctrl). Dropped on a container, the step goes in after its last child,
        /// otherwise after the step it was dropped on.
        /// </summary>
        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            base.OnDragDrop(drgevent);
            mainForm form = Singleton.s_singleton.GetMainForm();
            BelmetoCommand source = null;
            BelmetoCommand target = null;
            TreeListHitInfo hi = null;
            Point pt = Point.Empty;
            m_dropAfter = false;
            form.GetCommandsForDragAndDrop(ref source, ref target, drgevent.Data, ref hi, ref pt);
            TreeListNode targetNode = hi.Node ?? FocusedNode;
            if (source == null || target == null || targetNode == null)
            {
                return;
            }
            if (source is BlockCommandContainer && source.GetParent() == null)
            {
                // A new component gets its own tab.
                form.AddANewCommand(source);
                return;
            }
            if (drgevent.Effect == DragDropEffects.Copy && source.GetParent() != null)
            {
                source = CloneCommand(source);
            }
            for (TreeListNode node = targetNode; node != null; node = node.ParentNode)
            {
                if (GetCommand(node) == source)
                {
                    return;
                }
            }
            BelmetoCommand container = ContainerOf(target);
            if (targetNode.ParentNode == null || (!m_dropAfter && container.CanAcceptDropFrom(source)))
            {
                if (container.CanAcceptDropFrom(source))
                {
                    DropHere(container, source, container.Count > 0 ? container[container.Count - 1] : null);
                }
            }
            else
            {
                BelmetoCommand parent = ContainerOf(GetCommand(targetNode.ParentNode));
                if (parent.CanAcceptDropFrom(source))
                {
                    DropHere(parent, source, target);
                }
            }
        }

        #endregion

        #region Display

        /// <summary>
        /// Shows or hides the Step column with the line numbers.
        /// </summary>
        public void ShowLineNumbersInThisTree(bool val)
        {
            m_colStep.Visible = val;
        }

        /// <summary>
        /// Shows or hides the column with each step's run time from the last report.
        /// </summary>
        public void ShowExectimeInThisTree(bool val)
        {
            m_colExecTime.Visible = val;
        }

        /// <summary>
        /// Shows or hides the commented-out steps.
        /// </summary>
        public void ShowHideComments(bool show)
        {
            m_showComments = show;
            ApplyCommentVisibility();
        }

        private void ApplyCommentVisibility()
        {
            if (Root == null)
            {
                return;
            }
            foreach (TreeListNode node in AllNodes(Nodes, new List<TreeListNode>()))
            {
                BelmetoCommand command = GetCommand(node);
                node.Visible = m_showComments || command == null || !command.IsCommentedOut();
            }
        }

        private static List<TreeListNode> AllNodes(TreeListNodes nodes, List<TreeListNode> all)
        {
            foreach (TreeListNode node in nodes)
            {
                all.Add(node);
                AllNodes(node.Nodes, all);
            }
            return all;
        }

        /// <summary>
        /// The index of the icon in the image list: "icon.png", else "icon16.png"; -1 for none.
        /// </summary>
        internal static int GetImageIndex(ImageList images, string icon)
        {
            if (images == null || string.IsNullOrEmpty(icon))
            {
                return -1;
            }
            int index = images.Images.IndexOfKey(icon + ".png");
            return index >= 0 ? index : images.Images.IndexOfKey(icon + "16.png");
        }

        private void OnGetStateImage(object sender, GetStateImageEventArgs e)
        {
            BelmetoCommand command = GetCommand(e.Node);
            if (command == null || command is FillerCommand)
            {
                return;
            }
            e.NodeImageIndex = GetImageIndex(StateImageList, command.GetIconName());
            if (e.NodeImageIndex < 0)
            {
                e.NodeImageIndex = GetImageIndex(StateImageList, "wrong");
            }
        }

        /// <summary>
        /// A comment is written across its row in green, a commented-out step in grey, and the
        /// step that failed in red.
        /// </summary>
        private void OnCustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            BelmetoCommand command = GetCommand(e.Node);
            if (command is Comment)
            {
                if (e.Column.Caption != "Action")
                {
                    e.CellText = "";
                }
                e.Appearance.ForeColor = Color.Green;
            }
            else if (command != null && command.IsCommentedOut())
            {
                e.Appearance.ForeColor = Color.Gray;
            }
            if (e.Node == m_errorNode)
            {
                e.Appearance.BackColor = Color.Red;
                e.Appearance.ForeColor = Color.White;
            }
        }

        #endregion
    }
}
