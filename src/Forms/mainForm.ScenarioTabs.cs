/*
 * Handles the main form's scenario tabs, reacting to tab switches, closes, saves, deletes and menu
 * commands that act on the open scenarios. Switching tabs drives ActivatePanels, which saves or
 * restores the docking layout through FullLayoutDockSettingsFile and m_dock_config_loaded, then
 * updates the caption and the scenario buttons. Closing goes through CloseScenarioTab, and any
 * path that empties the tab control adds a temporary scenario page back. Preferences are read from
 * the project folder's XML file, and two tree list operations collapse or expand nodes while
 * leaving one chosen node's ancestors untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Xml;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;
using ScenarioBuilder.UI;
using System.IO;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraBars;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList.Nodes;

namespace ScenarioBuilder.Forms
{
    public partial class mainForm : DevExpress.XtraEditors.XtraForm, IMRUClient
    {
        #region "toolbar Restart"

        private void restartAndRestoreLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The save prompt runs before the restart question, so the scenario is handled even if
            // the user then declines.
            AskToSaveCurrentScenarioFirst();
            DialogResult proceedRestart = TopMostMessageBox.Show("Scenario Builder will shut down now.\n Please start from ScenarioBuilder when the application has closed. \n Would you like to continue?", "ScenarioBuilder", MessageBoxButtons.YesNo);

            if (proceedRestart == DialogResult.Yes)
            {
                // Application.Exit returns to this method, so the layout file below is still
                // deleted after an accepted restart.
                Application.Exit();
            }
            else
            {
                // Declining the restart keeps the saved layout.
                return;
            }

            //remove saved layout for new layout
            try
            {
                // Any failure to delete, such as a locked file, is swallowed so shutdown goes
                // ahead.
                File.Delete(FullLayoutDockSettingsFile);
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Returns false when the preference file check fails or anything in reading it throws, and
        /// true once every preference element has been read.
        /// </summary>
        public bool LoadPreferences()
        {
            try
            {
                if (!SBEManager.checkPreferenceFile())
                {
                    return false;
                }

                XmlDocument doc = new XmlDocument();
                doc.Load(FileManager.GetProjectFolder() + @"\preferences.xml");


                XmlNodeList preferences = doc.GetElementsByTagName("preference");


                foreach (XmlNode pref in preferences)
                {
                    // A preference element without a type attribute throws here, which the catch
                    // below turns into the error message and false.
                    switch (pref.Attributes["type"].Value)
                    {
                        case "captureimage":

                            // Enum.Parse is called case-insensitively, so "Default" and "default"
                            // both parse; a name that matches no member throws and ends the whole
                            // load.
                            SBEManager.CaptureImgPref.ImageNameOption =
                                (SBEImageNameOption)System.Enum.Parse(typeof(SBEImageNameOption),
                                                                      pref.Attributes["nameoption"].Value, true);

                            SBEManager.CaptureImgPref.MouseAction =
                                (SBEMouseAction)System.Enum.Parse(typeof(SBEMouseAction),
                                                                  pref.Attributes["mouseaction"].Value, true);

                            break;

                        // Preference types other than captureimage are ignored, so new types in
                        // the file do not stop loading.
                        default:

                            break;
                    }
                }

                return true;
            }
            catch
            {
                MessageBox.Show("Missing preferences.xml. Please contact BELMETOGlobal Support Team. \n Visit us at http://www.nrgglobal.com");
                return false;
            }
        }

        private void scenarioTabControl_SelectedPageChanged(object sender, DevExpress.XtraTab.TabPageChangedEventArgs e)
        {
            // Panels are set up before the caption so both reflect the page that has just come to
            // the front.
            ActivatePanels();
            setFormCaption();
            // The diagram follows the scenario in front.
            if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                sbgTabControl.initTabControl();
            }
        }

        #region docking

        /// <summary>
        /// Only acts when m_layout is 1: on a scenario page the docking panels are shown again, and
        /// on any other page (such as the wizard) they are saved and hidden.
        /// </summary>
        private void ActivatePanels()
        {
            //activate all docking windows (the small layout keeps the panels Relayout gave it)
            if (m_layout == 1 && scenarioTabControl.SelectedTabPage is ScenarioTabPage)
            {
                // dockPanelProperties stands for the whole panel set; if it is already visible,
                // nothing is reloaded.
                if (dockPanelProperties.Visibility != DevExpress.XtraBars.Docking.DockVisibility.Visible)
                {
                    // On the first scenario page a saved layout from an earlier session is used if
                    // one exists, otherwise the built-in default.
                    if (!m_dock_config_loaded) //first time activate all panels
                    {
                        //load back docking layout

                        if (File.Exists(FullLayoutDockSettingsFile))
                        {
                            loadDockingLayout(FullLayoutDockSettingsFile);
                        }
                        else
                        {
                            //load default layout
                            defaultLayout();
                        }

                        m_dock_config_loaded = true;
                    }
                    else //load all again
                    {
                        // Later reloads read the layout that the hiding branch below wrote when
                        // the panels were last put away.
                        loadDockingLayout(FullLayoutDockSettingsFile);
                    }
                }
            }
            else if (m_layout == 1)
            {
                //save docking layout before hiding all
                if (m_dock_config_loaded)
                {
                    if (dockPanelProperties.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible)
                    {
                        // The layout is saved only while the panels are visible, so a hidden state
                        // is never written over the user's arrangement.
                        saveDockingLayout(FullLayoutDockSettingsFile);
                    }

                    // Before the first load there is nothing to save or hide, so the whole branch
                    // is skipped.
                    ShowHideDockPanels(false);
                }
            }


            // Scenario buttons are enabled only while a scenario tab is in front, whatever the
            // layout mode.
            EnableScenarioButtons(scenarioTabControl.SelectedTabPage is ScenarioTabPage);
        }

        #endregion

        private void scenarioTabControl_CloseButtonClick(object sender, EventArgs e)
        {
            // A false result from the save prompt stops the close, leaving the tab open.
            if (!AskToSaveCurrentScenarioFirst())
            {
                return;
            }

            ScenarioTabPage selectedPage = scenarioTabControl.SelectedScenarioPage as ScenarioTabPage;

            
            // The wizard page carries no scenario, so it is closed directly without the scenario
            // cleanup.
            if (IsWizardPageSelected)
            {
                scenarioTabControl.CloseScenario(scenarioTabControl.SelectedTabPage);
                return;
            }

            // A lone temporary scenario stays open, since closing it would only make
            // CloseScenarioTab add another.
            if (1 == scenarioTabControl.ScenarioTabCount && selectedPage.Scenario.IsTemporary)
            {
                return;
            }

            CloseScenarioTab(selectedPage);
        }

        /// <summary>
        /// The scenario is taken from the page before the page is closed, then closed itself; an
        /// empty tab control gets a fresh temporary page.
        /// </summary>
        private void CloseScenarioTab(ScenarioTabPage selectedPage)
        {
            ScenarioCommandContainer scen = selectedPage.Scenario;
            scenarioTabControl.CloseScenario(selectedPage);

            if (scen != null)
            {
                scen.Close();
            }

            int tabCount = scenarioTabControl.ScenarioTabCount;
            if (tabCount == 0)
            {
                AddTemporaryScenarioPage();
            }
        }

        private void showHideCommentsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the shared preference; the new value is then pushed to every open tree by the
            // method below.
            ScenarioBuilder.Utils.Singleton.s_singleton.GetPreferences().ShowCommentedOutItems = !ScenarioBuilder.Utils.Singleton.s_singleton.GetPreferences().ShowCommentedOutItems;

            UpdateShowHideCommentsInScenarios();
        }

        /// <summary>
        /// Visits every block tab of every scenario tab, so hidden blocks also match the current
        /// preference when shown later.
        /// </summary>
        private void UpdateShowHideCommentsInScenarios()
        {
            foreach (XtraTabPage page in scenarioTabControl.TabPages)
            {
                ScenarioTabPage scentab = page as ScenarioTabPage;
                if (scentab != null)
                {
                    foreach (BlockTabPage blockpage in scentab.TabPages)
                    {
                        var treeView = blockpage.GetScenarioTreeList();
                        treeView.ShowHideComments(ScenarioBuilder.Utils.Singleton.s_singleton.GetPreferences().ShowCommentedOutItems);
                    }
                }
            }
        }

        private void saveAllScenariosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveAllScenarios();
        }

        public void SaveAllScenarios()
        {
            SaveAllScenarios(true);
        }

        /// <summary>
        /// Sets IsOnFailureMissingWarningShown to the opposite of doShowOnFailure, so passing false
        /// marks that warning as already shown before any save runs.
        /// </summary>
        public void SaveAllScenarios(bool doShowOnFailure)
        {
            IsOnFailureMissingWarningShown = !doShowOnFailure;

            foreach (XtraTabPage page in scenarioTabControl.TabPages)
            {
                ScenarioTabPage scenTab = page as ScenarioTabPage;
                // Temporary scenarios are skipped, so the untitled page never triggers a save.
                if (null != scenTab && !scenTab.Scenario.IsTemporary)
                {
                    SaveScenario(scenTab);
                }
            }
        }

        private void CloseAllScenarios()
        {
            // Pages are collected into a separate list first because closing them changes the
            // TabPages collection being enumerated.
            List<ScenarioTabPage> tabsToClose = new List<ScenarioTabPage>();

            foreach (XtraTabPage page in scenarioTabControl.TabPages)
            {
                ScenarioTabPage scenTab = page as ScenarioTabPage;

                if (null != scenTab)
                {
                    tabsToClose.Add(scenTab);
                }
            }

            foreach (ScenarioTabPage tab in tabsToClose)
            {
                scenarioTabControl.CloseScenario(tab);
            }

            // Ensures the control never stays empty after everything is closed.
            if (!scenarioTabControl.HasTemporaryPage)
            {
                AddTemporaryScenarioPage();
            }
        }

        #region Update
        public delegate void EnableCheckForUpdatesToolStripMenuItemDelegate(bool doEnable);

        private delegate void ShowNewVerDialogDelegate(string versionDetails);

        private delegate void OpenSBExpressDelegate(bool doCaptureBitmapOnStartup);

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog appears only when HasNewVer finds a newer version in the details read.
            string versionDetails = ReadUpdateDetails();

            if (HasNewVer(versionDetails))
            {
                ShowNewVerDialog(versionDetails);
            }
        }
        #endregion

        #region Find_Similar_Scenario
        public IEnumerable<ScenarioCommandContainer> OpenScenarioList
        {
            get
            {
                // The query runs again on each enumeration, so callers always see the tabs open at
                // that moment.
                return (from s in scenarioTabControl.TabPages.OfType<XtraTabPage>().Where(s => s is ScenarioTabPage) select (s as ScenarioTabPage).Scenario);
            }
        }
        #endregion

        #region Transaction_Copy_Finder
        /// <summary>
        /// Returns the begin transaction that is still open at the focused node, or null when there
        /// is no selected scenario, no focused node, or the node has no parent.
        /// </summary>
        internal BelmetoCommand FindPreviousBeginTransaction()
        {
            if (null == scenarioTabControl.SelectedScenarioPage)
            {
                return null;
            }

            ScenarioCommandContainer scenario = scenarioTabControl.SelectedScenarioPage.Scenario;
            if (null == scenario)
            {
                return null;
            }

            TransactionCommand beginTransaction = null;
            TreeListNode originalNode = GetTreelist().FocusedNode;
            bool isCurrentNodeFound = false; //so we break at current node

            if (null != originalNode)
            {
                TreeListNode parentNode = originalNode.ParentNode;
                if (null != parentNode)
                {
                    // Siblings are walked from the first one up to and including the focused node,
                    // since the break is checked only on the next pass.
                    foreach (TreeListNode node in parentNode.Nodes)
                    {
                        if (isCurrentNodeFound)
                        {
                            break;
                        }

                        if (node == originalNode)
                        {
                            isCurrentNodeFound = true;
                        }

                        // Each TransactionCommand seen replaces the current result, so the last
                        // one before the focus decides. For siblings [begin T1, A, T2 without
                        // begin, focus], T2 clears T1 and null is returned; for [begin T1, A,
                        // focus], T1 is returned.
                        BelmetoCommand nodecmd = (BelmetoCommand)GetTreelist().GetDataRecordByNode(node);
                        if (nodecmd is TransactionCommand)
                        {
                            TransactionCommand trans = nodecmd as TransactionCommand;
                            if (trans.GetAttributeMember("begin").GetValue().Any())
                            {
                                beginTransaction = trans;
                            }
                            else
                            {
                                beginTransaction = null;
                            }
                        }
                    }
                }
            }

            return beginTransaction;
        }
        #endregion

        public bool IsOnFailureMissingWarningShown { get; set; }

        private void convertToScriptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConvertComponentIntoScript();
        }

        private void deleteToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            DeleteSelectedScenario();
        }

        /// <summary>
        /// Copies a non-scenario block into a new scenario by writing it to XML and reading that
        /// XML back; a selected scenario is left alone.
        /// </summary>
        private void ConvertComponentIntoScript()
        {
            BlockCommandContainer block = scenarioTabControl.GetSelectedBlock();
            if (!(block is ScenarioCommandContainer))
            {
                ScenarioCommandContainer newScen = CommandFactory.CreateScenario();
                XmlDocument doc = new XmlDocument();
                // The element is added to the document before toXmlNode fills it, and the finished
                // element is what the new scenario reads from.
                XmlElement scenNode = block.CreateSubNodeForToXml(doc);
                doc.AppendChild(scenNode);
                block.toXmlNode(doc, scenNode);
                newScen.fromXmlNode(scenNode);
                scenarioTabControl.AddScenario(newScen);
                // Marks the current undo list unsaved so the caption shows the pending change.
                DoUndoList.Current.IsSaved = false;
                setFormCaption();
            }
        }

        /// <summary>
        /// Closes the selected scenario's tab and removes its file from disk, then refreshes the
        /// lists that show scenarios.
        /// </summary>
        private void DeleteSelectedScenario()
        {
            if (IsWizardPageSelected)
                return;
              
            ScenarioCommandContainer scen = scenarioTabControl.GetSelectedScenario();
            // The name, used here as the file path, is read before closing, as the tab and its
            // scenario are gone afterwards.
            string scenariofilename = scen.GetScenarioName();
            CloseScenarioTab(scenarioTabControl.SelectedScenarioPage);
            // An untitled scenario has no file to delete.
            if (File.Exists(scenariofilename))
                File.Delete(scenariofilename);
            // Refreshes the navigator and intro page so the deleted file no longer appears.
            ReloadScenarioLists();
        }

        private void ReloadScenarioLists()
        {
            accordionNavigator.PopulateScenarios();
            ReloadIntroPage();
        }

        public bool IsWizardPageSelected
        {
            get
            {
                // The wizard is the only page other than a scenario page, so a mismatch between
                // the two selections means the wizard is in front.
                return (this.scenarioTabControl.SelectedScenarioPage != this.scenarioTabControl.SelectedTabPage);
            }
        }

        public bool IsRecentScenarioLoaded { get; set; }

        private void scenarioResourcesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScenarioResourcesForm resourceForm = new ScenarioResourcesForm(scenarioTabControl.GetSelectedScenario());
            resourceForm.Show();
        }


        #region Operation Extensions
        /// <summary>
        /// Collapses every node it is run on except the ancestors of visibleNode, so that node
        /// stays reachable in the tree.
        /// </summary>
        public class CollapseExceptSpecifiedOperation : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation
        {
            TreeListNode visibleNode;

            public CollapseExceptSpecifiedOperation(TreeListNode visibleNode)
            {
                this.visibleNode = visibleNode;
            }

            public override void Execute(TreeListNode node)
            {
                // HasAsParent is true for nodes above visibleNode, which are left as they are.
                if (!visibleNode.HasAsParent(node))
                {
                    node.Expanded = false;
                }
            }

            public override bool NeedsFullIteration
            {
                get { return false; }
            }
        }

        /// <summary>
        /// Expands every node it is run on except the ancestors of visibleNode, whose expanded
        /// state is left unchanged.
        /// </summary>
        public class ExpandExceptSpecifiedOperation : DevExpress.XtraTreeList.Nodes.Operations.TreeListOperation
        {
            TreeListNode visibleNode;

            public ExpandExceptSpecifiedOperation(TreeListNode visibleNode)
            {
                this.visibleNode = visibleNode;
            }

            public override void Execute(TreeListNode node)
            {
                if (!visibleNode.HasAsParent(node))
                {
                    node.Expanded = true;
                }
            }

            /// <summary>
            /// Returns false, the same setting as the collapse operation above.
            /// </summary>
            public override bool NeedsFullIteration
            {
                get { return false; }
            }
        }
        #endregion
    }
}
