using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTab;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// The graphical view of the main window: one tab per tab of the selected scenario (the
    /// scenario and each of its components), the selected one drawn as a diagram. Choosing a tab
    /// here brings the same component to the front in the scenario's tabs, so the tree list,
    /// the property grid and undo follow the diagram. It also keeps the selection shared with
    /// the floating sub-diagrams.
    /// </summary>
    public class SBGTabControl : SBGSubTabControl
    {
        /// <summary>
        /// The items selected in this diagram or in a floating sub-diagram.
        /// </summary>
        public List<SBGItem> sbgSelectedItems = new List<SBGItem>();

        /// <summary>
        /// Set while the tabs are rebuilt, when the page changes come from the rebuild.
        /// </summary>
        private bool m_initializing;

        public SBGTabControl()
        {
            this.xtraTabControl.SelectedPageChanged += new TabPageChangedEventHandler(this.xtraTabControl_SelectedPageChanged);
        }

        /// <summary>
        /// Rebuilds the tabs from the selected scenario's tabs, selects the one in front there
        /// and draws it.
        /// </summary>
        public void initTabControl()
        {
            ScenarioTabPage scenarioPage = Singleton.s_singleton.GetScenarioTabControl().SelectedScenarioPage;

            this.m_initializing = true;
            try
            {
                this.xtraTabControl.TabPages.Clear();

                if (scenarioPage == null)
                {
                    return;
                }

                foreach (XtraTabPage page in scenarioPage.TabPages)
                {
                    this.addTabPage(page.Text);
                }

                this.xtraTabControl.SelectedTabPageIndex = scenarioPage.TabPages.IndexOf(scenarioPage.SelectedTabPage);
            }
            finally
            {
                this.m_initializing = false;
            }

            this.reloadSBGItems(scenarioPage.SelectedTabPage.GetScenarioTreeList());
        }

        /// <summary>
        /// Draws the steps of the tree list's component (or scenario) on the selected tab.
        /// </summary>
        public void reloadSBGItems(ScenarioTreeList tlist)
        {
            if (this.xtraTabControl.SelectedTabPage != null)
            {
                this.treelist = tlist;
                this.thisCommand = tlist.GetDataRecordByNode(tlist.Nodes[0]) as BelmetoCommand;
                this.reloadSBGItems(this.thisCommand);
            }
        }

        /// <summary>
        /// A property of the command changed: the labels of the steps are brought up to date
        /// (an Execute Component step shows its component's icon, so one change can touch
        /// several steps).
        /// </summary>
        public void updateSelectedItems(BelmetoCommand command)
        {
            this.updateSelectedItems();
        }

        /// <summary>
        /// Brings the labels of the open floating sub-diagram up to date.
        /// </summary>
        public void updateSnapShotForm()
        {
            if (this.subTabForm != null && this.subTabForm.Visible)
            {
                foreach (SBGSubTabControl control in this.subTabForm.Controls.OfType<SBGSubTabControl>())
                {
                    control.updateSelectedItems();
                }
            }
        }

        /// <summary>
        /// The component in front was renamed.
        /// </summary>
        public void updateSelectedTabPageName(string text)
        {
            if (this.xtraTabControl.SelectedTabPage != null)
            {
                this.xtraTabControl.SelectedTabPage.Text = text;
            }
        }

        /// <summary>
        /// A component was removed from the scenario: the Execute Component steps that ran it are
        /// removed too.
        /// </summary>
        public void removeExecuteBlock(string blockName)
        {
            BelmetoCommand execute;

            while ((execute = this.getExecuteBlock(blockName)) != null)
            {
                execute.RemoveFromParent();
            }
        }

        private void xtraTabControl_SelectedPageChanged(object sender, TabPageChangedEventArgs e)
        {
            ScenarioTabPage scenarioPage = Singleton.s_singleton.GetScenarioTabControl().SelectedScenarioPage;
            int index = this.xtraTabControl.TabPages.IndexOf(e.Page);

            if (this.m_initializing || scenarioPage == null || index < 0 || index >= scenarioPage.TabPages.Count)
            {
                return;
            }

            scenarioPage.SelectedTabPage = (BlockTabPage)scenarioPage.TabPages[index];
            this.reloadSBGItems(scenarioPage.SelectedTabPage.GetScenarioTreeList());
        }
    }
}
