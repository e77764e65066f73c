/*
 * Finds the tree-list node whose command has a given step number, expanding collapsed nodes while
 * walking when the tree allows it; treeList1 must be set before the operation runs.
 */
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.UI {
    class TreeListOperationFindNodeByLine : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation {
        TreeListNode foundNode;
        private int m_step = -1;
        public ScenarioTreeList treeList1;

        public TreeListOperationFindNodeByLine(int line) {
            foundNode = null;
            m_step = line;
        }

        public override void Execute(TreeListNode node) {
            if (!node.Expanded && treeList1.AllowAutoExpand) node.Expanded = true;
            BelmetoCommand cmd = treeList1.GetDataRecordByNode(node) as BelmetoCommand;
            // A later matching node overwrites foundNode, so among siblings the last visited match
            // is kept.
            if (cmd != null &&  cmd.GetStep() == m_step) foundNode = node;
        }

        public override bool NeedsVisitChildren(TreeListNode node) {
            // After a match, children of nodes visited later are skipped, but siblings are still
            // checked.
            return (foundNode == null);
        }

        public TreeListNode Node {
            get { return foundNode; }
        }
        public override bool NeedsFullIteration {
            get {  return true; }
        }
    }
}
