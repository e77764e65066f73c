/*
 * Collects every tree-list node whose data record is one of a given set of commands. It walks the
 * whole tree and expands collapsed nodes on the way when the tree allows auto-expand. treeList1
 * must be set before the operation runs, since Execute reads it for each node.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
namespace ScenarioBuilder.UI {
    class TreeListOperationFindNodeByCommands : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation {
        private BelmetoCommand[] m_commands;
        List<TreeListNode> foundNodes = new List<TreeListNode>();
        public ScenarioTreeList treeList1;

        public TreeListOperationFindNodeByCommands(BelmetoCommand[] commands) {
            m_commands = commands;
        }

        public override void Execute(TreeListNode node) {
            if (!node.Expanded && treeList1.AllowAutoExpand) node.Expanded = true;
            BelmetoCommand cmd = treeList1.GetDataRecordByNode(node) as BelmetoCommand;
            // Contains relies on the commands' equality, and nodes are kept in the order they are
            // visited.
            if (cmd != null && m_commands.Contains(cmd)) foundNodes.Add(node);
        }

        /// <summary>
        /// Children are always visited, so matches nested under other matches are found too.
        /// </summary>
        public override bool NeedsVisitChildren(TreeListNode node) {
            return true;
        }

        /// <summary>
        /// Returns the array of all nodes found.
        /// </summary>
        public TreeListNode[] Nodes {
            get { return foundNodes.ToArray(); }
        }
        public override bool NeedsFullIteration {
            get { return true; }
        }
    }
}
