/*
 * Tab strip holding scenario tabs, one per scenario name, next to pages that are not scenarios,
 * such as the help page that AddForm adds. Opening a scenario either selects its existing tab or
 * adds a new one, and opening a non-temporary scenario closes one saved temporary tab. Most block,
 * command and tree-list calls are passed on to SelectedScenarioPage, which falls back to the first
 * scenario tab when a page that is not a scenario is selected. Page changes are time-stamped so
 * that OnMouseClick can tell a click that switched tabs from a click on the tab already shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using ScenarioBuilder.Utils;
using ScenarioBuilder.UI;
using ScenarioBuilder.DataTypes;
using DevExpress.XtraEditors;
using DevExpress.XtraTab.ViewInfo;
using System.Drawing;

namespace ScenarioBuilder.UI
{
    public class ScenarioTabControl : XtraTabControl
    {
        public ScenarioTabControl()
        {
        }

        /// <summary>
        /// Set on every page change; it starts at DateTime.MinValue, so the first click is never
        /// ignored.
        /// </summary>
        private DateTime LastTimePageChanged { get; set; }

        /// <summary>
        /// Handles left clicks only. A click within one second of a page change is ignored, base
        /// handling included. Any other click on the tab that is already selected switches that
        /// scenario's inner view to its "Scenario" tab.
        /// </summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            var totalSeconds = (DateTime.Now - LastTimePageChanged).TotalSeconds;
            if (totalSeconds <= 1.0)
            {
                return;
            }
            var info = CalcHitInfo(e.Location);
            if (info.Page != null &&  SelectedTabPage ==info.Page)
            {
                SelectTabPage(ScenarioTabTitle);
            }
            base.OnMouseClick(e);
        }

        /// <summary>
        /// Records the time before base handling and lets a scenario page prepare itself through
        /// OnSelecting; other pages go straight to the base.
        /// </summary>
        protected override void OnSelectedPageChanged(object sender, ViewInfoTabPageChangedEventArgs e)
        {
            LastTimePageChanged = DateTime.Now;

            if(e.Page != null)
            {
                var scenarioPage = e.Page as ScenarioTabPage;
                if (scenarioPage != null)
                {
                    scenarioPage.OnSelecting();
                }
            }
            base.OnSelectedPageChanged(sender, e);
        }

        /// <summary>
        /// Needs the main form to exist in the singleton, since its menu strip becomes this
        /// control's context menu.
        /// </summary>
        public void Init()
        {
            ContextMenuStrip = Singleton.s_singleton.GetMainForm().tabControlMenuStrip1;
        }

        /// <summary>
        /// Adds a page named "introTabControl" filled by the given control and selects it;
        /// FindIntroPage later treats it as the first page that is not a scenario tab.
        /// </summary>
        internal void AddForm(XtraUserControl xtraForm)
        {
            XtraTabPage tabPage = new XtraTabPage();
            tabPage.Text = "Scenario Builder Help";
           
            xtraForm.Dock = System.Windows.Forms.DockStyle.Fill;
            xtraForm.Location = new System.Drawing.Point(0, 0);
            tabPage.Name = "introTabControl";
            tabPage.Controls.Add(xtraForm);
            this.ResumeLayout(false);
            this.TabPages.Add(tabPage);
            SelectedTabPage = tabPage;
        }

        /// <summary>
        /// Tabs are keyed by GetScenarioName, compared without regard to case, so opening a
        /// scenario twice only reselects its tab, and only when doActivateTab is set. A new tab is
        /// titled with the name without path or extension, or "Scenario" if that is empty.
        /// </summary>
        public void AddScenario(ScenarioCommandContainer scenario, bool doActivateTab)
        {
            var existingTab = FindScenarioTab(scenario.GetScenarioName());
            if (null != existingTab)
            {
                if(doActivateTab)
                {
                    SelectedTabPage = existingTab;
                }
                return;
            }
            var scenarioTab = new ScenarioTabPage();
            scenarioTab.Text = scenario.GetScenarioNameNoPathNoExt();
            if(string.IsNullOrEmpty(scenarioTab.Text))
            {
                scenarioTab.Text = ScenarioTabTitle;
            }
            scenarioTab.Scenario = scenario;
            TabPages.Add(scenarioTab);

            if (doActivateTab)
            {
                SelectedTabPage = scenarioTab;
            }
            else if (SelectedTabPage is ScenarioTabPage && SelectedComponentPage != null)
            {
                DoUndoList.Current = SelectedComponentPage.DoUndoListOfThisTab;
            }            
            // A non-temporary scenario closes a temporary one, but RemoveTemporaryScenario keeps
            // it while it has unsaved changes.
            if (!scenario.IsTemporary)
            {
                RemoveTemporaryScenario();
            }
        }

        /// <summary>
        /// Returns null for a null or empty name. Every scenario tab is expected to hold a
        /// Scenario, since its name is read without a null check.
        /// </summary>
        public ScenarioTabPage FindScenarioTab(String filePath)
        {
            if (String.IsNullOrEmpty(filePath))
            {
                return null;
            }
            foreach (XtraTabPage tabpage in TabPages)
            {
                ScenarioTabPage stp = tabpage as ScenarioTabPage;
                if (null != stp)
                {
                    if (String.Compare(filePath, stp.Scenario.GetScenarioName(), true) == 0)
                    {
                        return stp;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Stops after the first removal, so at most one tab is closed and the loop never goes on
        /// over the changed page collection.
        /// </summary>
        private void RemoveTemporaryScenario()
        {
            foreach (XtraTabPage tabPage in TabPages)
            {
                ScenarioTabPage stp = tabPage as ScenarioTabPage;
                // An untitled scenario with unsaved changes stays.
                if (null != stp && stp.Scenario.IsTemporary && stp.IsSaved)
                {
                    TabPages.Remove(stp);
                    break;
                }
            }
        }

        /// <summary>
        /// Null only when no scenario tab exists; the members below that use it without a check
        /// then throw NullReferenceException.
        /// </summary>
        public ScenarioTabPage SelectedScenarioPage
        {
            get
            {
                if (!(SelectedTabPage is ScenarioTabPage))
                {
                    var count = TabPages.Count;
                    for (int i = 0; i < count; i++)
                    {
                        if (TabPages[i] is ScenarioTabPage)
                        {
                            return TabPages[i] as ScenarioTabPage;
                        }
                    }
                }
                return SelectedTabPage as ScenarioTabPage;
            }
        }

        public ScenarioCommandContainer GetSelectedScenario()
        {
            if(SelectedScenarioPage == null)
            {
                return null;
            }
            return SelectedScenarioPage.Scenario;
        }

        public void AddBlock(BlockCommandContainer block)
        {
            SelectedScenarioPage.AddComponentPage(block);
        }

        public void RemoveBlock(String blockname)
        {
            SelectedScenarioPage.RemoveComponentPage(blockname);
        }
        public void RemoveBlock(BlockCommandContainer block)
        {
            SelectedScenarioPage.RemoveBlock(block);
        }

        public void SetNameOfBlockInTab(BlockCommandContainer block)
        {
            SelectedScenarioPage.SetNameOfComponentTab(block);
        }

        /// <summary>
        /// Both accessors go through SelectedScenarioPage, so they throw when there is no scenario
        /// tab.
        /// </summary>
        public BlockTabPage SelectedComponentPage
        {
            get { return SelectedScenarioPage.SelectedTabPage; }
            set { SelectedScenarioPage.SelectedTabPage = value; }
        }

        public BlockCommandContainer GetSelectedBlock()
        {
            return SelectedScenarioPage.SelectedComponent;
        }

        public void ShowLineNumbers(Boolean val)
        {
            foreach (XtraTabPage tabpage in TabPages)
            {
                ScenarioTabPage stp = tabpage as ScenarioTabPage;
                if (null != stp)
                {
                    stp.ShowLineNumbers(val);
                }
            }
        }

        public void ShowExectime(Boolean val)
        {
            foreach (XtraTabPage tabpage in TabPages)
            {
                ScenarioTabPage stp = tabpage as ScenarioTabPage;
                if (null != stp)
                {
                    stp.ShowExectime(val);
                }
            }
        }

        public void FocusNodeWithLine(int line)
        {
            foreach (XtraTabPage tabpage in TabPages)
            {
                ScenarioTabPage stp = tabpage as ScenarioTabPage;
                if (null != stp)
                {
                    stp.FocusNodeWithLine(line);
                }
            }
        }

        /// <summary>
        /// Lists tab titles, which are names without path or extension, for non-temporary scenarios
        /// only.
        /// </summary>
        public IEnumerable<String> OpenScenarioNames
        {
            get
            {
                var names = new List<String>();
                foreach (XtraTabPage tabpage in TabPages)
                {
                    ScenarioTabPage stp = tabpage as ScenarioTabPage;
                    if (null != stp && stp.Scenario != null && !stp.Scenario.IsTemporary)
                    {
                        names.Add(stp.Text);
                    }
                }
                return names;
            }
        }

        // STC - Scenario Tab Control
        public void SelectTabPage(String tabPageName)
        {
            if(SelectedScenarioPage != null)
                SelectedScenarioPage.SelectTabPage(tabPageName);
        }

        public void FocusNodeWithCommand(BelmetoCommand command)
        {
            SelectedScenarioPage.FocusNodeWithCommand(command);
        }

        public BelmetoCommand GetCommandWithLine(int line)
        {
            return SelectedScenarioPage.GetCommandWithLine(line);
        }

        public void RefreshDataSource()
        {
            SelectedScenarioPage.RefreshDataSource();
        }

        public ScenarioTreeList GetScenarioTreeList(String tabText)
        {
            return SelectedScenarioPage.FindScenarioTreeList(tabText);
        }
        public ScenarioTreeList GetScenarioTreeList()
        {
            if(SelectedScenarioPage == null)
                return null;
            return SelectedScenarioPage.GetScenarioTreeList();
        }

        /// <summary>
        /// Appends a command at the end of the selected block. If that block's last command is
        /// itself a block that accepts it, the command goes inside that block after its last child;
        /// otherwise it goes after the selected block's last command, or first if that block is
        /// empty. Nothing happens when the selected block refuses it. Example: a selected block
        /// ending in a nested block with children X and Y gets the new command after Y.
        /// </summary>
        public void DropitAtLastPosition(BelmetoCommand newcommand)
        {
            var blockcommand = GetSelectedBlock();
            if (!blockcommand.CanAcceptDropFrom(newcommand))
            {
                return;
            }
           
            BelmetoCommand lastCommand = null;
            var count = blockcommand.Count;
            if (count > 0)
            {
                lastCommand = blockcommand[count - 1];
            }
            bool skipdrop = false;
            if (lastCommand != null && lastCommand.GetCommandType().CompareTo("block") == 0)
            {
                if (lastCommand.CanAcceptDropFrom(newcommand))
                {
                    BelmetoCommand subchild = null;
                    if (lastCommand.Count > 0)
                        subchild = lastCommand[lastCommand.Count - 1];
                    GetScenarioTreeList().DropHere(lastCommand, newcommand, subchild);
                    skipdrop = true;
                }
            }

            if (!skipdrop)
                GetScenarioTreeList().DropHere(blockcommand, newcommand, lastCommand);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// When at least two tabs exist and the closing tab is selected, the second-to-last tab is
        /// selected before removal; a null tab is ignored.
        /// </summary>
        internal void CloseScenario(XtraTabPage tabPage)
        {
            if(TabPages.Count >= 2)
            {
                if(SelectedTabPage == tabPage) 
                {
                    SelectedTabPage = TabPages[TabPages.Count - 2];
                }
            }
            if (tabPage != null)
            {
                TabPages.Remove(tabPage);
            }
        }

        /// <summary>
        /// Selects the matching tab if found and returns whether one exists.
        /// </summary>
        internal bool SelectScenarioPage(string filePath)
        {
            var st = FindScenarioTab(filePath);
            if (null != st)
            {
                SelectedTabPage = st;
            }
            return null != st;
        }

        internal void AddScenario(ScenarioCommandContainer scenario)
        {
            AddScenario(scenario, true);
        }

        /// <summary>
        /// Fallback title for unnamed scenario tabs, and the name of the inner tab that
        /// OnMouseClick selects.
        /// </summary>
        public string ScenarioTabTitle
        {
            get
            {
                return "Scenario";
            }
        }

        public int ScenarioTabCount
        { 
            get
            {
                return TabPages.Where(t => t is ScenarioTabPage).Count();
            }
        }


        public Boolean IsIntroTabShown
        {
            get
            {
                return null != FindIntroPage();
            }
        }

        /// <summary>
        /// Takes the first page that is not a scenario tab, whatever its name, so IsIntroTabShown
        /// and CloseIntroPage treat any such page as the help page.
        /// </summary>
        private XtraTabPage FindIntroPage()
        {
            var nonScenarioPages = TabPages.Where(t => !(t is ScenarioTabPage));
            return nonScenarioPages.FirstOrDefault();
        }

        internal void CloseIntroPage()
        {
            var page = FindIntroPage();
            if (null != page)
            {
                TabPages.Remove(page);
            }
        }

        /// <summary>
        /// True if any scenario tab holds a temporary scenario, saved or not.
        /// </summary>
        public Boolean HasTemporaryPage 
        {
            get
            {
                foreach (XtraTabPage tabPage in TabPages)
                {
                    ScenarioTabPage stp = tabPage as ScenarioTabPage;
                    if (null != stp)
                    {
                        if (stp.Scenario != null && stp.Scenario.IsTemporary)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
        }
    }
}
