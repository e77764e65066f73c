using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraEditors;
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

        /// <summary>
        /// Native export from a library shipped with the application. The two StringBuilder
        /// arguments are output buffers the native side writes into, so the caller must give each
        /// one enough capacity before the call. Strings are marshalled as UTF-16 because of
        /// CharSet.Unicode.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("scenariobuilder.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern void detrv(string intext, System.Text.StringBuilder outtext, System.Text.StringBuilder expirydate);

        /// <summary>
        /// Returns the handle of the desktop window. It is public and static, so other code can
        /// call it without a form instance.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        public static extern IntPtr GetDesktopWindow();

        /// <summary>
        /// Asks Windows to bring the given top-level window to the front. Windows may refuse when
        /// the calling process is not the foreground process, so a false result is possible and is
        /// not an exception.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        #endregion

  
        #region Data members

        /// <summary>
        /// Command identifiers for entries added to the window's system menu. The two values must
        /// stay distinct from each other, or a click on one would be handled as the other.
        /// </summary>
        const int m_AboutID = 256;
        const int m_ResetID = 257;

        private IContainer components;
        private TreeListColumn col1;
        private TreeListColumn col2;
        public ContextMenuStrip scenarioTreeListMenuStrip;
        private ContextMenuStrip contextMenuTreeListNavigator;
        public ToolStripMenuItem newToolStripMenuItem;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem gLuuuToolStripMenuItem;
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
        private ToolStripButton toolStripButtonPLaySteps;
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
        /// <summary>
        /// Tracks whether the dock layout has already been applied, so the layout is not loaded a
        /// second time over panels that are already arranged.
        /// </summary>
        private bool m_dock_config_loaded = false;
        /// <summary>
        /// Last command handled. It stays null until a command has been seen, so readers must check
        /// for null.
        /// </summary>
        public ScenarioBuilder.DataTypes.BelmetoCommand sbePrevCommand = null;
        /// <summary>
        /// Change flags keyed by component name. A missing key has to be treated separately,
        /// because the indexer throws KeyNotFoundException for a name that was never added.
        /// </summary>
        public System.Collections.Generic.Dictionary<string, bool> isComponentChanged = new System.Collections.Generic.Dictionary<string, bool>();
        public ImageList imageListSmall;
        public ImageList imageListLarge;
        /// <summary>
        /// Built by plain string concatenation, so configFolder must end with a path separator.
        /// Without one the file name is glued onto the folder name. The value is computed once,
        /// when the form is constructed.
        /// </summary>
        string FullLayoutDockSettingsFile = CommonData.configFolder + "ApplicationLayout.xml";
        SystemMenu m_SystemMenu;

        /// <summary>
        /// Static, so it can hold only one main window per process, and it is visible to code that
        /// has no reference to this instance.
        /// </summary>
        public static System.Windows.Forms.Form MainForm;

        /// <summary>
        /// Two separate INI readers: one for vrFile and one for the application's own settings
        /// file.
        /// </summary>
        public ScenarioBuilder.Utils.IniReader vrFile;
        public ScenarioBuilder.Utils.IniReader m_scenarioBuilderIni;


        /// <summary>
        /// Starts as null and stays null when no splash screen is shown, so check it before use.
        /// </summary>
        SplashScreen.frmSplash m_splash = null;
        public MRUManager mruManager;

        public XmlForm m_xmlForm;

        public DataTypes.ScenarioLayoutView m_scenariolayoutview;

        /// <summary>
        /// Tick count kept between calls. A value of 0 means nothing has been recorded yet.
        /// </summary>
        private long m_ticks = 0;

        /// <summary>
        /// Public flags read and set from outside this form.
        /// </summary>
        public bool m_displayFormOnlyOnError = false;
        public bool m_pressTheButton = false;

        private ScenarioBuilder.UI.TabControlReorderer scenarioTabControlReorderer;
        /// <summary>
        /// Hot key definitions held as a lazy enumerable. Each enumeration can re-run the query
        /// behind it, so materialise it if it is walked repeatedly.
        /// </summary>
        private IEnumerable<ScenarioBuilder.DataTypes.SBEKey> hotKeyList;

        /// <summary>
        /// Remembers whether the window was maximized or normal, so the same state can be restored
        /// after it has been minimized, for example to the tray.
        /// </summary>
        private FormWindowState lastWindowState; //The window was maximized or normal

        public RetakeBitmapForm retakeBitmapForm;
        /// <summary>
        /// Read at startup to decide whether a bitmap is captured at once. It defaults to false.
        /// </summary>
        private bool doCaptureBitmapOnStartup;

        #endregion

        /// <summary>
        /// Standard Windows Forms dispose pattern. Only the designer container is disposed here,
        /// and only on an explicit Dispose call.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Native handles and the objects they own are released by base.Dispose. Objects not
            // added to components, such as separate forms or readers, are not released by this
            // call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // Must run even when components is null, so the base form and its window handle are
            // still released.
            base.Dispose(disposing);
        }
    }
}
