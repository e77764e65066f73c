/*
 * Shows one scenario as a set of block tabs inside a DevExpress tab page, and keeps those tabs and
 * the scenario's block list in step. Assigning Scenario rebuilds every tab: a "Scenario" tab for
 * the scenario container comes first, then one tab per block. AddComponentPage and RemoveBlock
 * change the tabs and the scenario's blocks together. Most other members walk the tabs and hand
 * display options, focusing and lookups to each tab's ScenarioTreeList. Saving first copies the
 * tab order into the scenario's component blocks, names end transactions after their begin, may
 * warn once about a missing On Failure block, and then lets the scenario write itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.DirectoryServices;
using DevExpress.XtraTab;
using ScenarioBuilder.Utils;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;

namespace ScenarioBuilder.UI
{
    /// <summary>
    /// This is place where scenario file is open. There are many tabs which have the names of block contained in this scenario.
    /// </summary>
    public class ScenarioTabPage : XtraTabPage
    {
        public ComponentTabControl componentTabControl;
        private ScenarioCommandContainer scenario;
        private TabControlReorderer componentTabControlReorderer;

        /// <summary>
        /// componentTabControl only exists after InitializeComponent, so the reorderer is created
        /// second.
        /// </summary>
        public ScenarioTabPage()
        {
            InitializeComponent();
            componentTabControlReorderer = new TabControlReorderer(componentTabControl);
            componentTabControlReorderer.PageOrderChanged += new EventHandler(componentTabControlReorderer_PageOrderChanged);
        }

        /// <summary>
        /// A drag reorder marks the shared current DoUndoList unsaved, because the block order
        /// written on save is taken from the tab order.
        /// </summary>
        void componentTabControlReorderer_PageOrderChanged(object sender, EventArgs e)
        {
            DoUndoList.Current.IsSaved = false;
        }

        public ScenarioCommandContainer Scenario
        {
            get
            {
                return scenario;
            }

            // Setting the scenario clears and recreates all tabs, so pages built for the previous
            // scenario are dropped.
            set
            {
                scenario = value;
                InitializeTabs();
            }
        }
        /// <summary>
        /// Checks if this is a block in this page is scenario.
        /// </summary>
        /// <param name="tabPage"></param>
        /// <returns></returns>
        public bool IsScenarioPage(BlockTabPage tabPage)
        {
            // Matches by caption alone, so any block tab captioned "Scenario" is also reported as
            // the scenario page.
            return tabPage.Text == "Scenario";
        }
        /// <summary>
        /// Initializes all tab in the page.
        /// </summary>
        private void InitializeTabs()
        {
            TabPages.Clear();
            List<BlockCommandContainer> allBlocks = Scenario.GetBlocks();
            // The scenario tab is added first so it sits at index 0, ahead of the block tabs in
            // GetBlocks order.
            BlockTabPage tabPageForScenario = new BlockTabPage();
            tabPageForScenario.Text = "Scenario";
            tabPageForScenario.Init(Scenario);
            TabPages.Add(tabPageForScenario);
            foreach (BlockCommandContainer block in allBlocks)
            {
                BlockTabPage tabPageForBlock = new BlockTabPage();
                tabPageForBlock.SetBounds(100, 100, 100, 100);
                // A null or empty block name gives the caption "NoName"; FindComponentPage and
                // FindScenarioTreeList search these captions.
                if (string.IsNullOrEmpty(block.GetBlockName()))
                    tabPageForBlock.Text = "NoName";
                else
                    tabPageForBlock.Text = block.GetBlockName();
                tabPageForBlock.Init(block);
                TabPages.Add(tabPageForBlock);
            }
        }

        #region Component GUI
        private void InitializeComponent()
        {
            this.componentTabControl = new ComponentTabControl();
            this.SuspendLayout();
            // 
            // componentTabControl
            // 
            this.Controls.Add(this.componentTabControl);
            this.componentTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.componentTabControl.Location = new System.Drawing.Point(0, 0);
            this.componentTabControl.Name = "componentTabControl";
            this.componentTabControl.Size = new System.Drawing.Size(509, 521);
            this.componentTabControl.HeaderLocation = DevExpress.XtraTab.TabHeaderLocation.Bottom;
            this.ResumeLayout(false);
        }
        /// <summary>
        /// Adds page for component tab.
        /// </summary>
        /// <param name="block"></param>
        internal void AddComponentPage(BlockCommandContainer block)
        {
            BlockTabPage page = new BlockTabPage();
            // This reads Length directly, so the block name must not be null here; an empty name
            // gives "NoName".
            if (block.GetBlockName().Length == 0)
            {
                page.Text = "NoName";
            }
            else
            {
                page.Text = block.GetBlockName();
            }
            page.Init(block);
            // The block is appended to the scenario as well as shown, and its new tab becomes the
            // selected one.
            Scenario.AddBlock(block);
            componentTabControl.TabPages.Add(page);
            componentTabControl.SelectedTabPage = page;
        }



        /// <summary>
        /// Removes page for component tab.
        /// </summary>
        /// <param name="blockname"></param>
        internal void RemoveComponentPage(string blockname)
        {
            List<BlockCommandContainer> allBlocks = Scenario.GetBlocks();
            foreach (BlockCommandContainer block in allBlocks)
            {
                // Names are compared after lowercasing, so "Login" and "LOGIN" match; every
                // matching block is passed to RemoveBlock.
                if (block.GetBlockName().ToLower() == blockname.ToLower())
                {
                    RemoveBlock(block);
                }
            }
        }

        #endregion
        #region Tree List GUI
        /// <summary>
        /// Finds the tabpage of the component.
        /// </summary>
        /// <param name="block"></param>
        /// <returns></returns>
        protected XtraTabPage FindTabPage(BlockCommandContainer block)
        {
            // Returns the first tab whose BlockTabPage holds this block, compared with ==, or null
            // when none does.
            foreach (XtraTabPage page in componentTabControl.TabPages)
            {
                if (block == (page as BlockTabPage).GetBlock())
                    return page;
            }
            return null;
        }


        public void RemoveBlock(BlockCommandContainer block)
        {
            XtraTabPage pageToRemove = FindTabPage(block);
            // Without a tab for the block the scenario is left unchanged, so the scenario only
            // loses blocks that had a tab.
            if (pageToRemove != null)
                componentTabControl.TabPages.Remove(pageToRemove);
            else
                return;
            Scenario.RemoveBlock(block);
        }

        internal void SetNameOfComponentTab(BlockCommandContainer block)
        {
            XtraTabPage page = FindTabPage(block);
            // Only a block that has a tab is renamed; the new caption is also passed to the main
            // form's sbgTabControl.
            if (page != null)
            {
                page.Text = block.GetBlockName();

                ScenarioBuilder.Utils.Singleton.s_singleton.GetMainForm().sbgTabControl.updateSelectedTabPageName(page.Text);
            }
        }

        /// <summary>
        /// Gets selected component.
        /// </summary>
        public BlockCommandContainer SelectedComponent
        {
            get
            {
                return SelectedTabPage.GetBlock();
            }
        }
        /// <summary>
        /// Gets selected tab page.
        /// </summary>
        public BlockTabPage SelectedTabPage
        {
            get
            {
                // The cast uses as, so this yields null when nothing is selected or the selected
                // page is not a BlockTabPage.
                return componentTabControl.SelectedTabPage as BlockTabPage;
            }
            set
            {
                componentTabControl.SelectedTabPage = value;
            }
        }

        internal void OnSelecting()
        {
            componentTabControl.ProcessTabSelection(componentTabControl.SelectedTabPage);
        }

        internal void ShowLineNumbers(bool val)
        {
            foreach (BlockTabPage page in componentTabControl.TabPages)
            {
                page.GetScenarioTreeList().ShowLineNumbersInThisTree(val);
            }
        }
        internal void ShowExectime(bool val)
        {
            foreach (BlockTabPage page in componentTabControl.TabPages)
            {
                page.GetScenarioTreeList().ShowExectimeInThisTree(val);
            }
        }
        internal void FocusNodeWithLine(int line)
        {
            foreach (BlockTabPage page in componentTabControl.TabPages)
            {
                // Stops at the first tab whose tree finds the line; that tree gets error colours
                // and its tab is selected, and later tabs are not searched.
                if (page.GetScenarioTreeList().FocusNodeWithLine(line))
                {
                    page.GetScenarioTreeList().SetColorsToError();
                    componentTabControl.SelectedTabPage = page;
                    break;
                }
            }


        }

        internal void SelectTabPage(string tabPageName)
        {
            BlockTabPage page = FindComponentPage(tabPageName);
            if (page != null)
            {
                componentTabControl.SelectedTabPage = page;
            }

        }

        internal BlockTabPage FindComponentPage(string tabPageName)
        {
            foreach (BlockTabPage page in componentTabControl.TabPages)
            {

                // The caption match ignores case here, while FindScenarioTreeList compares
                // captions exactly.
                if (string.Compare(page.Text, tabPageName, true) == 0)
                {
                    return page;
                }
            }
            return null;
        }

        internal void FocusNodeWithCommand(BelmetoCommand command)
        {
            foreach (BlockTabPage page in TabPages)
            {

                // Same first-match search as FocusNodeWithLine, but without error colouring.
                if (page.GetScenarioTreeList().selectCommand(command))
                {
                    componentTabControl.SelectedTabPage = page;
                    break;
                }
            }
        }

        public XtraTabPageCollection TabPages
        {
            get
            {
                return componentTabControl.TabPages;
            }
        }



        internal BelmetoCommand GetCommandWithLine(int line)
        {
            // Returns the command from the first tab, in tab order, whose tree knows the line, or
            // null when no tab does.
            foreach (BlockTabPage page in TabPages)
            {
                BelmetoCommand result = page.GetScenarioTreeList().GetCommandWithLine(line);
                if (result != null)
                    return result;
            }
            return null;
        }

        internal void RefreshDataSource()
        {
            foreach (BlockTabPage page in TabPages)
            {
                page.GetScenarioTreeList().RefreshDataSource();
            }
        }

        internal ScenarioTreeList FindScenarioTreeList(string tabText)
        {
            foreach (BlockTabPage page in TabPages)
            {
                if (page.Text == tabText)
                {
                    return page.GetScenarioTreeList();
                }
            }
            return null;
        }

        internal ScenarioTreeList GetScenarioTreeList()
        {
            // Any exception, such as the one thrown when no tab is selected, is turned into a null
            // result.
            try
            {
                return SelectedTabPage.GetScenarioTreeList();
            }
            catch
            {
                return null;
            }
        }
        #endregion
        #region Do Undo
        /// <summary>
        /// Returns true if all of the tabs are saved.
        /// </summary>
        public bool IsSaved
        {
            get
            {
                // One unsaved tab makes the whole page unsaved; with no tabs the result is true.
                foreach (BlockTabPage page in TabPages)
                {
                    if (!page.DoUndoListOfThisTab.IsSaved)
                        return false;
                }
                return true;
            }
            set
            {
                // Setting the value applies it to every tab's own undo list.
                foreach (BlockTabPage page in TabPages)
                {
                    page.DoUndoListOfThisTab.IsSaved = value;
                }
            }
        }
        #endregion

        #region Save
        internal bool SaveScenario(string filePath)
        {
            // The block order has to come from the tabs before Save writes the file, or a reorder
            // would be lost; the end transactions are renamed as for a plain save.
            UpdateComponentOrder();
            FixEndTransactions();
            WarnIfOnFailureMissing();
            bool result = Scenario.Save(filePath);

            // After the save the page caption becomes the scenario name without folder or
            // extension, whether or not Save returned true.
            Text = Scenario.GetScenarioNameNoPathNoExt();
            return result;
        }

        internal bool SaveScenario()
        {
            // Same preparation as the path overload, but the caption is left as it is.
            UpdateComponentOrder();
            FixEndTransactions();
            WarnIfOnFailureMissing();
            return Scenario.Save();
        }

        /// <summary>
        /// Save As and Save All clear mainForm.IsOnFailureMissingWarningShown, so a scenario without
        /// an On Failure block is pointed out once for them.
        /// </summary>
        private void WarnIfOnFailureMissing()
        {
            mainForm form = Singleton.s_singleton.GetMainForm();
            // The flag lives on the main form, so once the warning is shown it is skipped for
            // every later save until the flag is cleared; the warning never stops the save.
            if (!form.IsOnFailureMissingWarningShown && !Scenario.HasAlreadyOnFailBlock())
            {
                form.IsOnFailureMissingWarningShown = true;
                TopMostMessageBox.Show("The scenario has no On Failure block, so nothing runs when a step fails.", "Save", MessageBoxButtons.OK);
            }
        }

        private void FixEndTransactions()
        {
            FixEndTransactions(Scenario);
        }

        private void FixEndTransactions(IEnumerable<BelmetoCommand> commandList)
        {
            // Pairs begin and end transactions within one command list, and each end copies the
            // name of the most recent unmatched begin. For begin A, begin B, end, end, the first
            // end takes B's name and the second takes A's.
            Stack<TransactionCommand> beginTransactions = new Stack<TransactionCommand>();
            foreach (BelmetoCommand command in commandList)
            {
                if (command.CommandType == "transaction" && command as TransactionCommand != null)
                {
                    TransactionCommand tc = command as TransactionCommand;
                    // The begin flag is tested first, so a command with both flags set counts as a
                    // begin; an end with no open begin keeps its name.
                    if (tc.m_begin.GetValue() == "1")
                        beginTransactions.Push(tc);
                    else if (beginTransactions.Any() && tc.m_end.GetValue() == "1")
                    {
                        TransactionCommand tran = beginTransactions.Pop();
                        tc.m_thename.SetValue(tran.m_thename.GetValue(), true);
                    }
                }
                // Each command is searched as its own list with a fresh stack, so a begin inside a
                // child list is never paired with an end in the parent list.
                FixEndTransactions(command);
            }
        }

        private void UpdateComponentOrder()
        {
            // The list is rebuilt from scratch in the current tab order, so moved or removed tabs
            // are reflected exactly.
            Scenario.ComponentBlocks.Clear();
            foreach (BlockTabPage page in TabPages)
            {
                BlockCommandContainer block = page.GetBlock();
                // The scenario tab holds the scenario container itself, which is not a component
                // block.
                if (block is ScenarioCommandContainer)
                    continue;
                Scenario.ComponentBlocks.Add(block);
            }
        }
        #endregion
    }
}
