// Stand-in for DevExpress (DevExpress.XtraTreeList.Nodes.Operations), which can't be had here: the members ScenarioBuilder uses, on WinForms.

namespace DevExpress.XtraTreeList.Nodes.Operations
{
    /// <summary>
    /// Something done to the nodes of a tree list, one node at a time, by TreeList.NodesIterator.
    /// </summary>
    public abstract class TreeListOperation
    {
        /// <summary>Does the operation on one node.</summary>
        public abstract void Execute(TreeListNode node);

        /// <summary>Whether the children of the node are visited after it.</summary>
        public virtual bool NeedsVisitChildren(TreeListNode node)
        {
            return true;
        }

        /// <summary>
        /// Whether the children of collapsed nodes are visited too (loading them from virtual data);
        /// otherwise only the children of expanded nodes are.
        /// </summary>
        public virtual bool NeedsFullIteration
        {
            get { return true; }
        }
    }
}
