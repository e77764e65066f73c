namespace ScenarioBuilder.Forms
{
    public partial class mainForm
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.scenarioTreeListMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuTreeListNavigator = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripScreenshot = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tabControlMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.contextMenuStripTray = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.saveScenarioToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveScenarioAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.saveAllScenariosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.switchToProjectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.projectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.sendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveLeftEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveRightEToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.clearClipboardtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.actionsTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.propertiesWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.descriptionWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioWindowtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.switchToDefaultLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartAndRestoreLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.showHideCommentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioResourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.runToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.playToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.playToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playToToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPlayToTheEnd = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.imageRetakeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPlayWithRetake = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPlayFromPosWithRetake = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripPlaySelStepsWithRetake = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.stopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.scenarioRecorderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.windowBrowserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.componentManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.optionsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpContentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSampleScenarios = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutScenarioBuilderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFolderOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSave = new System.Windows.Forms.ToolStripButton();
            this.saveAllButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveRight = new System.Windows.Forms.ToolStripButton();
            this.ExpandNodesToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CollapseNodeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddToFavorites = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlaySteps = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayToTheEnd = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSend = new System.Windows.Forms.ToolStripButton();
            this.newCSVtoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ExecutionReportToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonText = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGraphical = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonSBExpress = new System.Windows.Forms.ToolStripButton();
            this.infoButton = new System.Windows.Forms.ToolStripButton();
            this.playStepsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playFromPositionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.moveLeftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.moveRightToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.addToFavoritesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.commentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uncommentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuSelectSimilar = new System.Windows.Forms.ToolStripMenuItem();
            this.quickAddToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.loadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.screenshotToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contrastToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.chooseVariableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeBlockToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.convertToScriptToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stopPlayingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.resetLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.switchLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.dockManager1 = new DevExpress.XtraBars.Docking.DockManager(this.components);
            this.barAndDockingController1 = new DevExpress.XtraBars.BarAndDockingController(this.components);
            this.panelContainer1 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelActions = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel1_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.treeListNavigator = new ScenarioBuilder.UI.TreeListNavigator();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.accordionNavigator = new ScenarioBuilder.UI.AccordionNavigator();
            this.dockPanelClipboard = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer1 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.listViewClipboard = new System.Windows.Forms.ListView();
            this.panelContainer2 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelProperties = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel2_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.propertyGridControl1 = new ScenarioBuilder.MyPropertyGridControl();
            this.dockPanelDescription = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanel3_Container = new DevExpress.XtraBars.Docking.ControlContainer();
            this.richTextBox1 = new DevExpress.XtraEditors.LabelControl();
            this.panelContainer3 = new DevExpress.XtraBars.Docking.DockPanel();
            this.dockPanelScenario = new DevExpress.XtraBars.Docking.DockPanel();
            this.controlContainer2 = new DevExpress.XtraBars.Docking.ControlContainer();
            this.scenarioTabControl = new ScenarioBuilder.UI.ScenarioTabControl();
            this.sbgTabControl = new ScenarioBuilder.SBGraphical.SBGTabControl();
            this.col0 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.col1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.col2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.imageListSmall = new System.Windows.Forms.ImageList(this.components);
            this.imageListLarge = new System.Windows.Forms.ImageList(this.components);
            this.imageListClipboard = new System.Windows.Forms.ImageList(this.components);
            this.toolTipControllerNavigationTree = new DevExpress.Utils.ToolTipController(this.components);
            this.timerAwPlayer = new System.Windows.Forms.Timer(this.components);
            this.timerInterrupt = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListNavigator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenarioTabControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionNavigator)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.scenarioTreeListMenuStrip.SuspendLayout();
            this.contextMenuTreeListNavigator.SuspendLayout();
            this.contextMenuStripScreenshot.SuspendLayout();
            this.tabControlMenuStrip1.SuspendLayout();
            this.contextMenuStripTray.SuspendLayout();
            this.panelContainer1.SuspendLayout();
            this.dockPanelActions.SuspendLayout();
            this.dockPanel1_Container.SuspendLayout();
            this.dockPanelClipboard.SuspendLayout();
            this.controlContainer1.SuspendLayout();
            this.panelContainer2.SuspendLayout();
            this.dockPanelProperties.SuspendLayout();
            this.dockPanel2_Container.SuspendLayout();
            this.dockPanelDescription.SuspendLayout();
            this.dockPanel3_Container.SuspendLayout();
            this.panelContainer3.SuspendLayout();
            this.dockPanelScenario.SuspendLayout();
            this.controlContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripMenuItem2,
            this.viewStripMenuItem,
            this.scenarioToolStripMenuItem1,
            this.runToolStripMenuItem1,
            this.optionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Resize += new System.EventHandler(this.menuStrip1_Resize);
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator2,
            this.saveScenarioToolStripMenuItem,
            this.saveScenarioAsToolStripMenuItem,
            this.toolStripMenuItem1,
            this.saveAllScenariosToolStripMenuItem,
            this.toolStripSeparator19,
            this.switchToProjectToolStripMenuItem,
            this.projectToolStripMenuItem,
            this.toolStripSeparator21,
            this.sendToolStripMenuItem,
            this.toolStripSeparator28,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Text = "&File";
            this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpening);
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scenarioToolStripMenuItem});
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Text = "&New";
            // 
            // scenarioToolStripMenuItem
            // 
            this.scenarioToolStripMenuItem.Name = "scenarioToolStripMenuItem";
            this.scenarioToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.scenarioToolStripMenuItem.Text = "&Scenario";
            this.scenarioToolStripMenuItem.Click += new System.EventHandler(this.scenarioToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Text = "&Open Scenario...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // recentFilesToolStripMenuItem
            // 
            this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
            this.recentFilesToolStripMenuItem.Text = "Recent &Files";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // saveScenarioToolStripMenuItem
            // 
            this.saveScenarioToolStripMenuItem.Name = "saveScenarioToolStripMenuItem";
            this.saveScenarioToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveScenarioToolStripMenuItem.Text = "&Save";
            this.saveScenarioToolStripMenuItem.Click += new System.EventHandler(this.saveScenarioToolStripMenuItem_Click);
            // 
            // saveScenarioAsToolStripMenuItem
            // 
            this.saveScenarioAsToolStripMenuItem.Name = "saveScenarioAsToolStripMenuItem";
            this.saveScenarioAsToolStripMenuItem.Text = "Save &As...";
            this.saveScenarioAsToolStripMenuItem.Click += new System.EventHandler(this.saveScenarioAsToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Text = "Save As &Workflow...";
            this.toolStripMenuItem1.Click += new System.EventHandler(this.toolStripMenuItem1_Click);
            // 
            // saveAllScenariosToolStripMenuItem
            // 
            this.saveAllScenariosToolStripMenuItem.Name = "saveAllScenariosToolStripMenuItem";
            this.saveAllScenariosToolStripMenuItem.Text = "Save A&ll";
            this.saveAllScenariosToolStripMenuItem.Click += new System.EventHandler(this.saveAllScenariosToolStripMenuItem_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            // 
            // switchToProjectToolStripMenuItem
            // 
            this.switchToProjectToolStripMenuItem.Name = "switchToProjectToolStripMenuItem";
            this.switchToProjectToolStripMenuItem.Text = "S&witch to Project";
            // 
            // projectToolStripMenuItem
            // 
            this.projectToolStripMenuItem.Name = "projectToolStripMenuItem";
            this.projectToolStripMenuItem.Text = "&Projects Folder...";
            this.projectToolStripMenuItem.Click += new System.EventHandler(this.OnBrowseProjectFolder);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            // 
            // sendToolStripMenuItem
            // 
            this.sendToolStripMenuItem.Name = "sendToolStripMenuItem";
            this.sendToolStripMenuItem.Text = "Sen&d to Base";
            this.sendToolStripMenuItem.Click += new System.EventHandler(this.sendToolStripMenuItem_Click_1);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.toolStripMenuItem3,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem1,
            this.pasteToolStripMenuItem1,
            this.deleteToolStripMenuItem1,
            this.toolStripMenuItem4,
            this.moveUpToolStripMenuItem,
            this.moveDownToolStripMenuItem,
            this.moveLeftEToolStripMenuItem,
            this.moveRightEToolStripMenuItem,
            this.toolStripMenuItem9,
            this.clearClipboardtoolStripMenuItem,
            this.toolStripMenuItem5,
            this.searchToolStripMenuItem});
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Text = "&Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Text = "&Undo";
            this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // redoToolStripMenuItem
            // 
            this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
            this.redoToolStripMenuItem.Text = "&Redo";
            this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Text = "Cu&t";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem1
            // 
            this.copyToolStripMenuItem1.Name = "copyToolStripMenuItem1";
            this.copyToolStripMenuItem1.Text = "&Copy";
            this.copyToolStripMenuItem1.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem1
            // 
            this.pasteToolStripMenuItem1.Name = "pasteToolStripMenuItem1";
            this.pasteToolStripMenuItem1.Text = "&Paste";
            this.pasteToolStripMenuItem1.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Text = "&Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            // 
            // moveUpToolStripMenuItem
            // 
            this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            this.moveUpToolStripMenuItem.Text = "Move &Up";
            this.moveUpToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // moveDownToolStripMenuItem
            // 
            this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            this.moveDownToolStripMenuItem.Text = "Move D&own";
            this.moveDownToolStripMenuItem.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // moveLeftEToolStripMenuItem
            // 
            this.moveLeftEToolStripMenuItem.Name = "moveLeftEToolStripMenuItem";
            this.moveLeftEToolStripMenuItem.Text = "Move &Left";
            this.moveLeftEToolStripMenuItem.Click += new System.EventHandler(this.moveLeftToolStripMenuItem_Click);
            // 
            // moveRightEToolStripMenuItem
            // 
            this.moveRightEToolStripMenuItem.Name = "moveRightEToolStripMenuItem";
            this.moveRightEToolStripMenuItem.Text = "Move R&ight";
            this.moveRightEToolStripMenuItem.Click += new System.EventHandler(this.moveRightToolStripMenuItem_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            // 
            // clearClipboardtoolStripMenuItem
            // 
            this.clearClipboardtoolStripMenuItem.Name = "clearClipboardtoolStripMenuItem";
            this.clearClipboardtoolStripMenuItem.Text = "Clear Clip&board";
            this.clearClipboardtoolStripMenuItem.Click += new System.EventHandler(this.clearClipboardtoolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            // 
            // searchToolStripMenuItem
            // 
            this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
            this.searchToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.searchToolStripMenuItem.Text = "&Find and Replace...";
            this.searchToolStripMenuItem.Click += new System.EventHandler(this.searchToolStripMenuItem_Click);
            // 
            // viewStripMenuItem
            // 
            this.viewStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.actionsTreeToolStripMenuItem,
            this.propertiesWindowToolStripMenuItem,
            this.descriptionWindowToolStripMenuItem,
            this.clipboardToolStripMenuItem,
            this.scenarioWindowtoolStripMenuItem,
            this.toolStripMenuItem8,
            this.switchToDefaultLayoutToolStripMenuItem,
            this.restartAndRestoreLayoutToolStripMenuItem,
            this.toolStripSeparator23,
            this.showHideCommentsToolStripMenuItem});
            this.viewStripMenuItem.Name = "viewStripMenuItem";
            this.viewStripMenuItem.Text = "&View";
            // 
            // actionsTreeToolStripMenuItem
            // 
            this.actionsTreeToolStripMenuItem.Name = "actionsTreeToolStripMenuItem";
            this.actionsTreeToolStripMenuItem.Text = "&Actions";
            this.actionsTreeToolStripMenuItem.Click += new System.EventHandler(this.showPanelToolStripMenuItem_Click);
            // 
            // propertiesWindowToolStripMenuItem
            // 
            this.propertiesWindowToolStripMenuItem.Name = "propertiesWindowToolStripMenuItem";
            this.propertiesWindowToolStripMenuItem.Text = "&Properties";
            this.propertiesWindowToolStripMenuItem.Click += new System.EventHandler(this.showPanelToolStripMenuItem_Click);
            // 
            // descriptionWindowToolStripMenuItem
            // 
            this.descriptionWindowToolStripMenuItem.Name = "descriptionWindowToolStripMenuItem";
            this.descriptionWindowToolStripMenuItem.Text = "&Description";
            this.descriptionWindowToolStripMenuItem.Click += new System.EventHandler(this.showPanelToolStripMenuItem_Click);
            // 
            // clipboardToolStripMenuItem
            // 
            this.clipboardToolStripMenuItem.Name = "clipboardToolStripMenuItem";
            this.clipboardToolStripMenuItem.Text = "&Clipboard";
            this.clipboardToolStripMenuItem.Click += new System.EventHandler(this.showPanelToolStripMenuItem_Click);
            // 
            // scenarioWindowtoolStripMenuItem
            // 
            this.scenarioWindowtoolStripMenuItem.Name = "scenarioWindowtoolStripMenuItem";
            this.scenarioWindowtoolStripMenuItem.Text = "&Scenario";
            this.scenarioWindowtoolStripMenuItem.Click += new System.EventHandler(this.showPanelToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            // 
            // switchToDefaultLayoutToolStripMenuItem
            // 
            this.switchToDefaultLayoutToolStripMenuItem.Name = "switchToDefaultLayoutToolStripMenuItem";
            this.switchToDefaultLayoutToolStripMenuItem.Text = "Switch to De&fault Layout";
            this.switchToDefaultLayoutToolStripMenuItem.Click += new System.EventHandler(this.switchToDefaultLayoutToolStripMenuItem_Click);
            // 
            // restartAndRestoreLayoutToolStripMenuItem
            // 
            this.restartAndRestoreLayoutToolStripMenuItem.Name = "restartAndRestoreLayoutToolStripMenuItem";
            this.restartAndRestoreLayoutToolStripMenuItem.Text = "&Restart and Restore Layout";
            this.restartAndRestoreLayoutToolStripMenuItem.Click += new System.EventHandler(this.restartAndRestoreLayoutToolStripMenuItem_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            // 
            // showHideCommentsToolStripMenuItem
            // 
            this.showHideCommentsToolStripMenuItem.Name = "showHideCommentsToolStripMenuItem";
            this.showHideCommentsToolStripMenuItem.Text = "Show/&Hide Commented-out Steps";
            this.showHideCommentsToolStripMenuItem.Click += new System.EventHandler(this.showHideCommentsToolStripMenuItem_Click);
            // 
            // scenarioToolStripMenuItem1
            // 
            this.scenarioToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scenarioResourcesToolStripMenuItem,
            this.toolStripSeparator25,
            this.importToolStripMenuItem,
            this.toolStripMenuItem10,
            this.toolStripSeparator26,
            this.deleteToolStripMenuItem2});
            this.scenarioToolStripMenuItem1.Name = "scenarioToolStripMenuItem1";
            this.scenarioToolStripMenuItem1.Text = "&Scenario";
            // 
            // scenarioResourcesToolStripMenuItem
            // 
            this.scenarioResourcesToolStripMenuItem.Name = "scenarioResourcesToolStripMenuItem";
            this.scenarioResourcesToolStripMenuItem.Text = "&Resources...";
            this.scenarioResourcesToolStripMenuItem.Click += new System.EventHandler(this.scenarioResourcesToolStripMenuItem_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Text = "&Import...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Text = "&Export...";
            this.toolStripMenuItem10.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            // 
            // deleteToolStripMenuItem2
            // 
            this.deleteToolStripMenuItem2.Name = "deleteToolStripMenuItem2";
            this.deleteToolStripMenuItem2.Text = "&Delete Scenario";
            this.deleteToolStripMenuItem2.Click += new System.EventHandler(this.deleteToolStripMenuItem2_Click);
            // 
            // runToolStripMenuItem1
            // 
            this.runToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playToolStripMenuItem1,
            this.playToolStripMenuItem,
            this.playToToolStripMenuItem,
            this.toolStripMenuItemPlayToTheEnd,
            this.toolStripSeparator14,
            this.imageRetakeToolStripMenuItem,
            this.toolStripSeparator13,
            this.stopToolStripMenuItem});
            this.runToolStripMenuItem1.Name = "runToolStripMenuItem1";
            this.runToolStripMenuItem1.Text = "&Run";
            // 
            // playToolStripMenuItem1
            // 
            this.playToolStripMenuItem1.Name = "playToolStripMenuItem1";
            this.playToolStripMenuItem1.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F5)));
            this.playToolStripMenuItem1.Text = "&Play";
            this.playToolStripMenuItem1.Click += new System.EventHandler(this.playToolStripMenuItem1_Click);
            // 
            // playToolStripMenuItem
            // 
            this.playToolStripMenuItem.Name = "playToolStripMenuItem";
            this.playToolStripMenuItem.Text = "Play &Step";
            this.playToolStripMenuItem.Click += new System.EventHandler(this.playToolStripMenuItem_Click);
            // 
            // playToToolStripMenuItem
            // 
            this.playToToolStripMenuItem.Name = "playToToolStripMenuItem";
            this.playToToolStripMenuItem.Text = "Play Selected Steps";
            this.playToToolStripMenuItem.Click += new System.EventHandler(this.playToToolStripMenuItem_Click);
            // 
            // toolStripMenuItemPlayToTheEnd
            // 
            this.toolStripMenuItemPlayToTheEnd.Name = "toolStripMenuItemPlayToTheEnd";
            this.toolStripMenuItemPlayToTheEnd.Text = "Play from Position to the &End";
            this.toolStripMenuItemPlayToTheEnd.Click += new System.EventHandler(this.toolStripMenuItemPlayToTheEnd_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            // 
            // imageRetakeToolStripMenuItem
            // 
            this.imageRetakeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripPlayWithRetake,
            this.toolStripPlayFromPosWithRetake,
            this.toolStripPlaySelStepsWithRetake});
            this.imageRetakeToolStripMenuItem.Name = "imageRetakeToolStripMenuItem";
            this.imageRetakeToolStripMenuItem.Text = "Play with Image &Retake";
            // 
            // toolStripPlayWithRetake
            // 
            this.toolStripPlayWithRetake.Name = "toolStripPlayWithRetake";
            this.toolStripPlayWithRetake.Text = "Play &All";
            this.toolStripPlayWithRetake.Click += new System.EventHandler(this.playWithImageRetakeToolStripMenuItem_Click);
            // 
            // toolStripPlayFromPosWithRetake
            // 
            this.toolStripPlayFromPosWithRetake.Name = "toolStripPlayFromPosWithRetake";
            this.toolStripPlayFromPosWithRetake.Text = "Play from &Position";
            this.toolStripPlayFromPosWithRetake.Click += new System.EventHandler(this.toolStripPlayFromPosWithRetake_Click);
            // 
            // toolStripPlaySelStepsWithRetake
            // 
            this.toolStripPlaySelStepsWithRetake.Name = "toolStripPlaySelStepsWithRetake";
            this.toolStripPlaySelStepsWithRetake.Text = "Play &Selected Steps";
            this.toolStripPlaySelStepsWithRetake.Click += new System.EventHandler(this.toolStripPlaySelStepsWithRetake_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            // 
            // stopToolStripMenuItem
            // 
            this.stopToolStripMenuItem.Name = "stopToolStripMenuItem";
            this.stopToolStripMenuItem.Text = "S&top";
            this.stopToolStripMenuItem.Enabled = false;
            this.stopToolStripMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.scenarioRecorderToolStripMenuItem,
            this.toolStripSeparator22,
            this.windowBrowserToolStripMenuItem,
            this.componentManagerToolStripMenuItem,
            this.toolStripSeparator1,
            this.optionsToolStripMenuItem1});
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Text = "&Tools";
            // 
            // scenarioRecorderToolStripMenuItem
            // 
            this.scenarioRecorderToolStripMenuItem.Name = "scenarioRecorderToolStripMenuItem";
            this.scenarioRecorderToolStripMenuItem.Text = "Scenario &Recorder...";
            this.scenarioRecorderToolStripMenuItem.Click += new System.EventHandler(this.scenarioRecorderToolStripMenuItem_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            // 
            // windowBrowserToolStripMenuItem
            // 
            this.windowBrowserToolStripMenuItem.Name = "windowBrowserToolStripMenuItem";
            this.windowBrowserToolStripMenuItem.Text = "&Window Browser...";
            this.windowBrowserToolStripMenuItem.Click += new System.EventHandler(this.mnWindowBrowser_Click);
            // 
            // componentManagerToolStripMenuItem
            // 
            this.componentManagerToolStripMenuItem.Name = "componentManagerToolStripMenuItem";
            this.componentManagerToolStripMenuItem.Text = "Scenarios/Components &Manager...";
            this.componentManagerToolStripMenuItem.Click += new System.EventHandler(this.componentManagerToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            this.optionsToolStripMenuItem1.Text = "&Options...";
            this.optionsToolStripMenuItem1.Click += new System.EventHandler(this.optionsToolStripMenuItem1_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpContentsToolStripMenuItem,
            this.mnuSampleScenarios,
            this.toolStripSeparator5,
            this.checkForUpdatesToolStripMenuItem,
            this.toolStripSeparator17,
            this.aboutScenarioBuilderToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // helpContentsToolStripMenuItem
            // 
            this.helpContentsToolStripMenuItem.Name = "helpContentsToolStripMenuItem";
            this.helpContentsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F1)));
            this.helpContentsToolStripMenuItem.Text = "&Contents";
            this.helpContentsToolStripMenuItem.Click += new System.EventHandler(this.helpContentsToolStripMenuItem_Click);
            // 
            // mnuSampleScenarios
            // 
            this.mnuSampleScenarios.Name = "mnuSampleScenarios";
            this.mnuSampleScenarios.Text = "&Sample Scenarios...";
            this.mnuSampleScenarios.Click += new System.EventHandler(this.mnuSampleScenarios_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Text = "Check for &Updates";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            // 
            // aboutScenarioBuilderToolStripMenuItem
            // 
            this.aboutScenarioBuilderToolStripMenuItem.Name = "aboutScenarioBuilderToolStripMenuItem";
            this.aboutScenarioBuilderToolStripMenuItem.Text = "&About ScenarioBuilder";
            this.aboutScenarioBuilderToolStripMenuItem.Click += new System.EventHandler(this.aboutScenarioBuilderToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButtonFolderOpen,
            this.toolStripButtonSave,
            this.saveAllButton,
            this.toolStripSeparator3,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripButtonRemove,
            this.toolStripSeparator4,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripSeparator6,
            this.toolStripButtonUp,
            this.toolStripButtonDown,
            this.toolStripButtonMoveLeft,
            this.toolStripButtonMoveRight,
            this.ExpandNodesToolStripButton,
            this.CollapseNodeToolStripButton,
            this.toolStripSeparator7,
            this.toolStripButtonAddToFavorites,
            this.toolStripSeparator8,
            this.toolStripButtonPlay,
            this.toolStripButtonPlaySteps,
            this.toolStripButtonPlayToTheEnd,
            this.toolStripButtonStop,
            this.toolStripSeparator12,
            this.toolStripButtonSend,
            this.newCSVtoolStripButton,
            this.ExecutionReportToolStripButton,
            this.toolStripSeparator15,
            this.toolStripButtonText,
            this.toolStripButtonGraphical,
            this.toolStripSeparator16,
            this.toolStripButtonSBExpress,
            this.infoButton});
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.ImageList = this.imageListSmall;
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.ImageKey = "new.png";
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Text = "New scenario";
            this.toolStripButton1.ToolTipText = "New scenario";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripButtonFolderOpen
            // 
            this.toolStripButtonFolderOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonFolderOpen.ImageKey = "open.png";
            this.toolStripButtonFolderOpen.Name = "toolStripButtonFolderOpen";
            this.toolStripButtonFolderOpen.Text = "Open scenario";
            this.toolStripButtonFolderOpen.ToolTipText = "Open scenario";
            this.toolStripButtonFolderOpen.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // toolStripButtonSave
            // 
            this.toolStripButtonSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSave.ImageKey = "save.png";
            this.toolStripButtonSave.Name = "toolStripButtonSave";
            this.toolStripButtonSave.Text = "Save scenario";
            this.toolStripButtonSave.ToolTipText = "Save scenario";
            this.toolStripButtonSave.Click += new System.EventHandler(this.toolStripButtonSave_Click);
            // 
            // saveAllButton
            // 
            this.saveAllButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveAllButton.ImageKey = "saveall.png";
            this.saveAllButton.Name = "saveAllButton";
            this.saveAllButton.Text = "Save all scenarios";
            this.saveAllButton.ToolTipText = "Save all scenarios";
            this.saveAllButton.Click += new System.EventHandler(this.saveAllScenariosToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.ImageKey = "cut.png";
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Text = "Cut";
            this.toolStripButtonCut.ToolTipText = "Cut";
            this.toolStripButtonCut.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.ImageKey = "copy.png";
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Text = "Copy";
            this.toolStripButtonCopy.ToolTipText = "Copy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.ImageKey = "paste.png";
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Text = "Paste";
            this.toolStripButtonPaste.ToolTipText = "Paste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripButtonRemove
            // 
            this.toolStripButtonRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRemove.ImageKey = "delete.png";
            this.toolStripButtonRemove.Name = "toolStripButtonRemove";
            this.toolStripButtonRemove.Text = "Delete";
            this.toolStripButtonRemove.ToolTipText = "Delete";
            this.toolStripButtonRemove.Click += new System.EventHandler(this.removeToolStripMenuItem1_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.ImageKey = "undo.png";
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Text = "Undo";
            this.toolStripButtonUndo.ToolTipText = "Undo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.ImageKey = "redo.png";
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Text = "Redo";
            this.toolStripButtonRedo.ToolTipText = "Redo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            // 
            // toolStripButtonUp
            // 
            this.toolStripButtonUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUp.ImageKey = "up.png";
            this.toolStripButtonUp.Name = "toolStripButtonUp";
            this.toolStripButtonUp.Text = "Move up";
            this.toolStripButtonUp.ToolTipText = "Move up";
            this.toolStripButtonUp.Click += new System.EventHandler(this.toolStripButtonUp_Click);
            // 
            // toolStripButtonDown
            // 
            this.toolStripButtonDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDown.ImageKey = "down.png";
            this.toolStripButtonDown.Name = "toolStripButtonDown";
            this.toolStripButtonDown.Text = "Move down";
            this.toolStripButtonDown.ToolTipText = "Move down";
            this.toolStripButtonDown.Click += new System.EventHandler(this.toolStripButtonDown_Click);
            // 
            // toolStripButtonMoveLeft
            // 
            this.toolStripButtonMoveLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveLeft.ImageKey = "left.png";
            this.toolStripButtonMoveLeft.Name = "toolStripButtonMoveLeft";
            this.toolStripButtonMoveLeft.Text = "Move left";
            this.toolStripButtonMoveLeft.ToolTipText = "Move left";
            this.toolStripButtonMoveLeft.Click += new System.EventHandler(this.moveLeftToolStripMenuItem_Click);
            // 
            // toolStripButtonMoveRight
            // 
            this.toolStripButtonMoveRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonMoveRight.ImageKey = "right.png";
            this.toolStripButtonMoveRight.Name = "toolStripButtonMoveRight";
            this.toolStripButtonMoveRight.Text = "Move right";
            this.toolStripButtonMoveRight.ToolTipText = "Move right";
            this.toolStripButtonMoveRight.Click += new System.EventHandler(this.moveRightToolStripMenuItem_Click);
            // 
            // ExpandNodesToolStripButton
            // 
            this.ExpandNodesToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExpandNodesToolStripButton.ImageKey = "expand.png";
            this.ExpandNodesToolStripButton.Name = "ExpandNodesToolStripButton";
            this.ExpandNodesToolStripButton.Text = "Expand all";
            this.ExpandNodesToolStripButton.ToolTipText = "Expand all";
            this.ExpandNodesToolStripButton.Click += new System.EventHandler(this.ExpandNodesToolStripButton_Click);
            // 
            // CollapseNodeToolStripButton
            // 
            this.CollapseNodeToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.CollapseNodeToolStripButton.ImageKey = "collapse.png";
            this.CollapseNodeToolStripButton.Name = "CollapseNodeToolStripButton";
            this.CollapseNodeToolStripButton.Text = "Collapse all";
            this.CollapseNodeToolStripButton.ToolTipText = "Collapse all";
            this.CollapseNodeToolStripButton.Click += new System.EventHandler(this.CollapseNodeToolStripButton_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            // 
            // toolStripButtonAddToFavorites
            // 
            this.toolStripButtonAddToFavorites.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddToFavorites.ImageKey = "favorites.png";
            this.toolStripButtonAddToFavorites.Name = "toolStripButtonAddToFavorites";
            this.toolStripButtonAddToFavorites.Text = "Add to favorites";
            this.toolStripButtonAddToFavorites.ToolTipText = "Add to favorites";
            this.toolStripButtonAddToFavorites.Click += new System.EventHandler(this.toolStripButtonAddToFavorites_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            // 
            // toolStripButtonPlay
            // 
            this.toolStripButtonPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPlay.ImageKey = "play.png";
            this.toolStripButtonPlay.Name = "toolStripButtonPlay";
            this.toolStripButtonPlay.Text = "Play";
            this.toolStripButtonPlay.ToolTipText = "Play";
            this.toolStripButtonPlay.Click += new System.EventHandler(this.toolStripButtonPlay_Click);
            // 
            // toolStripButtonPlaySteps
            // 
            this.toolStripButtonPlaySteps.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPlaySteps.ImageKey = "playsteps.png";
            this.toolStripButtonPlaySteps.Name = "toolStripButtonPlaySteps";
            this.toolStripButtonPlaySteps.Text = "Play selected steps";
            this.toolStripButtonPlaySteps.ToolTipText = "Play selected steps";
            this.toolStripButtonPlaySteps.Click += new System.EventHandler(this.toolStripButtonPlaySteps_Click);
            // 
            // toolStripButtonPlayToTheEnd
            // 
            this.toolStripButtonPlayToTheEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPlayToTheEnd.ImageKey = "playtoend.png";
            this.toolStripButtonPlayToTheEnd.Name = "toolStripButtonPlayToTheEnd";
            this.toolStripButtonPlayToTheEnd.Text = "Play from position to the end";
            this.toolStripButtonPlayToTheEnd.ToolTipText = "Play from position to the end";
            this.toolStripButtonPlayToTheEnd.Click += new System.EventHandler(this.toolStripMenuItemPlayToTheEnd_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonStop.ImageKey = "stop.png";
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Text = "Stop";
            this.toolStripButtonStop.ToolTipText = "Stop";
            this.toolStripButtonStop.Enabled = false;
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            // 
            // toolStripButtonSend
            // 
            this.toolStripButtonSend.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSend.ImageKey = "send.png";
            this.toolStripButtonSend.Name = "toolStripButtonSend";
            this.toolStripButtonSend.Text = "Send to Base";
            this.toolStripButtonSend.ToolTipText = "Send to Base";
            this.toolStripButtonSend.Click += new System.EventHandler(this.toolStripButtonSend_Click);
            // 
            // newCSVtoolStripButton
            // 
            this.newCSVtoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newCSVtoolStripButton.ImageKey = "csv.png";
            this.newCSVtoolStripButton.Name = "newCSVtoolStripButton";
            this.newCSVtoolStripButton.Text = "New CSV file";
            this.newCSVtoolStripButton.ToolTipText = "New CSV file";
            this.newCSVtoolStripButton.Click += new System.EventHandler(this.newCSVtoolStripButton_Click);
            // 
            // ExecutionReportToolStripButton
            // 
            this.ExecutionReportToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ExecutionReportToolStripButton.ImageKey = "report.png";
            this.ExecutionReportToolStripButton.Name = "ExecutionReportToolStripButton";
            this.ExecutionReportToolStripButton.Text = "Execution report";
            this.ExecutionReportToolStripButton.ToolTipText = "Execution report";
            this.ExecutionReportToolStripButton.Click += new System.EventHandler(this.ExecutionReportToolStripButton_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            // 
            // toolStripButtonText
            // 
            this.toolStripButtonText.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonText.ImageKey = "text.png";
            this.toolStripButtonText.Name = "toolStripButtonText";
            this.toolStripButtonText.Text = "Text view";
            this.toolStripButtonText.ToolTipText = "Text view";
            this.toolStripButtonText.Checked = true;
            this.toolStripButtonText.Click += new System.EventHandler(this.toolStripButtonText_Click);
            // 
            // toolStripButtonGraphical
            // 
            this.toolStripButtonGraphical.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGraphical.ImageKey = "graphical.png";
            this.toolStripButtonGraphical.Name = "toolStripButtonGraphical";
            this.toolStripButtonGraphical.Text = "Graphical view";
            this.toolStripButtonGraphical.ToolTipText = "Graphical view";
            this.toolStripButtonGraphical.Click += new System.EventHandler(this.toolStripButtonGraphical_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            // 
            // toolStripButtonSBExpress
            // 
            this.toolStripButtonSBExpress.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSBExpress.ImageKey = "recorder.png";
            this.toolStripButtonSBExpress.Name = "toolStripButtonSBExpress";
            this.toolStripButtonSBExpress.Text = "Scenario recorder";
            this.toolStripButtonSBExpress.ToolTipText = "Scenario recorder";
            this.toolStripButtonSBExpress.Click += new System.EventHandler(this.scenarioRecorderToolStripMenuItem_Click);
            // 
            // infoButton
            // 
            this.infoButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.infoButton.ImageKey = "info.png";
            this.infoButton.Name = "infoButton";
            this.infoButton.Text = "About ScenarioBuilder";
            this.infoButton.ToolTipText = "About ScenarioBuilder";
            this.infoButton.Click += new System.EventHandler(this.aboutScenarioBuilderToolStripMenuItem_Click);
            // 
            // scenarioTreeListMenuStrip
            // 
            this.scenarioTreeListMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playStepsToolStripMenuItem,
            this.playFromPositionToolStripMenuItem,
            this.toolStripSeparator9,
            this.deleteToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.removeToolStripMenuItem1,
            this.toolStripSeparator10,
            this.moveLeftToolStripMenuItem,
            this.moveRightToolStripMenuItem,
            this.toolStripSeparator11,
            this.addToFavoritesToolStripMenuItem,
            this.toolStripSeparator18,
            this.commentToolStripMenuItem,
            this.uncommentToolStripMenuItem,
            this.toolStripSeparator20,
            this.toolStripMenuSelectSimilar});
            this.scenarioTreeListMenuStrip.Name = "scenarioTreeListMenuStrip";
            this.scenarioTreeListMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip1_Opening);
            // 
            // playStepsToolStripMenuItem
            // 
            this.playStepsToolStripMenuItem.Name = "playStepsToolStripMenuItem";
            this.playStepsToolStripMenuItem.Text = "Play selected steps";
            this.playStepsToolStripMenuItem.Click += new System.EventHandler(this.playStepsToolStripMenuItem_Click);
            // 
            // playFromPositionToolStripMenuItem
            // 
            this.playFromPositionToolStripMenuItem.Name = "playFromPositionToolStripMenuItem";
            this.playFromPositionToolStripMenuItem.Text = "Play from position";
            this.playFromPositionToolStripMenuItem.Click += new System.EventHandler(this.toolStripMenuItemPlayToTheEnd_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Text = "Cut";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem1
            // 
            this.removeToolStripMenuItem1.Name = "removeToolStripMenuItem1";
            this.removeToolStripMenuItem1.Text = "Delete";
            this.removeToolStripMenuItem1.Click += new System.EventHandler(this.removeToolStripMenuItem1_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            // 
            // moveLeftToolStripMenuItem
            // 
            this.moveLeftToolStripMenuItem.Name = "moveLeftToolStripMenuItem";
            this.moveLeftToolStripMenuItem.Text = "Move Left";
            this.moveLeftToolStripMenuItem.Click += new System.EventHandler(this.moveLeftToolStripMenuItem_Click);
            // 
            // moveRightToolStripMenuItem
            // 
            this.moveRightToolStripMenuItem.Name = "moveRightToolStripMenuItem";
            this.moveRightToolStripMenuItem.Text = "Move Right";
            this.moveRightToolStripMenuItem.Click += new System.EventHandler(this.moveRightToolStripMenuItem_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            // 
            // addToFavoritesToolStripMenuItem
            // 
            this.addToFavoritesToolStripMenuItem.Name = "addToFavoritesToolStripMenuItem";
            this.addToFavoritesToolStripMenuItem.Text = "Add to favorites";
            this.addToFavoritesToolStripMenuItem.Click += new System.EventHandler(this.addToFavoritesToolStripMenuItem_Click);
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            // 
            // commentToolStripMenuItem
            // 
            this.commentToolStripMenuItem.Name = "commentToolStripMenuItem";
            this.commentToolStripMenuItem.Text = "Comment out";
            this.commentToolStripMenuItem.Click += new System.EventHandler(this.commentToolStripMenuItem_Click);
            // 
            // uncommentToolStripMenuItem
            // 
            this.uncommentToolStripMenuItem.Name = "uncommentToolStripMenuItem";
            this.uncommentToolStripMenuItem.Text = "Uncomment";
            this.uncommentToolStripMenuItem.Click += new System.EventHandler(this.commentToolStripMenuItem_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            // 
            // toolStripMenuSelectSimilar
            // 
            this.toolStripMenuSelectSimilar.Name = "toolStripMenuSelectSimilar";
            this.toolStripMenuSelectSimilar.Text = "Select similar";
            this.toolStripMenuSelectSimilar.Click += new System.EventHandler(this.toolStripMenuSelectSimilar_Click);
            // 
            // contextMenuTreeListNavigator
            // 
            this.contextMenuTreeListNavigator.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickAddToolStripMenuItem,
            this.removeToolStripMenuItem2});
            this.contextMenuTreeListNavigator.Name = "contextMenuTreeListNavigator";
            this.contextMenuTreeListNavigator.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuTreeListNavigator_Opening);
            // 
            // quickAddToolStripMenuItem
            // 
            this.quickAddToolStripMenuItem.Name = "quickAddToolStripMenuItem";
            this.quickAddToolStripMenuItem.Text = "Quick add";
            this.quickAddToolStripMenuItem.Click += new System.EventHandler(this.quickAddToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem2
            // 
            this.removeToolStripMenuItem2.Name = "removeToolStripMenuItem2";
            this.removeToolStripMenuItem2.Text = "Remove from Favorites";
            this.removeToolStripMenuItem2.Click += new System.EventHandler(this.removeToolStripMenuItem2_Click);
            // 
            // contextMenuStripScreenshot
            // 
            this.contextMenuStripScreenshot.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem,
            this.screenshotToolStripMenuItem,
            this.removeToolStripMenuItem,
            this.showToolStripMenuItem,
            this.contrastToolStripMenuItem,
            this.chooseVariableToolStripMenuItem});
            this.contextMenuStripScreenshot.Name = "contextMenuStripScreenshot";
            this.contextMenuStripScreenshot.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripScreenshot_Opening);
            // 
            // loadToolStripMenuItem
            // 
            this.loadToolStripMenuItem.Name = "loadToolStripMenuItem";
            this.loadToolStripMenuItem.Text = "Load image...";
            this.loadToolStripMenuItem.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
            // 
            // screenshotToolStripMenuItem
            // 
            this.screenshotToolStripMenuItem.Name = "screenshotToolStripMenuItem";
            this.screenshotToolStripMenuItem.Text = "Capture image";
            this.screenshotToolStripMenuItem.Click += new System.EventHandler(this.screenshotToolStripMenuItem_Click);
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Text = "Remove";
            this.removeToolStripMenuItem.Click += new System.EventHandler(this.removeToolStripMenuItem_Click);
            // 
            // showToolStripMenuItem
            // 
            this.showToolStripMenuItem.Name = "showToolStripMenuItem";
            this.showToolStripMenuItem.Text = "Show";
            this.showToolStripMenuItem.Click += new System.EventHandler(this.showToolStripMenuItem_Click);
            // 
            // contrastToolStripMenuItem
            // 
            this.contrastToolStripMenuItem.Name = "contrastToolStripMenuItem";
            this.contrastToolStripMenuItem.Text = "B&&W Contrast...";
            this.contrastToolStripMenuItem.Click += new System.EventHandler(this.contrastToolStripMenuItem_Click_1);
            // 
            // chooseVariableToolStripMenuItem
            // 
            this.chooseVariableToolStripMenuItem.Name = "chooseVariableToolStripMenuItem";
            this.chooseVariableToolStripMenuItem.Text = "Choose variable...";
            this.chooseVariableToolStripMenuItem.Click += new System.EventHandler(this.chooseVariableToolStripMenuItem_Click);
            // 
            // tabControlMenuStrip1
            // 
            this.tabControlMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.removeBlockToolStripMenuItem,
            this.toolStripSeparator27,
            this.convertToScriptToolStripMenuItem});
            this.tabControlMenuStrip1.Name = "tabControlMenuStrip1";
            this.tabControlMenuStrip1.Opening += new System.ComponentModel.CancelEventHandler(this.tabControlMenuStrip1_Opening);
            // 
            // removeBlockToolStripMenuItem
            // 
            this.removeBlockToolStripMenuItem.Name = "removeBlockToolStripMenuItem";
            this.removeBlockToolStripMenuItem.Text = "Remove component";
            this.removeBlockToolStripMenuItem.Click += new System.EventHandler(this.removeBlockToolStripMenuItem_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            // 
            // convertToScriptToolStripMenuItem
            // 
            this.convertToScriptToolStripMenuItem.Name = "convertToScriptToolStripMenuItem";
            this.convertToScriptToolStripMenuItem.Text = "Convert to script";
            this.convertToScriptToolStripMenuItem.Click += new System.EventHandler(this.convertToScriptToolStripMenuItem_Click);
            // 
            // contextMenuStripTray
            // 
            this.contextMenuStripTray.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stopPlayingMenuItem,
            this.toolStripSeparator24,
            this.resetLayoutToolStripMenuItem,
            this.toolStripMenuItem6,
            this.switchLayoutToolStripMenuItem,
            this.toolStripMenuItem7,
            this.exitToolStripMenuItem1});
            this.contextMenuStripTray.Name = "contextMenuStripTray";
            // 
            // stopPlayingMenuItem
            // 
            this.stopPlayingMenuItem.Name = "stopPlayingMenuItem";
            this.stopPlayingMenuItem.Text = "Stop playing";
            this.stopPlayingMenuItem.Enabled = false;
            this.stopPlayingMenuItem.Click += new System.EventHandler(this.stopToolStripMenuItem_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            // 
            // resetLayoutToolStripMenuItem
            // 
            this.resetLayoutToolStripMenuItem.Name = "resetLayoutToolStripMenuItem";
            this.resetLayoutToolStripMenuItem.Text = "Reset layout";
            this.resetLayoutToolStripMenuItem.Click += new System.EventHandler(this.switchToDefaultLayoutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            // 
            // switchLayoutToolStripMenuItem
            // 
            this.switchLayoutToolStripMenuItem.Name = "switchLayoutToolStripMenuItem";
            this.switchLayoutToolStripMenuItem.Text = "Switch layout";
            this.switchLayoutToolStripMenuItem.Click += new System.EventHandler(this.relayoutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new System.EventHandler(this.mnExit_Click);
            // 
            // dockManager1
            // 
            this.dockManager1.Controller = this.barAndDockingController1;
            this.dockManager1.Form = this;
            this.dockManager1.RootPanels.AddRange(new DevExpress.XtraBars.Docking.DockPanel[] {
            this.panelContainer1,
            this.panelContainer2,
            this.panelContainer3});
            // 
            // panelContainer1
            // 
            this.panelContainer1.Controls.Add(this.dockPanelActions);
            this.panelContainer1.Controls.Add(this.dockPanelClipboard);
            this.panelContainer1.Dock = DevExpress.XtraBars.Docking.DockingStyle.Left;
            this.panelContainer1.Name = "panelContainer1";
            this.panelContainer1.Size = new System.Drawing.Size(260, 600);
            this.panelContainer1.Tabbed = true;
            this.panelContainer1.ActiveChild = this.dockPanelActions;
            // 
            // dockPanelActions
            // 
            this.dockPanelActions.Controls.Add(this.dockPanel1_Container);
            this.dockPanelActions.Name = "dockPanelActions";
            this.dockPanelActions.Text = "Actions";
            // 
            // dockPanel1_Container
            // 
            this.dockPanel1_Container.Controls.Add(this.treeListNavigator);
            this.dockPanel1_Container.Controls.Add(this.accordionNavigator);
            this.dockPanel1_Container.Name = "dockPanel1_Container";
            // 
            // treeListNavigator
            // 
            this.treeListNavigator.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1});
            this.treeListNavigator.ContextMenuStrip = this.contextMenuTreeListNavigator;
            this.treeListNavigator.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListNavigator.Name = "treeListNavigator";
            this.treeListNavigator.OptionsBehavior.DragNodes = true;
            this.treeListNavigator.OptionsBehavior.Editable = false;
            this.treeListNavigator.OptionsView.ShowIndicator = false;
            this.treeListNavigator.StateImageList = this.imageListSmall;
            this.treeListNavigator.TabIndex = 0;
            this.treeListNavigator.GetStateImage += new DevExpress.XtraTreeList.GetStateImageEventHandler(this.treeListNavigator_GetStateImage);
            this.treeListNavigator.BeforeDragNode += new DevExpress.XtraTreeList.BeforeDragNodeEventHandler(this.treeListNavigator_BeforeDragNode);
            this.treeListNavigator.BeforeFocusNode += new DevExpress.XtraTreeList.BeforeFocusNodeEventHandler(this.treeListNavigator_BeforeFocusNode);
            this.treeListNavigator.ShownEditor += new System.EventHandler(this.treeListNavigator_ShownEditor);
            this.treeListNavigator.DragOver += new System.Windows.Forms.DragEventHandler(this.treeListNavigator_DragOver);
            this.treeListNavigator.DoubleClick += new System.EventHandler(this.treeListNavigator_DoubleClick);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Actions";
            this.treeListColumn1.FieldName = "Actions";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.OptionsColumn.AllowEdit = false;
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // accordionNavigator
            // 
            this.accordionNavigator.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.accordionNavigator.Name = "accordionNavigator";
            this.accordionNavigator.Size = new System.Drawing.Size(260, 200);
            this.accordionNavigator.TabIndex = 1;
            this.accordionNavigator.CommandClicked += new ScenarioBuilder.UI.AccordionCommandEventHandler(this.accordionNavigator_CommandClicked);
            // 
            // dockPanelClipboard
            // 
            this.dockPanelClipboard.Controls.Add(this.controlContainer1);
            this.dockPanelClipboard.Name = "dockPanelClipboard";
            this.dockPanelClipboard.Text = "Clipboard";
            // 
            // controlContainer1
            // 
            this.controlContainer1.Controls.Add(this.listViewClipboard);
            this.controlContainer1.Name = "controlContainer1";
            // 
            // listViewClipboard
            // 
            this.listViewClipboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewClipboard.Name = "listViewClipboard";
            this.listViewClipboard.SmallImageList = this.imageListClipboard;
            this.listViewClipboard.TabIndex = 0;
            this.listViewClipboard.View = System.Windows.Forms.View.List;
            // 
            // panelContainer2
            // 
            this.panelContainer2.Controls.Add(this.dockPanelProperties);
            this.panelContainer2.Controls.Add(this.dockPanelDescription);
            this.panelContainer2.Dock = DevExpress.XtraBars.Docking.DockingStyle.Right;
            this.panelContainer2.Name = "panelContainer2";
            this.panelContainer2.Size = new System.Drawing.Size(320, 600);
            // 
            // dockPanelProperties
            // 
            this.dockPanelProperties.Controls.Add(this.dockPanel2_Container);
            this.dockPanelProperties.Name = "dockPanelProperties";
            this.dockPanelProperties.Size = new System.Drawing.Size(320, 420);
            this.dockPanelProperties.Text = "Properties";
            // 
            // dockPanel2_Container
            // 
            this.dockPanel2_Container.Controls.Add(this.propertyGridControl1);
            this.dockPanel2_Container.Name = "dockPanel2_Container";
            // 
            // propertyGridControl1
            // 
            this.propertyGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGridControl1.Name = "propertyGridControl1";
            this.propertyGridControl1.ShowButtonMode = DevExpress.XtraVerticalGrid.ShowButtonModeEnum.ShowOnlyInEditor;
            this.propertyGridControl1.TabIndex = 0;
            this.propertyGridControl1.FocusedRowChanged += new DevExpress.XtraVerticalGrid.Events.FocusedRowChangedEventHandler(this.propertyGridControl1_FocusedRowChanged);
            this.propertyGridControl1.Click += new System.EventHandler(this.propertyGridControl1_Click);
            this.propertyGridControl1.ValidatingEditor += new DevExpress.XtraEditors.Controls.BaseContainerValidateEditorEventHandler(this.propertyGridControl1_ValidatingEditor);
            this.propertyGridControl1.CustomRecordCellEdit += new DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventHandler(this.propertyGridControl1_CustomRecordCellEdit);
            // 
            // dockPanelDescription
            // 
            this.dockPanelDescription.Controls.Add(this.dockPanel3_Container);
            this.dockPanelDescription.Name = "dockPanelDescription";
            this.dockPanelDescription.Text = "Description";
            // 
            // dockPanel3_Container
            // 
            this.dockPanel3_Container.Controls.Add(this.richTextBox1);
            this.dockPanel3_Container.Name = "dockPanel3_Container";
            // 
            // richTextBox1
            // 
            this.richTextBox1.AllowHtmlString = true;
            this.richTextBox1.Appearance.BackColor = System.Drawing.Color.White;
            this.richTextBox1.Appearance.Options.UseBackColor = true;
            this.richTextBox1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.richTextBox1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.TabIndex = 0;
            // 
            // panelContainer3
            // 
            this.panelContainer3.Controls.Add(this.dockPanelScenario);
            this.panelContainer3.Dock = DevExpress.XtraBars.Docking.DockingStyle.Fill;
            this.panelContainer3.Name = "panelContainer3";
            // 
            // dockPanelScenario
            // 
            this.dockPanelScenario.Controls.Add(this.controlContainer2);
            this.dockPanelScenario.Name = "dockPanelScenario";
            this.dockPanelScenario.Text = "Scenario";
            // 
            // controlContainer2
            // 
            this.controlContainer2.Controls.Add(this.scenarioTabControl);
            this.controlContainer2.Name = "controlContainer2";
            // 
            // scenarioTabControl
            // 
            this.scenarioTabControl.ClosePageButtonShowMode = DevExpress.XtraTab.ClosePageButtonShowMode.InActiveTabPageHeader;
            this.scenarioTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scenarioTabControl.Name = "scenarioTabControl";
            this.scenarioTabControl.TabIndex = 0;
            this.scenarioTabControl.SelectedPageChanged += new DevExpress.XtraTab.TabPageChangedEventHandler(this.scenarioTabControl_SelectedPageChanged);
            this.scenarioTabControl.CloseButtonClick += new System.EventHandler(this.scenarioTabControl_CloseButtonClick);
            // 
            // sbgTabControl
            // 
            this.sbgTabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sbgTabControl.Name = "sbgTabControl";
            this.sbgTabControl.TabIndex = 0;
            // 
            // col0
            // 
            this.col0.Caption = "Action";
            this.col0.FieldName = "Action";
            this.col0.Name = "col0";
            this.col0.Visible = true;
            this.col0.VisibleIndex = 0;
            // 
            // col1
            // 
            this.col1.Caption = "Description";
            this.col1.FieldName = "Description";
            this.col1.Name = "col1";
            this.col1.Visible = true;
            this.col1.VisibleIndex = 1;
            // 
            // col2
            // 
            this.col2.Caption = "Step";
            this.col2.FieldName = "Step";
            this.col2.Name = "col2";
            this.col2.Visible = true;
            this.col2.VisibleIndex = 2;
            // 
            // imageListSmall
            // 
            this.imageListSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListSmall.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageListLarge
            // 
            this.imageListLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListLarge.ImageSize = new System.Drawing.Size(32, 32);
            this.imageListLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // imageListClipboard
            // 
            this.imageListClipboard.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageListClipboard.ImageSize = new System.Drawing.Size(16, 16);
            this.imageListClipboard.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // toolTipControllerNavigationTree
            // 
            this.toolTipControllerNavigationTree.AddClientControl(this.treeListNavigator);
            this.toolTipControllerNavigationTree.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipControllerNavigationTree_GetActiveObjectInfo);
            // 
            // timerAwPlayer
            // 
            this.timerAwPlayer.Interval = 500;
            this.timerAwPlayer.Tick += new System.EventHandler(this.timerAwPlayer_Tick);
            // 
            // timerInterrupt
            // 
            this.timerInterrupt.Interval = 200;
            this.timerInterrupt.Tick += new System.EventHandler(this.timerInterrupt_Tick);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStripTray;
            this.notifyIcon1.Icon = global::ScenarioBuilder.Properties.Resources.Builder7;
            this.notifyIcon1.Text = "ScenarioBuilder";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
            // 
            // mainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 700);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = global::ScenarioBuilder.Properties.Resources.Builder7;
            this.Location = global::ScenarioBuilder.Properties.Settings.Default.Location;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "mainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ScenarioBuilder";
            this.Activated += new System.EventHandler(this.mainForm_Activated);
            this.Deactivate += new System.EventHandler(this.mainForm_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.mainForm_FormClosing);
            this.Load += new System.EventHandler(this.mainForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dockManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeListNavigator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.propertyGridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.scenarioTabControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accordionNavigator)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.scenarioTreeListMenuStrip.ResumeLayout(false);
            this.contextMenuTreeListNavigator.ResumeLayout(false);
            this.contextMenuStripScreenshot.ResumeLayout(false);
            this.tabControlMenuStrip1.ResumeLayout(false);
            this.contextMenuStripTray.ResumeLayout(false);
            this.panelContainer1.ResumeLayout(false);
            this.dockPanelActions.ResumeLayout(false);
            this.dockPanel1_Container.ResumeLayout(false);
            this.dockPanelClipboard.ResumeLayout(false);
            this.controlContainer1.ResumeLayout(false);
            this.panelContainer2.ResumeLayout(false);
            this.dockPanelProperties.ResumeLayout(false);
            this.dockPanel2_Container.ResumeLayout(false);
            this.dockPanelDescription.ResumeLayout(false);
            this.dockPanel3_Container.ResumeLayout(false);
            this.panelContainer3.ResumeLayout(false);
            this.dockPanelScenario.ResumeLayout(false);
            this.controlContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
