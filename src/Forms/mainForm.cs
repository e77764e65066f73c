/*
 * Builds the main window of the scenario editor and sends its menu, toolbar, tray and system-menu
 * commands to the open scenarios. Each scenario lives in a ScenarioTabControl page: one page per
 * opened file, a temporary empty page, and a help page when its HTML exists. Loading, saving and
 * the save prompts work on the page in front or on a given page, and each file opened or saved
 * goes into the recent-files list. Find and replace, the clipboard, moving steps and commenting
 * all act on the step tree of the page in front (GetTreelist). Docking has a full layout and an
 * Actions-only layout, each with its own XML file and window bounds, and Relayout swaps between
 * them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.SBGraphical;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    public partial class mainForm : DevExpress.XtraEditors.XtraForm, IMRUClient
    {
        #region PInvoke

        [System.Runtime.InteropServices.DllImport("scenariobuilder.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void detrv(string intext, System.Text.StringBuilder outtext, System.Text.StringBuilder expirydate);

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr GetDesktopWindow();

        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

  
        #region Data members

        /// <summary>
        /// System-menu command ids compared with the WParam of a WM_SYSCOMMAND message in WndProc.
        /// They must match the ids used when the two entries are added to the system menu, and they
        /// lie well below the system's own SC_ range.
        /// </summary>
        const int m_AboutID = 256;
        const int m_ResetID = 257;

        private IContainer components;
        private TreeListColumn col1;
        private TreeListColumn col2;
        public ContextMenuStrip scenarioTreeListMenuStrip;
        private ContextMenuStrip contextMenuTreeListNavigator;
        public ToolStripMenuItem quickAddToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveScenarioToolStripMenuItem;
        private ToolStripMenuItem saveScenarioAsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem recentFilesToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem runToolStripMenuItem1;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem playToolStripMenuItem;
        private ToolStripMenuItem stopToolStripMenuItem;
        private ToolStripMenuItem helpContentsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripMenuItem aboutScenarioBuilderToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripButtonRemove;
        private ToolStripButton toolStripButtonFolderOpen;
        private ToolStripButton toolStripButtonPlay;
        private ToolStripButton toolStripButtonPlaySteps;
        private ToolStripButton toolStripButtonSave;
        private ToolStripButton toolStripButtonSend;
        private ToolStripButton toolStripButtonStop;
        private ToolStripSeparator toolStripSeparator8;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripMenuItem playFromPositionToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private TreeListColumn col0;
        public Timer timerAwPlayer;
        public ContextMenuStrip contextMenuStripScreenshot;
        private ToolStripMenuItem loadToolStripMenuItem;
        private ToolStripMenuItem screenshotToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem showToolStripMenuItem;
        private ToolTipController toolTipControllerNavigationTree;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripMenuItem moveLeftToolStripMenuItem;
        private ToolStripMenuItem moveRightToolStripMenuItem;
        private ToolStripMenuItem addToFavoritesToolStripMenuItem;
        private ToolStripMenuItem removeToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripSeparator toolStripSeparator11;
        public ToolStripMenuItem removeToolStripMenuItem2;
        private ToolStripButton toolStripButtonCut;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripButton toolStripButtonMoveLeft;
        private ToolStripButton toolStripButtonMoveRight;
        private ToolStripButton toolStripButtonAddToFavorites;
        private ToolStripMenuItem toolStripMenuItemPlayToTheEnd;
        private ToolStripButton toolStripButtonPlayToTheEnd;
        private ToolStripMenuItem playToToolStripMenuItem;
        private ToolStripMenuItem playStepsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripButton toolStripButtonDown;
        private ToolStripButton toolStripButtonUp;
        private ToolStripButton toolStripButtonUndo;
        private ToolStripButton toolStripButtonRedo;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem optionsToolStripMenuItem;
        public Timer timerInterrupt;
        public ContextMenuStrip tabControlMenuStrip1;
        private ToolStripMenuItem removeBlockToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem optionsToolStripMenuItem1;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripMenuItem toolStripMenuItem1;
        private ToolStripMenuItem commentToolStripMenuItem;
        private ToolStripMenuItem uncommentToolStripMenuItem;
        private DockManager dockManager1;
        private DockPanel dockPanelActions;
        private ControlContainer dockPanel1_Container;
        private TreeListColumn treeListColumn1;
        public DockPanel dockPanelProperties;
        private ControlContainer dockPanel2_Container;
        private DockPanel dockPanelDescription;
        private ControlContainer dockPanel3_Container;
        private LabelControl richTextBox1;
        private ToolStripMenuItem toolStripMenuItem2;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripMenuItem redoToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem moveDownToolStripMenuItem;
        private ToolStripMenuItem moveUpToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem1;
        private ToolStripMenuItem pasteToolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripMenuItem moveLeftEToolStripMenuItem;
        private ToolStripMenuItem moveRightEToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem5;
        private ToolStripMenuItem searchToolStripMenuItem;
        private BarAndDockingController barAndDockingController1;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStripTray;
        private ToolStripMenuItem resetLayoutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem switchLayoutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem exitToolStripMenuItem1;
        private ToolStripMenuItem viewStripMenuItem;
        private ToolStripMenuItem actionsTreeToolStripMenuItem;
        private ToolStripMenuItem propertiesWindowToolStripMenuItem;
        private ToolStripMenuItem descriptionWindowToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem switchToDefaultLayoutToolStripMenuItem;
        private ToolStripMenuItem clipboardToolStripMenuItem;
        private DockPanel dockPanelClipboard;
        private ControlContainer controlContainer1;
        private ListView listViewClipboard;
        private ImageList imageListClipboard;
        private ToolStripSeparator toolStripMenuItem9;
        private ToolStripMenuItem clearClipboardtoolStripMenuItem;
        public DockPanel dockPanelScenario;
        public ControlContainer controlContainer2;
        private ToolStripMenuItem scenarioWindowtoolStripMenuItem;
        private ToolStripMenuItem mnuSampleScenarios;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripButton toolStripButtonSBExpress;

        public ScenarioTabControl scenarioTabControl;

        public TreeListNavigator treeListNavigator;
        public MyPropertyGridControl propertyGridControl1;
        public SBGTabControl sbgTabControl;
        private ToolStripMenuItem scenarioToolStripMenuItem;
        private ToolStripMenuItem projectToolStripMenuItem;
        public ToolStripMenuItem switchToProjectToolStripMenuItem;
        private ToolStripMenuItem playToolStripMenuItem1;
        private ToolStripMenuItem windowBrowserToolStripMenuItem;
        private ToolStripMenuItem componentManagerToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripButton toolStripButtonText;
        private ToolStripButton toolStripButtonGraphical;
        public AccordionNavigator accordionNavigator;

        #endregion

        #region Data members

        private ToolStripButton toolStripButton1;
        private DockPanel panelContainer2;
        private ToolStripSeparator toolStripSeparator19;
        private ToolStripSeparator toolStripSeparator18;
        private ToolStripSeparator toolStripSeparator20;
        private ToolStripSeparator toolStripSeparator21;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparator28;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripButton newCSVtoolStripButton;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripMenuItem sendToolStripMenuItem;
        private ToolStripButton infoButton;
        private ToolStripButton ExecutionReportToolStripButton;
        private ToolStripMenuItem contrastToolStripMenuItem;
        private ToolStripButton ExpandNodesToolStripButton;
        private ToolStripButton CollapseNodeToolStripButton;
        private ToolStripMenuItem restartAndRestoreLayoutToolStripMenuItem;
        private DockPanel panelContainer3;
        private DockPanel panelContainer1;
        private ToolStripMenuItem scenarioRecorderToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripSeparator toolStripSeparator23;
        private ToolStripMenuItem showHideCommentsToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem toolStripMenuSelectSimilar;
        private ToolStripMenuItem saveAllScenariosToolStripMenuItem;
        private ToolStripButton saveAllButton;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem chooseVariableToolStripMenuItem;
        private ToolStripMenuItem stopPlayingMenuItem;
        private ToolStripSeparator toolStripSeparator24;
        private ToolStripMenuItem scenarioToolStripMenuItem1;
        private ToolStripMenuItem convertToScriptToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem2;
        private ToolStripMenuItem scenarioResourcesToolStripMenuItem;
        private ToolStripMenuItem imageRetakeToolStripMenuItem;
        private ToolStripMenuItem toolStripPlayWithRetake;
        private ToolStripMenuItem toolStripPlayFromPosWithRetake;
        private ToolStripMenuItem toolStripPlaySelStepsWithRetake;
        private bool m_dock_config_loaded = false;
        public ScenarioBuilder.DataTypes.BelmetoCommand sbePrevCommand = null;
        /// <summary>
        /// Per-component change flag keyed by component (block) name.
        /// generateChangedDefineComponents replaces the whole dictionary, so any flag set before
        /// that is lost.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> isComponentChanged = new System.Collections.Generic.Dictionary<string, bool>();
        /// <summary>
        /// Filled in the constructor with every 16-pixel PNG icon, each keyed by its file name.
        /// </summary>
        public ImageList imageListSmall;
        public ImageList imageListLarge;
        /// <summary>
        /// Dock layout of the full layout. It is saved whenever the full layout is left and loaded
        /// again when Relayout returns to it.
        /// </summary>
        string FullLayoutDockSettingsFile = CommonData.configFolder + "ApplicationLayout.xml";
        /// <summary>
        /// Dock layout of the small layout (only the Actions panel), kept apart from the full one.
        /// </summary>
        string MinLayoutDockSettingsFile = CommonData.configFolder + "MinimalLayout.xml";
        SystemMenu m_SystemMenu;

        /// <summary>
        /// Set to this instance at the start of the constructor, so static code can reach the
        /// window.
        /// </summary>
        public static System.Windows.Forms.Form MainForm;

        public ScenarioBuilder.Utils.IniReader vrFile;
        public ScenarioBuilder.Utils.IniReader m_scenarioBuilderIni;


        SplashScreen.frmSplash m_splash = null;
        public MRUManager mruManager;

        public XmlForm m_xmlForm;

        /// <summary>
        /// The view currently hosted in controlContainer2, set by ShowScenarioView. ReloadDiagram
        /// and accordionNavigator_CommandClicked read it to decide whether the diagram must be
        /// rebuilt.
        /// </summary>
        public DataTypes.ScenarioLayoutView m_scenariolayoutview;

        private long m_ticks = 0;

        public bool m_displayFormOnlyOnError = false;
        public bool m_pressTheButton = false;

        private ScenarioBuilder.UI.TabControlReorderer scenarioTabControlReorderer;
        /// <summary>
        /// The global hot keys last read by ReadHotkeys, kept as a materialised list.
        /// </summary>
        private IEnumerable<ScenarioBuilder.DataTypes.SBEKey> hotKeyList;

        private FormWindowState lastWindowState; //The window was maximized or normal

        public RetakeBitmapForm retakeBitmapForm;
        private bool doCaptureBitmapOnStartup;

        /// <summary>
        /// Runs the external player; created with the form.
        /// </summary>
        public Awplayer awPlayer;

        /// <summary>
        /// The caption without the playing mark, restored when the player stops.
        /// </summary>
        public string m_baseText = "ScenarioBuilder";

        /// <summary>
        /// 1 is the full layout with every panel; 2 is the small layout that shows only the
        /// Actions panel. The window bounds of the layout not shown are kept in m_size1 and
        /// m_location1 (full) or m_layout2Size and m_layout2Location (small).
        /// </summary>
        public int m_layout = 1;
        public Size m_size1;
        public Point m_location1;
        public Size m_layout2Size;
        public Point m_layout2Location;

        /// <summary>
        /// One registration per global hot key read by ReadHotkeys; disposing one unregisters it.
        /// </summary>
        private List<KeyboardHook> m_hotkeys = new List<KeyboardHook>();

        #endregion

        #region Construction

        /// <summary>
        /// Creates the window and sets up what the rest of the form reads: the ini files, the
        /// projects folder, the player, the recent files, the tabs, the preferences and the hot keys.
        /// FileManager.s_initialCurrentPath must be set before.
        /// </summary>
        public mainForm()
        {
            // Registered before anything else, so any code that reaches the form through Singleton
            // or MainForm from here on finds it.
            Singleton.s_singleton.SetMainForm(this);
            MainForm = this;

            InitializeComponent();

            m_scenarioBuilderIni = new IniReader();
            // Both ini files are read from the start-up folder, not from the project folder.
            m_scenarioBuilderIni.Init(FileManager.s_initialCurrentPath + "ScenarioBuilder.ini");
            vrFile = new IniReader();
            vrFile.Init(FileManager.s_initialCurrentPath + "version.ini");
            // An empty or missing projectfolder value leaves the project folder unchanged.
            if (m_scenarioBuilderIni.GetValue("projectfolder").Length > 0)
            {
                FileManager.SetProjectFolder(m_scenarioBuilderIni.GetValue("projectfolder"));
            }

            // The command icons, keyed by file name ("<icon>.png"), for the trees, the clipboard
            // list and the property grid buttons.
            foreach (string file in FileManager.GetFiles(Path.Combine(FileManager.s_initialCurrentPath, "Resources", "Images", "16"), "*.png"))
            {
                // The same Image object is added to both lists under the same key, so the tree and
                // the Clipboard panel can look up an icon by one name.
                Image image = Image.FromFile(file);
                imageListSmall.Images.Add(Path.GetFileName(file), image);
                imageListClipboard.Images.Add(Path.GetFileName(file), image);
            }

            awPlayer = new Awplayer();
            mruManager = new MRUManager(recentFilesToolStripMenuItem, this);
            // This runs after the ini's project folder has been applied, so the recent-files
            // dialog starts in that project's scenario folder.
            mruManager.CurrentDir = ProjectManager.sManager.GetScenarioFolder();
            m_scenariolayoutview = ScenarioLayoutView.Editor;
            // Bounds of both layouts come from the saved user settings. Relayout only applies the
            // small layout's bounds when they are not empty.
            m_size1 = Properties.Settings.Default.Size;
            m_location1 = Properties.Settings.Default.Location;
            m_layout2Size = Properties.Settings.Default.Layout2Size;
            m_layout2Location = Properties.Settings.Default.Layout2Location;

            // Hands the property grid the label in which it shows help for the selected property.
            propertyGridControl1.helpLabel = richTextBox1;
            scenarioTabControl.Init();
            scenarioTabControlReorderer = new TabControlReorderer(scenarioTabControl);
            accordionNavigator.PopulateScenarios();
            accordionNavigator.PopulateComponents();

            // The scenario page comes in front of the help page; its panels appear when the
            // window loads (mainForm_Load).
            AddIntroTab();
            AddTemporaryScenarioPage();

            LoadPreferences();
            ReadHotkeys();
            // The timer starts last, once the tabs, preferences and hot keys exist.
            timerInterrupt.Enabled = true;
        }

        /// <summary>
        /// Handles the two entries added to the system menu in mainForm_Load.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Only WM_SYSCOMMAND messages are checked. Every other message, and any other system
            // command, falls through to the base handler.
            if (m.Msg == (int)WindowMessages.wmSysCommand)
            {
                switch (m.WParam.ToInt32())
                {
                    // Returning here skips base.WndProc, so Windows does no default handling for
                    // this custom id.
                    case m_AboutID:
                        About_Click();
                        return;
                    case m_ResetID:
                        switchToDefaultLayoutToolStripMenuItem_Click(this, EventArgs.Empty);
                        return;
                }
            }
            // Everything that is not one of the two custom entries gets normal window handling.
            base.WndProc(ref m);
        }

        #endregion

        #region Scenarios

        /// <summary>
        /// Opens a new, not yet saved scenario in its own tab: the given one, or an empty one.
        /// </summary>
        public void NewScenario(ScenarioCommandContainer scenario)
        {
            // A null argument means "new empty scenario"; a given scenario is shown as it is.
            if (scenario == null)
            {
                scenario = CommandFactory.CreateScenario();
            }
            scenarioTabControl.AddScenario(scenario);
            setFormCaption();
        }

        /// <summary>
        /// Adds the empty scenario page that stands in while no scenario is open; opening or
        /// creating a real scenario replaces it.
        /// </summary>
        public void AddTemporaryScenarioPage()
        {
            scenarioTabControl.AddScenario(CommandFactory.CreateScenario());
        }

        /// <summary>
        /// Asks for a scenario file of the working project and opens it.
        /// </summary>
        public void LoadScenario()
        {
            OpenScenarioFrom(ProjectManager.sManager.GetScenarioFolder(), "Open Scenario");
        }

        private void OpenScenarioFrom(string folder, string title)
        {
            // Only .xml and .awf files are offered, starting in the given folder.
            LoadFile dialog = new LoadFile(folder, new List<string> { ".xml", ".awf" }, title);
            dialog.loadFiles();
            dialog.ShowDialog();
            // isApply is false when the dialog was closed without a choice, and then nothing is
            // opened.
            if (dialog.isApply)
            {
                LoadScenario(dialog.textSelectedFile);
            }
        }

        /// <summary>
        /// Opens the scenario file in a tab, or brings its tab to the front when it is already open.
        /// </summary>
        public void LoadScenario(string fileName)
        {
            // SelectScenarioPage returns true when a page for this file is already open and brings
            // it to the front. The file is then not read again, so any unsaved edits in that page
            // stay.
            if (!scenarioTabControl.SelectScenarioPage(fileName))
            {
                ScenarioCommandContainer scenario = CommandFactory.CreateScenario();
                try
                {
                    scenario.Load(fileName, false);
                }
                catch (Exception ex)
                {
                    // A file that fails to load gets no tab and returns before mruManager.Add, so
                    // it is not put into the recent list.
                    TopMostMessageBox.Show("Could not open " + fileName + "\n\n" + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                scenarioTabControl.AddScenario(scenario);
            }
            // Both a newly opened file and an already open one move to the top of the recent list.
            mruManager.Add(fileName);
            setFormCaption();
        }

        public void OpenMRUFile(string fileName)
        {
            LoadScenario(fileName);
        }

        public void SaveScenario()
        {
            SaveScenario(scenarioTabControl.SelectedScenarioPage);
        }

        /// <summary>
        /// Saves the scenario of the page to its file; a scenario without a file is saved as.
        /// </summary>
        public void SaveScenario(ScenarioTabPage page)
        {
            // Commits the value still being edited in the property grid, so it is part of what
            // gets saved.
            propertyGridControl1.PostEditor();
            // A scenario that has never had a file gets the save-as dialog instead, with an empty
            // suggested name and only .xml offered.
            if (page.Scenario.IsTemporary)
            {
                SaveScenarioAs(page, "", new List<string> { ".xml" });
                return;
            }
            // When SaveScenario returns false the page keeps its unsaved state, but the caption is
            // still refreshed below.
            if (page.SaveScenario())
            {
                page.IsSaved = true;
                // After a successful save the component list is rebuilt as well, because the saved
                // file may add or change components.
                mruManager.Add(page.Scenario.GetScenarioName());
                accordionNavigator.PopulateComponents();
            }
            setFormCaption();
        }

        /// <summary>
        /// Offers to save the scenario in front when it has changes. False means the user cancelled.
        /// </summary>
        public bool AskToSaveCurrentScenarioFirst()
        {
            return AskToSaveScenarioFirst(scenarioTabControl.SelectedScenarioPage);
        }

        /// <summary>
        /// Offers to save each open scenario that has changes. False means the user cancelled.
        /// </summary>
        public bool AskToSaveAllScenariosFirst()
        {
            // ToList takes a snapshot, because saving pages and bringing them to the front can
            // change TabPages during the loop. OfType skips the help page. The loop stops at the
            // first Cancel, and later pages are not asked.
            foreach (ScenarioTabPage page in scenarioTabControl.TabPages.OfType<ScenarioTabPage>().ToList())
            {
                if (!AskToSaveScenarioFirst(page))
                {
                    return false;
                }
            }
            return true;
        }

        private bool AskToSaveScenarioFirst(ScenarioTabPage page)
        {
            if (page == null || page.IsSaved)
            {
                return true;
            }
            // The page is brought to the front, so the user can see which scenario the question is
            // about.
            scenarioTabControl.SelectedTabPage = page;
            DialogResult answer = TopMostMessageBox.Show("Do you want to save the changes to " + page.Text + "?", "ScenarioBuilder", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (answer == DialogResult.Yes)
            {
                SaveScenario(page);
                // A Yes answer counts as done only if the save really happened. A save-as dialog
                // closed without saving leaves IsSaved false, and this returns false just as
                // Cancel does.
                return page.IsSaved;
            }
            // No returns true and lets the caller go on without saving; Cancel returns false.
            return answer == DialogResult.No;
        }

        /// <summary>
        /// The help page: the install's HTML start page, or "" when it is not installed.
        /// </summary>
        public string getHTMLHelpPath()
        {
            // The page is looked for at <start-up folder>/Resources/Actions/html/index.html.
            string path = Path.Combine(FileManager.s_initialCurrentPath, "Resources", "Actions", "html", "index.html");
            return File.Exists(path) ? path : "";
        }

        /// <summary>
        /// Adds the "Scenario Builder Help" page showing getHTMLHelpPath, when there is one.
        /// </summary>
        public void AddIntroTab()
        {
            string path = getHTMLHelpPath();
            if (path.Length == 0)
            {
                return;
            }
            // Drawn as formatted text, as the action help is, once the page is shown.
            RichTextBox browser = new RichTextBox();
            browser.Dock = DockStyle.Fill;
            browser.ReadOnly = true;
            browser.BorderStyle = BorderStyle.None;
            browser.BackColor = Color.White;
            XtraUserControl page = new XtraUserControl();
            // The file is read and rendered on the control's Load, which happens when the page is
            // first shown, not when the tab is added.
            page.Load += (sender, e) => ScenarioBuilder.Forms.HTML.HtmlDisplay.ShowHtml(browser, File.ReadAllText(path));
            page.Controls.Add(browser);
            scenarioTabControl.AddForm(page);
        }

        /// <summary>
        /// Commands that need a scenario page are off while another page (the help) is in front.
        /// </summary>
        public void EnableScenarioButtons(bool enable)
        {
            // One list drives both states, so a button and its menu entry cannot get out of step.
            foreach (ToolStripItem item in new ToolStripItem[] { toolStripButtonSave, saveAllButton, toolStripButtonPlay, toolStripButtonPlaySteps,
                toolStripButtonPlayToTheEnd, toolStripButtonSend, newCSVtoolStripButton, ExpandNodesToolStripButton, CollapseNodeToolStripButton,
                saveScenarioToolStripMenuItem, saveScenarioAsToolStripMenuItem, toolStripMenuItem1, saveAllScenariosToolStripMenuItem,
                sendToolStripMenuItem, runToolStripMenuItem1, toolStripMenuItem2, scenarioToolStripMenuItem1 })
            {
                item.Enabled = enable;
            }
        }

        public void SetAsPlaying()
        {
            SetPlayingState(true);
        }

        public void SetAsStopped()
        {
            SetPlayingState(false);
        }

        private void SetPlayingState(bool playing)
        {
            // The play commands and the image retake command are off while a scenario plays, and
            // the three stop items are on; SetAsStopped reverses all of them.
            foreach (ToolStripItem item in new ToolStripItem[] { toolStripButtonPlay, toolStripButtonPlaySteps, toolStripButtonPlayToTheEnd,
                playToolStripMenuItem1, playToolStripMenuItem, playToToolStripMenuItem, playStepsToolStripMenuItem,
                toolStripMenuItemPlayToTheEnd, playFromPositionToolStripMenuItem, imageRetakeToolStripMenuItem })
            {
                item.Enabled = !playing;
            }
            toolStripButtonStop.Enabled = playing;
            stopToolStripMenuItem.Enabled = playing;
            stopPlayingMenuItem.Enabled = playing;
        }

        #endregion

        #region Find and replace

        /// <summary>
        /// Focuses the next step of the tab in front whose action name or a member value holds
        /// the text, starting after the focused step and wrapping round.
        /// </summary>
        public void Search(string text, bool matchCase, bool wholeWord, frmSearch form)
        {
            // The pattern is built once per call and used for the action name and for every member
            // value.
            Regex pattern = SearchPattern(text, matchCase, wholeWord);
            List<BelmetoCommand> commands = new List<BelmetoCommand>();
            scenarioTabControl.GetSelectedScenario().GetAllCommands(commands, scenarioTabControl.GetSelectedBlock());
            // The search starts after the focused step. With no focused node, or a focused record
            // that is not in the list, IndexOf gives -1 and the search starts at index 0.
            int start = GetTreelist().FocusedNode == null ? -1 : commands.IndexOf((BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode));
            // i runs from 1 to Count, so each step is visited once and the focused one comes last.
            // Example: 5 steps with the focus at index 2 visits 3, 4, 0, 1, 2. An empty list skips
            // the loop, which also avoids a modulo by zero.
            for (int i = 1; i <= commands.Count; i++)
            {
                BelmetoCommand command = commands[(start + i) % commands.Count];
                if (pattern.IsMatch(command.GetDisplayName()) || command.GetAllCommandMembers().Any(m => pattern.IsMatch(m.GetValue())))
                {
                    // The selection is cleared first, so afterwards only the found step is
                    // selected and Replace acts on it.
                    GetTreelist().Selection.Clear();
                    GetTreelist().selectCommand(command);
                    form.EnableReplace();
                    return;
                }
            }
            // With no match, Replace is switched off in the search form, because there is no step
            // for it to act on.
            form.DisableReplace();
            TopMostMessageBox.Show("Cannot find \"" + text + "\"", "Find", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Replaces the text in the member values of the focused step (one undo entry per member),
        /// then finds the next step.
        /// </summary>
        public void Replace(string text, string replacement, bool matchCase, bool wholeWord, frmSearch form)
        {
            Regex pattern = SearchPattern(text, matchCase, wholeWord);
            // Only the focused step is changed. Without a focused step, this just searches for the
            // next match.
            if (GetTreelist().FocusedNode != null)
            {
                BelmetoCommand command = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode);
                foreach (CommandMember member in command.GetAllCommandMembers().Where(m => pattern.IsMatch(m.GetValue())))
                {
                    // Regex.Replace swaps every match in the member's value, not only the first
                    // one.
                    member.SetValue(pattern.Replace(member.GetValue(), replacement), true);
                }
                // Redraws the grid so it shows the new values of the step it is displaying.
                propertyGridControl1.RedrawGrid();
            }
            // Moves on to the next match, the way a Replace button usually does.
            Search(text, matchCase, wholeWord, form);
        }

        private static Regex SearchPattern(string text, bool matchCase, bool wholeWord)
        {
            // Regex.Escape makes the text match literally, so characters like "." or "(" have no
            // special meaning. With whole word, \b is added at both ends, so "ab" matches in "x ab
            // y" but not in "abc".
            string pattern = wholeWord ? @"\b" + Regex.Escape(text) + @"\b" : Regex.Escape(text);
            return new Regex(pattern, matchCase ? RegexOptions.None : RegexOptions.IgnoreCase);
        }

        private void searchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new frmSearch().Show(this);
        }

        #endregion

        #region Clipboard and step editing

        public void doCopy()
        {
            // The tree keeps its own clipboard; the Clipboard panel is refreshed from it right
            // after.
            GetTreelist().Copy();
            reloadClipboardListView();
        }

        /// <summary>
        /// Lists the steps on the tree clipboard in the Clipboard panel.
        /// </summary>
        public void reloadClipboardListView()
        {
            listViewClipboard.Items.Clear();
            foreach (BelmetoCommand command in GetTreelist().Clipboard)
            {
                // The icon is looked up first as "<icon>.png", then as "<icon>16.png". When
                // neither key exists, the item simply shows no image.
                string icon = imageListClipboard.Images.ContainsKey(command.GetIconName() + ".png") ? command.GetIconName() + ".png" : command.GetIconName() + "16.png";
                // Each item shows the display name and the description, separated by two spaces.
                listViewClipboard.Items.Add(command.GetDisplayName() + "  " + command.GetDescription(), icon);
            }
        }

        private void clearClipboardtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().Clipboard.Clear();
            reloadClipboardListView();
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Undo and redo act on the current undo list; only the graphical view needs an
            // explicit redraw afterwards.
            DoUndoList.Current.Undo();
            ReloadDiagram();
        }

        private void redoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DoUndoList.Current.Redo();
            ReloadDiagram();
        }

        /// <summary>
        /// Redraws the diagram of the component in front after its steps changed.
        /// </summary>
        private void ReloadDiagram()
        {
            // In the text view nothing is done here.
            if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                sbgTabControl.reloadSBGItems(Singleton.s_singleton.GetSelectedScenarioTreeList());
            }
        }

        /// <summary>
        /// Moves the focused step above its previous sibling (the mirror of toolStripButtonDown_Click).
        /// </summary>
        private void toolStripButtonUp_Click(object sender, EventArgs e)
        {
            TreeListNode node = GetTreelist().FocusedNode;
            // A root node has no parent to move within, so nothing happens.
            if (node == null || node.ParentNode == null)
            {
                return;
            }
            BelmetoCommand parentCommand = (BelmetoCommand)GetTreelist().GetDataRecordByNode(node.ParentNode);
            BelmetoCommand commandFrom = (BelmetoCommand)GetTreelist().GetDataRecordByNode(node);
            BelmetoCommand previous = commandFrom.GetPreviousSibling();
            // DropHere puts the step after the anchor (the step before the previous one); no
            // anchor puts it first.
            if (previous != null && parentCommand.CanAcceptDropFrom(commandFrom))
            {
                // Example with siblings A, B, C: focusing C gives previous B and anchor A, so the
                // order becomes A, C, B. Focusing B gives previous A and no anchor, so the order
                // becomes B, A, C. Focusing A finds no previous step and nothing moves.
                GetTreelist().DropHere(parentCommand, commandFrom, previous.GetPreviousSibling());
            }
            ReloadDiagram();
        }

        /// <summary>
        /// The selection is copied with ToList before the loop, so the flags are set on a fixed set
        /// of nodes.
        /// </summary>
        private void commentToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // One handler for both items: Comment out sets the flag, Uncomment clears it.
            foreach (TreeListNode node in GetTreelist().Selection.ToList())
            {
                ((BelmetoCommand)GetTreelist().GetDataRecordByNode(node)).SetCommentedOut(sender == commentToolStripMenuItem);
            }
        }

        private void ExpandNodesToolStripButton_Click(object sender, EventArgs e)
        {
            if (GetTreelist().FocusedNode != null)
            {
                // Runs the operation over every node of the tree, with the focused node passed in.
                // Without a focused node nothing happens.
                GetTreelist().NodesIterator.DoOperation(new ExpandExceptSpecifiedOperation(GetTreelist().FocusedNode));
            }
        }

        private void CollapseNodeToolStripButton_Click(object sender, EventArgs e)
        {
            if (GetTreelist().FocusedNode != null)
            {
                GetTreelist().NodesIterator.DoOperation(new CollapseExceptSpecifiedOperation(GetTreelist().FocusedNode));
            }
        }

        private void newCSVtoolStripButton_Click(object sender, EventArgs e)
        {
            // Offers to save the scenario in front first. The NewCSV dialog is then given that
            // scenario's name without folder or extension.
            AskToSaveCurrentScenarioFirst();
            new NewCSV(scenarioTabControl.GetSelectedScenario().GetScenarioNameNoPathNoExt()).ShowDialog();
        }

        private void ExecutionReportToolStripButton_Click(object sender, EventArgs e)
        {
            // The report form is shown modally, and only if one has been created and not yet
            // disposed.
            if (m_xmlForm != null && !m_xmlForm.IsDisposed)
            {
                m_xmlForm.ShowDialog(this);
            }
        }

        private void mnuSampleScenarios_Click(object sender, EventArgs e)
        {
            // Uses the same dialog as Open, but starts in the Samples folder of the installation.
            OpenScenarioFrom(Path.Combine(FileManager.s_initialCurrentPath, "Resources", "Samples"), "Open a Sample Scenario");
        }

        private void exportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Export();
        }

        private void importToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Import();
        }

        private void componentManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            new ComponentManager().ShowDialog(this);
        }

        #endregion

        #region Components

        /// <summary>
        /// The component (define block) of the scenario in front with this name, ignoring case.
        /// </summary>
        public BelmetoCommand getDefineBlock(string name)
        {
            // The name match ignores case. The first matching component is returned, or null when
            // there is none.
            return scenarioTabControl.GetSelectedScenario().GetBlocks().FirstOrDefault(b => string.Compare(b.GetBlockName(), name, true) == 0);
        }

        /// <summary>
        /// True when the scenario in front defines more than one component with this name.
        /// </summary>
        public bool isDefineBlockDuplicated(string name)
        {
            // Uses the same case-insensitive match as getDefineBlock. A count of exactly 1 is not
            // a duplicate.
            return scenarioTabControl.GetSelectedScenario().GetBlocks().Count(b => string.Compare(b.GetBlockName(), name, true) == 0) > 1;
        }

        /// <summary>
        /// Starts the change flags over: every component of the scenario in front unchanged.
        /// </summary>
        public void generateChangedDefineComponents()
        {
            // A new dictionary is created rather than cleared, so flags of components that no
            // longer exist are dropped.
            isComponentChanged = new Dictionary<string, bool>();
            foreach (BlockCommandContainer block in scenarioTabControl.GetSelectedScenario().GetBlocks())
            {
                // The indexer assigns rather than adds, so two components with the same name leave
                // one entry instead of throwing.
                isComponentChanged[block.GetBlockName()] = false;
            }
        }

        /// <summary>
        /// A navigator link dropped on the graphical view: handled as a click on it.
        /// </summary>
        public void addComponentByItemLink(NavBarItemLink link)
        {
            // The link's Tag must hold a BriefComponentInfo; any other Tag makes this cast throw.
            accordionNavigator_CommandClicked((BriefComponentInfo)link.Item.Tag);
        }

        /// <summary>
        /// A click on a navigator link: a scenario opens, a component is added to the scenario in front.
        /// </summary>
        private void accordionNavigator_CommandClicked(BriefComponentInfo command)
        {
            // The type is compared exactly and with case. Every other type is treated as a
            // component.
            if (command.CommandType == "scenario")
            {
                LoadScenario(Path.Combine(ProjectManager.sManager.GetScenarioFolder(), command.xmlFile));
                return;
            }
            // The component is read from its XML file in the project's component folder before it
            // is added.
            AddANewCommand(CommandFactory.LoadCommand(Path.Combine(ProjectManager.sManager.GetComponentFolder(), command.xmlFile)));
            // In the graphical view the tab control is rebuilt so the new component appears.
            if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                sbgTabControl.initTabControl();
            }
        }

        #endregion

        #region Views and docking

        /// <summary>
        /// Shows the scenario as the step tree (the text view).
        /// </summary>
        public void toolStripButtonText_Click(object sender, EventArgs e)
        {
            ShowScenarioView(ScenarioLayoutView.Editor);
        }

        private void toolStripButtonGraphical_Click(object sender, EventArgs e)
        {
            ShowScenarioView(ScenarioLayoutView.Graphical);
        }

        private void ShowScenarioView(ScenarioLayoutView view)
        {
            m_scenariolayoutview = view;
            // Only one of the two views is hosted in controlContainer2 at a time.
            Control shown = view == ScenarioLayoutView.Graphical ? (Control)sbgTabControl : scenarioTabControl;
            // The controls are swapped only when the wanted view is not already hosted.
            // Controls.Clear removes the other view without disposing it, so it can be added back
            // later.
            if (!controlContainer2.Controls.Contains(shown))
            {
                controlContainer2.Controls.Clear();
                controlContainer2.Controls.Add(shown);
            }
            // The graphical tabs are rebuilt on every switch to that view, so they show the
            // current scenario.
            if (view == ScenarioLayoutView.Graphical)
            {
                sbgTabControl.initTabControl();
            }
            toolStripButtonText.Checked = view != ScenarioLayoutView.Graphical;
            toolStripButtonGraphical.Checked = view == ScenarioLayoutView.Graphical;
        }

        public void loadDockingLayout(string fileName)
        {
            try
            {
                // A layout file that is missing or cannot be read throws, and the default layout
                // is used instead.
                dockManager1.RestoreLayoutFromXml(fileName);
            }
            catch (Exception)
            {
                // No layout saved yet, or one that can't be read.
                defaultLayout();
            }
        }

        public void saveDockingLayout(string fileName)
        {
            // Creates the folder if it does not exist yet; if it already exists this does nothing.
            Directory.CreateDirectory(Path.GetDirectoryName(fileName));
            dockManager1.SaveLayoutToXml(fileName);
        }

        /// <summary>
        /// Every panel shown at its first size: Actions (with Clipboard behind it) on the left,
        /// Properties over Description on the right, the scenario in the middle.
        /// </summary>
        public void defaultLayout()
        {
            // Fixed pixel sizes: the left group is 260 wide, the right group 320 wide, and
            // Properties 420 high.
            panelContainer1.Width = 260;
            panelContainer2.Width = 320;
            dockPanelProperties.Height = 420;
            foreach (DevExpress.XtraBars.Docking.DockPanel panel in new DevExpress.XtraBars.Docking.DockPanel[] { dockPanelActions, dockPanelClipboard, dockPanelProperties, dockPanelDescription, dockPanelScenario })
            {
                panel.Show();
            }
            // Actions and Clipboard share the left container, and this puts the Actions tab in
            // front.
            panelContainer1.ActiveChild = dockPanelActions;
            // Done after the side widths are set, so the scenario panel gets the width that is
            // left. Example: a client width of 1280 leaves 1280 - 260 - 320 = 700.
            UpdateScenarioDockSize();
        }

        /// <summary>
        /// Switches between the full layout and the small one that keeps only the Actions panel,
        /// each with its own window bounds and dock layout.
        /// </summary>
        public void Relayout()
        {
            if (m_layout == 1)
            {
                // The help page in front has hidden the panels; their layout was saved as it came
                // to the front (ActivatePanels).
                if (scenarioTabControl.SelectedTabPage is ScenarioTabPage)
                    saveDockingLayout(FullLayoutDockSettingsFile);
                // The full layout's bounds are kept so they can be restored when the user switches
                // back.
                m_size1 = Size;
                m_location1 = Location;
                m_layout = 2;
                // With no saved small layout yet, the panels below are arranged by code only.
                if (File.Exists(MinLayoutDockSettingsFile))
                {
                    loadDockingLayout(MinLayoutDockSettingsFile);
                }
                // All panels are hidden, then only Actions is shown again and brought to the front
                // of its container.
                ShowHideDockPanels(false);
                dockPanelScenario.Hide();
                dockPanelActions.Show();
                panelContainer1.ActiveChild = dockPanelActions;
                // An empty size means the small layout's bounds were never stored, so the window
                // keeps its current bounds.
                if (!m_layout2Size.IsEmpty)
                {
                    Size = m_layout2Size;
                    Location = m_layout2Location;
                }
            }
            else
            {
                // The small layout and its bounds are stored before m_layout changes, so the next
                // switch can restore them.
                saveDockingLayout(MinLayoutDockSettingsFile);
                m_layout2Size = Size;
                m_layout2Location = Location;
                m_layout = 1;
                // The full layout's window bounds are restored before its dock layout, so the
                // panels are laid out at the restored size.
                Size = m_size1;
                Location = m_location1;
                // If the full layout file is missing or cannot be read, loadDockingLayout falls
                // back to defaultLayout.
                loadDockingLayout(FullLayoutDockSettingsFile);
            }
        }

        /// <summary>
        /// Gives the scenario panel the width the side panels leave free.
        /// </summary>
        public void UpdateScenarioDockSize()
        {
            // Math.Max keeps the width from going negative. Example: a client width of 500 minus
            // 260 and 320 would be -80, which becomes 0.
            dockPanelScenario.Width = Math.Max(0, ClientSize.Width - panelContainer1.Width - panelContainer2.Width);
        }

        private void switchToDefaultLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // From the small layout, Relayout first stores it and restores the full window bounds;
            // defaultLayout then resets the panels.
            if (m_layout != 1)
            {
                Relayout();
            }
            defaultLayout();
        }

        private void showPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sender's position among the five View items picks the panel at the same
            // position, so both arrays must keep the same order. Only those five items may be
            // wired to this handler.
            DevExpress.XtraBars.Docking.DockPanel panel = new DevExpress.XtraBars.Docking.DockPanel[] { dockPanelActions, dockPanelProperties, dockPanelDescription, dockPanelClipboard, dockPanelScenario }
                [Array.IndexOf(new object[] { actionsTreeToolStripMenuItem, propertiesWindowToolStripMenuItem, descriptionWindowToolStripMenuItem, clipboardToolStripMenuItem, scenarioWindowtoolStripMenuItem }, sender)];
            panel.Show();
            // In a tabbed container, showing the panel is not enough to bring it to the front, so
            // it is made the active tab.
            if (panel.ParentPanel != null && panel.ParentPanel.Tabbed)
            {
                panel.ParentPanel.ActiveChild = panel;
            }
        }

        private void scenarioRecorderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each click opens a new, modeless recorder window.
            new GlobalHook.GlobalHookClass().Show();
        }

        private void notifyIcon1_DoubleClick(object sender, EventArgs e)
        {
            MakeItVisible();
        }

        #endregion

        #region Hot keys and updates

        /// <summary>
        /// Registers the global hot keys of the hot key file (type globalcommand); a key that can't
        /// be registered is reported once for all.
        /// </summary>
        public void ReadHotkeys()
        {
            // Earlier registrations are released first, so calling this again does not register
            // the same keys twice.
            UnregisterHotkeys();
            // ToList reads the keys once, so the loop and hotKeyList both use the same list.
            hotKeyList = Singleton.s_singleton.GetPreferences().ReadGlobalHotkeys().ToList();
            string failures = "";
            foreach (SBEKey key in hotKeyList)
            {
                KeyboardHook hook = new KeyboardHook();
                try
                {
                    // The handler is attached and the hook kept only after registration succeeds,
                    // so m_hotkeys holds only working hooks.
                    hook.RegisterHotkey(key.ToKeyCombinationString(), key.m_commandname);
                    hook.KeyPressed += new EventHandler<KeyPressedEventArgs>(hotkey_KeyPressed);
                    m_hotkeys.Add(hook);
                }
                catch (Exception ex)
                {
                    // A hook that failed to register is disposed at once and not kept. Its error
                    // message is added to the single report shown after the loop.
                    hook.Dispose();
                    failures += ex.Message;
                }
            }
            // The warning appears once, and only when at least one key failed.
            if (failures.Length > 0)
            {
                TopMostMessageBox.Show("These hot keys could not be registered:\n" + failures, "Hot keys", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public void UnregisterHotkeys()
        {
            foreach (KeyboardHook hook in m_hotkeys)
            {
                hook.Dispose();
            }
            m_hotkeys.Clear();
        }

        private void hotkey_KeyPressed(object sender, KeyPressedEventArgs e)
        {
            // Only the hook named "stopplaying" does anything here; the hooks of any other command
            // name are ignored by this handler.
            if (((KeyboardHook)sender).shortcutMethodName == "stopplaying")
            {
                FireStopPlaying();
            }
        }

        /// <summary>
        /// Reads the update file ("name=value" lines, "ver" the newest version) from the update
        /// address of the preferences, by default the Base server's version.txt. "" when it can't
        /// be read.
        /// </summary>
        public string ReadUpdateDetails()
        {
            // The preferences' "updateurl" is used when set. Otherwise the ini's "server" value
            // with "/version.txt" added is used.
            string url = Singleton.s_singleton.GetPreferences().ReadUrlSettings("updateurl", m_scenarioBuilderIni.GetValue("server") + "/version.txt");
            try
            {
                // DownloadString fetches the whole response as one string.
                return new WebClient().DownloadString(url);
            }
            catch (Exception ex)
            {
                // On any failure the user is told, and "" is returned; HasNewVer then returns
                // false for it.
                TopMostMessageBox.Show("Could not check for updates at " + url + "\n\n" + ex.Message, "Check for Updates", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return "";
            }
        }

        /// <summary>
        /// True when the update file's "ver" is newer than the installed version (version.ini).
        /// </summary>
        public bool HasNewVer(string versionDetails)
        {
            Version offered;
            Version installed;
            // Version compares each part as a number, so "2.10" is newer than "2.9". If either
            // value is missing or cannot be parsed, the result is false and no update is offered.
            return Version.TryParse(GetUpdateValue(versionDetails, "ver"), out offered)
                && Version.TryParse(vrFile.GetValue("ver"), out installed)
                && offered > installed;
        }

        public void ShowNewVerDialog(string versionDetails)
        {
            // The message shows both versions, followed by the whole update file as downloaded.
            TopMostMessageBox.Show("ScenarioBuilder " + GetUpdateValue(versionDetails, "ver") + " is available (installed: " + vrFile.GetValue("ver") + ").\n\n"
                + versionDetails, "Check for Updates", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private static string GetUpdateValue(string versionDetails, string name)
        {
            // Splitting on '\n' alone works for both Unix and Windows line endings, because Trim
            // below removes a trailing '\r'.
            foreach (string line in versionDetails.Split('\n'))
            {
                int equalPos = line.IndexOf('=');
                // The key is trimmed and lowercased before comparing, so callers must pass name in
                // lower case. A line starting with '=' has no key and is skipped. Example: "Ver =
                // 2.1\r" with name "ver" gives "2.1".
                if (equalPos > 0 && line.Substring(0, equalPos).Trim().ToLower() == name)
                {
                    return line.Substring(equalPos + 1).Trim();
                }
            }
            // The first matching line wins. If no line matches, "" is returned.
            return "";
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Designer-created components are released only when disposing explicitly, not from a
            // finalizer.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
