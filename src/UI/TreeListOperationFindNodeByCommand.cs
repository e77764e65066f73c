using System;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
namespace ScenarioBuilder.UI {
    class TreeListOperationFindNodeByCommand : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation {
        TreeListNode foundNode;
        BelmetoCommand m_command = null;
        public ScenarioTreeList treeList1;

        public TreeListOperationFindNodeByCommand(BelmetoCommand command) {
            foundNode = null;
            m_command = command;
        }

        public override void Execute(TreeListNode node) {
            BelmetoCommand cmd = treeList1.GetDataRecordByNode(node) as BelmetoCommand;
            // The node is expanded even when it is the match.
            if (!node.Expanded && treeList1.AllowAutoExpand) node.Expanded = true;
            // Matching uses Equals, so it follows whatever equality BelmetoCommand defines.
            if (foundNode == null && cmd != null && cmd.Equals(m_command)) foundNode = node;
        }

        public override bool NeedsVisitChildren(TreeListNode node) {
            // Once a node is found, children of nodes visited later are skipped; siblings are
            // still visited but keep the first match.
            return (foundNode == null);
        }

        /// <summary>
        /// Returns the first node which was found.
        /// </summary>
        public TreeListNode Node {
            // null when no node matched.
            get { return foundNode; }
        }
        public override bool NeedsFullIteration {
            get { return true; }
        }
    }
}
