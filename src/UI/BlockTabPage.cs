using System.Windows.Forms;
using DevExpress.XtraTab;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// The tab of one block (the scenario itself or one of its components) inside a scenario's
    /// tab: it shows the block's steps in a ScenarioTreeList and keeps the undo list of the
    /// changes made in it.
    /// </summary>
    public class BlockTabPage : XtraTabPage
    {
        private BlockCommandContainer m_block;
        private ScenarioTreeList m_scenarioTreeList;
        private DoUndoList m_doUndoList;

        /// <summary>
        /// Shows the block. Its undo list becomes the current one, as the tab is about to be
        /// shown.
        /// </summary>
        public void Init(BlockCommandContainer block)
        {
            m_block = block;
            m_doUndoList = new DoUndoList(block.GetBlockName());
            DoUndoList.Current = m_doUndoList;

            RootContainer root = new RootContainer();
            root.SetBlock(block);
            m_scenarioTreeList = new ScenarioTreeList();
            m_scenarioTreeList.Dock = DockStyle.Fill;
            m_scenarioTreeList.DataSource = root;
            m_scenarioTreeList.ExpandAll();
            if (m_scenarioTreeList.Nodes.Count > 0)
            {
                m_scenarioTreeList.FocusedNode = m_scenarioTreeList.Nodes[0];
            }
            if (Singleton.s_singleton.GetMainForm() != null)
            {
                m_scenarioTreeList.ShowHideComments(Singleton.s_singleton.GetPreferences().ShowCommentedOutItems);
            }
            Controls.Add(m_scenarioTreeList);
        }

        public BlockCommandContainer GetBlock()
        {
            return m_block;
        }

        public ScenarioTreeList GetScenarioTreeList()
        {
            return m_scenarioTreeList;
        }

        public DoUndoList DoUndoListOfThisTab
        {
            get { return m_doUndoList; }
        }

        /// <summary>
        /// The tab comes to the front: undo and redo act on its changes from now on.
        /// </summary>
        public void OnSelecting()
        {
            DoUndoList.Current = m_doUndoList;
            m_scenarioTreeList.OnSelecting();
        }
    }
}
