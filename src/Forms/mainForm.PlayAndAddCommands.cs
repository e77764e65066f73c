/*
 * Plays scenarios from the main form and inserts new commands into the scenario tree. Every Play
 * overload ends in the three-argument Play. That overload sets the player's stop-at-every-step
 * flag, calls FakeSave, closes the XML form and other modal forms, and then hands the scenario to
 * awPlayer. PlaySelection plays part of a scenario by building a temporary one from three groups,
 * in this order: variable definitions found before the first selected command, the selected
 * commands, and every defined block. QuickAdd and the drag helpers get a command from the
 * navigator tree and pass it to AddANewCommand, which decides where it goes relative to the
 * focused node. Minimize and RestoreWindowState share lastWindowState.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using System.IO;
using ScenarioBuilder.Utils;
using System.Xml;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.UI;
using System.Xml.Linq;
using DevExpress.XtraVerticalGrid;
using System.Security.Principal;
using Ionic.Zip;
using System.Threading;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System.Linq;
using System.Reflection;


namespace ScenarioBuilder.Forms
{
    public partial class mainForm : XtraForm, IMRUClient
    {
        /// <summary>
        /// Uses the "licensefolder" ini value when it is non-empty and appends a backslash if one
        /// is missing, so "D:\Lic" becomes "D:\Lic\sblicense.lic". Otherwise it looks for
        /// sblicense.lic in the initial current path and, if no file is there, falls back to its
        /// "license" subfolder. Only the default location is checked for existence; the configured
        /// path and the fallback are returned unchecked.
        /// </summary>
        public string GetLicenseFilePath()
        {
            string result = "";
            string licensefolder = "";

            // The non-empty test also keeps the last-character index on the next lines in range.
            if (m_scenarioBuilderIni.GetValue("licensefolder").Length > 0)
            {
                licensefolder = m_scenarioBuilderIni.GetValue("licensefolder");
                //append '\' if missing
                if (licensefolder[licensefolder.Length - 1] != '\\')
                    licensefolder = licensefolder + '\\';
            }
            else
            {
                licensefolder = FileManager.s_initialCurrentPath;
                result = BuildLicensePath(licensefolder);
                if (!File.Exists(result))
                    licensefolder = Path.Combine(FileManager.s_initialCurrentPath, "license");
            }
            result = BuildLicensePath(licensefolder);
            return result;
        }

        /// <summary>
        /// Joins the folder with the fixed license file name.
        /// </summary>
        private string BuildLicensePath(string licensefolder)
        {
            return Path.Combine(licensefolder, "sblicense.lic");
        }

        public void Stop()
        {
            awPlayer.Stop();
        }

        /// <summary>
        /// Closes every open modal form except this one and the forms named "globalhookclass" and
        /// "moduledesign", with names compared case-insensitively. Non-modal forms stay open.
        /// </summary>
        public void CloseOtherForms()
        {
            foreach (Form f in Application.OpenForms)
            {
                if (f != null && !f.IsDisposed && f.Handle != this.Handle && f.Modal && (f.Name.ToLower() != "globalhookclass") && f.Name.ToLower() != "moduledesign")
                    f.Close();
            }
        }

        public void Play(Form calledForm)
        {
            // Commits any value still being edited in the property grid, so the scenario that is
            // played includes it.
            propertyGridControl1.PostEditor();
            Play(scenarioTabControl.GetSelectedScenario(), calledForm);
        }

        public void Play(ScenarioCommandContainer scenario, Form calledForm)
        {
            Play(scenario, calledForm, false);
        }

        /// <summary>
        /// Runs before every playback: the step flag is stored on the player first, then FakeSave
        /// runs with an empty argument, then the XML form (if it is showing) and the other modal
        /// forms are closed, so only awPlayer.Play sees the scenario in that state.
        /// </summary>
        public void Play(ScenarioCommandContainer scenario, Form calledForm, bool doStopAfterEachStep)
        {
            awPlayer.m_bTellPlayerToStopAtEveryStep = doStopAfterEachStep;

            scenario.FakeSave("");
            if (m_xmlForm != null && !m_xmlForm.IsDisposed && m_xmlForm.Visible == true)
                m_xmlForm.Close();

            CloseOtherForms();
            awPlayer.Play(scenario, calledForm);
        }

        /// <summary>
        /// movetonextnode moves focus to the next sibling after a single top-level command has
        /// played. totheendoflevel is passed to GetTopLevelOfSelectedCommands. doStopAfterEachStep
        /// becomes the player's step flag.
        /// </summary>
        public void PlaySelection(bool movetonextnode, bool totheendoflevel, bool isReport, bool doStopAfterEachStep)
        {
            awPlayer.m_bTellPlayerToStopAtEveryStep = doStopAfterEachStep;
            SBEManager.lastNode = GetTreelist().FocusedNode;

            bool isWarning = false;

            propertyGridControl1.PostEditor();
            TreeListNode selectedNode = GetTreelist().FocusedNode;
            BelmetoCommand[] belmetoCommands;
            // Guarantees at least one selected node, so the Selection loops and Selection[0] below
            // always see something.
            if (GetTreelist().Selection.Count == 0)
                GetTreelist().Selection.Add(selectedNode);

            ScenarioCommandContainer scenario = scenarioTabControl.GetSelectedScenario();
            scenario.FakeSave("");
            XmlDocument saveNode = scenario.GetSnapshot();
            m_displayFormOnlyOnError = true;

            // The warning looks at the focused command itself when it is a block, or else at its
            // direct parent only. Either must have a non-empty csvfilename attribute; blocks
            // further up are not checked.
            BelmetoCommand cmd = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode);
            if (cmd.CommandType.ToString().ToLower() == "block")
            {
                //Block with CSVFILENAME attribute value
                CommandMember csvFileNameMember = cmd.GetAttributeMemberIfExists("csvfilename");
                if (csvFileNameMember != null && csvFileNameMember.GetValue() != "")
                    isWarning = true;
            }
            else
            {
                //Parent block with CSVFILENAME attribute value
                BelmetoCommand parentCmd = cmd.GetParent();
                if (parentCmd != null && parentCmd.CommandType.ToString().ToLower() == "block")
                {
                    CommandMember csvFileNameMember = parentCmd.GetAttributeMemberIfExists("csvfilename");
                    if (csvFileNameMember != null && csvFileNameMember.GetValue() != "")
                        isWarning = true;
                }
            }

            if (isWarning)
            {
                // The message is only a warning: playback continues once OK is pressed.
                TopMostMessageBox.Show("You are playing from within a component that has a CSV file associated with it.\nIf any steps from the selected position onwards, require variables from the CSV file, the playback will fail. \n\nTo ensure successful playback, please play from the ExecuteBlock step for this block, or add \nSetVariable action for all the variables, which will be needed from selected position onwards."
                    , "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // If any selected node is a root (level 0), the whole scenario plays instead. That
            // path goes through Play(Form), which sets the step flag back to false and does not
            // move focus afterwards.
            foreach (TreeListNode node in GetTreelist().Selection)
            {
                if (node.Level == 0)
                {
                    Play(this);
                    return;
                }
            }

            belmetoCommands = GetTreelist().GetTopLevelOfSelectedCommands(false, totheendoflevel);
            // A null result means nothing was selected to play.
            if (belmetoCommands == null)
                return;
            ScenarioCommandContainer tempScenario = CommandFactory.CreateScenario();
            // The temporary scenario copies the wait time between commands from the selected
            // scenario.
            tempScenario.SetCommandWaitTime(scenarioTabControl.GetSelectedScenario().GetCommandWaitTime());

            BelmetoCommand selectedcommand = null; //save the first selected command
            if (GetTreelist().Selection.Count > 0)
                selectedcommand = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().Selection[0]);

            //variable collection
            IEnumerable<BelmetoCommand> VariablesAboveTheFirstSelectedNode = GetVariablesAboveSelection(scenario, selectedcommand);

            //set up variables in playback bucket before first selected node
            foreach (BelmetoCommand next in VariablesAboveTheFirstSelectedNode)
            {
                // Variable definitions go in first, so they run before the selected steps.
                tempScenario.Add(next);
            }

            //if the selected node top level is a Block, don't play the block name text.
            //We need to Expand the block to its commands.
            if (belmetoCommands[0] is BlockCommandContainer)
            {
                // When the first top-level item is a block, only its children are queued; any
                // other top-level selections in belmetoCommands are not added on this branch.
                foreach (BelmetoCommand next in belmetoCommands[0])
                {
                    tempScenario.Add(next);
                }
            }
            else
            {
                foreach (BelmetoCommand next in belmetoCommands)
                {
                    tempScenario.Add(next);
                }
            }
            // We need to run all the defined Blocks in case
            // we are running an execute block that calls another defined block.
            List<BlockCommandContainer> blocks = scenario.GetBlocks();
            // Every block definition in the scenario is added after the steps, whether or not the
            // selected steps execute it.
            foreach (BlockCommandContainer block in blocks)
            {
                tempScenario.Add(block);
            }
            tempScenario.SetSnapshot(saveNode);
            //Play the first selected node / selected step
            Play(tempScenario, this, doStopAfterEachStep);

            if (movetonextnode && belmetoCommands.Length == 1)
            {
                // Finds the tree node of the single played command. If that node has a next
                // sibling, selection and focus move to it; on the last node of a level they stay
                // put.
                TreeListOperationFindNodeByCommand op = new TreeListOperationFindNodeByCommand(belmetoCommands[0]);
                op.treeList1 = GetTreelist();
                GetTreelist().NodesIterator.DoOperation(op);
                if (op.Node != null && op.Node.NextNode != null)
                {
                    GetTreelist().Selection.Clear();
                    GetTreelist().FocusedNode = op.Node.NextNode;
                    GetTreelist().Selection.Add(op.Node.NextNode);
                    System.Console.WriteLine("Set FocusedNode in PlaySelection: {0}, {1} - {2}", GetTreelist().FocusedNode.GetDisplayText(0), GetTreelist().Handle, GetTreelist().Parent.Text);
                }
            }
        }

        private void playToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Plays the selected steps, then advances to the next node.
            PlaySelection(true, false, true, false);
        }
        private void toolStripMenuItemPlayToTheEnd_Click(object sender, EventArgs e)
        {
            // Plays from the selection to the end of its level, without advancing.
            PlaySelection(false, true, true, false);
        }

        private void playWithImageRetakeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Plays the whole selected scenario with the stop-at-every-step flag set.
            Play(scenarioTabControl.GetSelectedScenario(), this, true);
        }

        private void toolStripPlayFromPosWithRetake_Click(object sender, EventArgs e)
        {
            // Same as the play-to-end handler, but stops after each step.
            PlaySelection(false, true, true, true);
        }

        private void toolStripPlaySelStepsWithRetake_Click(object sender, EventArgs e)
        {
            // Same as the plain play handler, but stops after each step.
            PlaySelection(true, false, true, true);
        }

        private void mnWindowBrowser_Click(object sender, EventArgs e)
        {
            WindowBrowser wb = new WindowBrowser();
            wb.Show();
        }

        public void About_Click()
        {
            Type executingAssemblyType = typeof(mainForm);

            object[] attributes =
            executingAssemblyType.Assembly.GetCustomAttributes(
            typeof(AssemblyCopyrightAttribute), false);
            AssemblyCopyrightAttribute copyright =
            (AssemblyCopyrightAttribute)attributes[0];

            attributes =
            executingAssemblyType.Assembly.GetCustomAttributes(
            typeof(AssemblyDescriptionAttribute), false);

            AssemblyDescriptionAttribute description =
            (AssemblyDescriptionAttribute)attributes[0];

            string version = vrFile.GetValue("ver");

            TopMostMessageBox.Show(copyright.Copyright + "\n\n" + description.Description + "\n\nVersion : " + version, "About");
        }

        private void mnExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private static Shortcut getShortcut(string name)
        {
            // Parses a Shortcut member by its exact, case-sensitive name; an unknown name makes
            // Enum.Parse throw ArgumentException.
            return (Shortcut)Enum.Parse(typeof(Shortcut), name);
        }

        public void SetDefaultCursor()
        {
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Sets the cursor only for Move, Copy and None. Move and Copy load icons from embedded
        /// resource streams; any other effect value leaves the current cursor unchanged.
        /// </summary>
        private void SetDragCursor(DragDropEffects e)
        {
            if (e == DragDropEffects.Move)
            {
                Cursor =
                    new Cursor(Assembly.GetExecutingAssembly().
                        GetManifestResourceStream("DevExpress.XtraTreeList.Demos.Images.move.ico"));
                MessageBox.Show("yellow");
            }
            if (e == DragDropEffects.Copy)
            {
                Cursor =
                    new Cursor(Assembly.GetExecutingAssembly().
                        GetManifestResourceStream("DevExpress.XtraTreeList.Demos.Images.copy.ico"));
            }
            if (e == DragDropEffects.None)
            {
                Cursor = Cursors.No;
            }
        }
        public TreeListNode GetDragNode(IDataObject data)
        {
            // Returns null when the drag data carries no TreeListNode.
            return data.GetData(typeof(TreeListNode)) as TreeListNode;
        }

        private TreeListNode GetVisibleNodeAbove(TreeListNode node)
        {
            // Works on visible indexes, so collapsed children are skipped and the node directly
            // drawn above is returned.
            int index = GetTreelist().GetVisibleIndexByNode(node);
            return GetTreelist().GetNodeByVisibleIndex(index - 1);
        }


        /// <summary>
        /// Fills source and target for a drop. A node from the navigator carries a descriptor, so a
        /// new command is loaded from its file. A node from the scenario tree supplies its own
        /// existing command record. The target is found from the current mouse position, not from
        /// any point passed in.
        /// </summary>
        public void GetCommandsForDragAndDrop(ref BelmetoCommand source, ref BelmetoCommand target
            , IDataObject dragData, ref TreeListHitInfo hi, ref Point pt)
        {
            source = null;
            target = null;

            TreeListNode dragNode = GetDragNode(dragData);
            if (dragNode != null)
            {
                TreeListNavigatorDescriptor d = dragNode.Tag as TreeListNavigatorDescriptor;
                if (d != null)
                {
                    source = CommandFactory.LoadCommand(d.m_filename);
                }
                else
                {
                    source = (BelmetoCommand)GetTreelist().GetDataRecordByNode(dragNode);
                }
            }

            //move this around since Drop in scenario tree (but not on a command) should be added at the end
            pt = GetTreelist().PointToClient(new Point(Control.MousePosition.X, Control.MousePosition.Y));
            // Control.MousePosition is in screen coordinates, so it is converted to tree client
            // coordinates before the hit test.
            hi = GetTreelist().CalcHitInfo(pt);

            if (hi.Node == null) //if dragged menu is outside the tree list, we are not able to get the hi.Node
            {
                pt.X += 28;         //28 is a magic number, which is a horizontal distance while dragging a menu across the tree list boundary
                hi = GetTreelist().CalcHitInfo(pt); // get recalculated
            }

            TreeListNode node = hi.Node;

            // Drop/insert at bottom of scenario
            if (node == null)
            {
                // With no node under the pointer, the drop goes after the last visible node and
                // the arrow is shown after it, so the command is appended at the bottom.
                node = GetTreelist().MoveLastVisible();
                GetTreelist().SetDragDropArrowAfter();
            }

            target = (BelmetoCommand)GetTreelist().GetDataRecordByNode(node);
        }


        private void SetDefaultLabel()
        {
            SetDefaultCursor();
        }


        public void buttonEdit_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            if (e.Button.Kind == ButtonPredefines.Up)
            {
                return;
            }
        }

        /// <summary>
        /// gets the variable definitions
        /// </summary>
        private IEnumerable<BelmetoCommand> GetVariablesAboveSelection(ScenarioCommandContainer scenario
                    , BelmetoCommand selectedCommand)
        {
            // Collects the commands that define variables before selectedCommand, using the flat
            // command list and the scenario's defined blocks.
            List<BelmetoCommand> allCommands = scenario.GetAllCommands();
            IList<BlockCommandContainer> definecomponents = scenario.GetBlocks();

            List<BelmetoCommand> variableCommands = new List<BelmetoCommand>();
            GetVariableDefinitionList(scenario, selectedCommand, allCommands, definecomponents, variableCommands);
            return variableCommands;
        }

        /// <summary>
        /// Walks allCommands in order and stops at the command that is reference-equal to
        /// selectedCommand, so only definitions above it are gathered. Variable commands are copied
        /// as they are, except "readtext", which becomes a setvariable of the same variable with
        /// expression "0". An execute of a defined block is followed recursively into that block's
        /// commands. A break inside the recursion ends only that inner scan.
        /// </summary>
        private void GetVariableDefinitionList(ScenarioCommandContainer scenario, BelmetoCommand selectedCommand, 
            List<BelmetoCommand> allCommands, IList<BlockCommandContainer> listOfDefineComponents, List<BelmetoCommand> varCommands)
        {
            foreach (BelmetoCommand command in allCommands)
            {
                if (ReferenceEquals(command, selectedCommand))
                    break;
                if (IsCommandVariable(command))
                {
                    // Reached only for the three variable classes, so a "readtext" command must be
                    // one of them. The variable is declared with 0 instead of repeating the read.
                    if (command.CommandType == "readtext")
                    {
                        SetVariableCommand tempCommand = (SetVariableCommand)CommandFactory.CreateCommand("setvariable");
                        tempCommand.m_expression.SetValue("0", false);
                        tempCommand.GetAttributeMemberIfExists("variable").SetValue(command.GetAttributeMemberIfExists("variable").GetValue(), false);
                        varCommands.Add(tempCommand);
                    }
                    else
                        varCommands.Add(command);
                }
                else if (IsExecuteBlock(command))
                {
                    string blockname = command.GetExecuteBlockName();
                    BlockCommandContainer blockCommands = FindBlock(listOfDefineComponents, blockname);
                    if (blockCommands != null)
                    {
                        List<BelmetoCommand> setVariableCommands1= new List<BelmetoCommand>();
                        scenario.GetAllCommands(setVariableCommands1, blockCommands);

                        List<BelmetoCommand> setVariableCommands2 = new List<BelmetoCommand>();

                        // The same selectedCommand bound is passed down, so the scan of the
                        // block's commands also stops at the selection.
                        GetVariableDefinitionList(scenario, selectedCommand, setVariableCommands1, listOfDefineComponents, setVariableCommands2);
                        CommandMember csvFileNameMember = blockCommands.GetAttributeMemberIfExists("csvfilename");
                        // This test checks only that the attribute exists, unlike the non-empty
                        // check in PlaySelection. For a called block "Login" with a csvfilename
                        // attribute, the collected definitions are wrapped in a new block
                        // "Loginwithsetvariables" that has report "0" and the same csv member. An
                        // execute of it goes before the block.
                        if (csvFileNameMember != null)
                        {
                            // block with csv file name specified, we turn it as a component
                            BelmetoCommand localBlock = CommandFactory.CreateCommand("block");
                            localBlock.GetAttributeMember("report").SetValue("0", false);
                            string blockName = blockname + "withsetvariables";
                            localBlock.GetAttributeMember("name").SetValue(blockName, false);

                            localBlock.AddMember(csvFileNameMember);
                            foreach (BelmetoCommand command1 in setVariableCommands2)
                                localBlock.Add(command1);
                            ExecuteCommand exe = (ExecuteCommand)CommandFactory.CreateCommand("execute");
                            exe.m_block.SetValue(blockName, false);

                            varCommands.Add(exe);
                            varCommands.Add(localBlock);
                        }
                        else
                            varCommands.AddRange(setVariableCommands2);
                    }
                }
            }
        }

        /// <summary>
        /// True only for an ExecuteCommand that names a block; an empty or null name returns false.
        /// </summary>
        private bool IsExecuteBlock(BelmetoCommand next)
        {
            if (next is ExecuteCommand)
            {
                string blockName = next.GetExecuteBlockName();
                return !string.IsNullOrEmpty(blockName);
            }
            return false;
        }

        private bool IsCommandVariable(BelmetoCommand command)
        {
            // The is checks also match subclasses of these three command classes.
            return command is SetVariableCommand ||
                   command is ImageIntoVariableCommand ||
                   command is IncVariableCommand;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().Delete();
        }

        /// <summary>
        /// Searches the top-level navigator categories for parentNodeName and then their direct
        /// children for childNodeName. The first match is added and the search ends; with no match
        /// nothing happens. Each node visited must carry a TreeListNavigatorDescriptor, because d
        /// and d2 are read without a null check.
        /// </summary>
        public void QuickAdd(string parentNodeName, string childNodeName)
        {
            foreach (TreeListNode parentNode in treeListNavigator.Nodes)
            {
                TreeListNavigatorDescriptor d = parentNode.Tag as TreeListNavigatorDescriptor;
                string categoryname = d.m_displayname;
                if (categoryname == parentNodeName)
                {
                    if (parentNode.HasChildren)
                    {
                        foreach (TreeListNode childNode in parentNode.Nodes)
                        {
                            TreeListNavigatorDescriptor d2 =
                                childNode.Tag as TreeListNavigatorDescriptor;
                            string commanddisplayname = d2.m_displayname;
                            if (commanddisplayname == childNodeName)
                            {
                                QuickAdd(childNode);
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The same two-level display-name search as QuickAdd(string, string), but it returns the
        /// node, or null when none matches.
        /// </summary>
        public TreeListNode FindActionsNode(string parentNodeName, string childNodeName)
        {
            foreach (TreeListNode parentNode in treeListNavigator.Nodes)
            {
                TreeListNavigatorDescriptor d = parentNode.Tag as TreeListNavigatorDescriptor;
                string categoryname = d.m_displayname;
                if (categoryname == parentNodeName)
                {
                    if (parentNode.HasChildren)
                    {
                        foreach (TreeListNode childNode in parentNode.Nodes)
                        {
                            TreeListNavigatorDescriptor d2 =
                                childNode.Tag as TreeListNavigatorDescriptor;
                            string commanddisplayname = d2.m_displayname;
                            if (commanddisplayname == childNodeName)
                            {
                               return childNode;
                            }
                        }
                    }
                }
            }
            return null;
        }


        private void QuickAdd()
        {
            QuickAdd(treeListNavigator.FocusedNode);
        }
        /// <summary>
        /// Loads the command from the descriptor's file and inserts it at once. A second, unedited
        /// copy decides whether a property dialog is needed. The dialog opens only when that copy
        /// builds grid data and the grid has no quick-add. Cancelling returns without playback, but
        /// the command has already been inserted. If no dialog is shown, nothing is played.
        /// </summary>
        public void QuickAdd(TreeListNode node)
        {
            if (node != null)
            {
                TreeListNavigatorDescriptor d = node.Tag as TreeListNavigatorDescriptor;
                if (d != null)
                {
                    string filename = d.m_filename;

                    // Nodes without a file name, such as categories, add nothing.
                    if (filename.Length > 0)
                    {
                        bool doplaythisstep = false;
                        bool doplayall = false;

                        BelmetoCommand newCommand = CommandFactory.LoadCommand(filename);
                        AddANewCommand(newCommand);

                        BelmetoCommand secondCopy = CommandFactory.LoadCommand(filename);
                        if (secondCopy.BuildCustomDataForGridSimple() != null)
                        {
                            PropertyGrid pg = new PropertyGrid();
                            pg.propertyGridControl1.SetCommand(newCommand);
                            if (!pg.propertyGridControl1.HasQuickAdd())
                            {
                                pg.StartPosition = FormStartPosition.CenterScreen;
                                pg.ShowDialog();
                                // Cancelling the property dialog stops here, before any playback.
                                if (!pg.m_bOk)
                                    return;
                                doplaythisstep = pg.m_playthisstep;
                                doplayall = pg.m_playall;
                            }
                        }
                        m_pressTheButton = true;
                        m_pressTheButton = false;

                        if (doplaythisstep)
                        {
                            m_displayFormOnlyOnError = true;
                            // Plays the newly added step as a selection and advances focus; "play
                            // all" plays the whole scenario instead.
                            PlaySelection(true, false, true, false);
                        }
                        else if (doplayall)
                            Play(this);
                    }
                }
            }
        }

        private void mainForm_Activated(object sender, EventArgs e)
        {
            // The docking layout is loaded on the first activation that has an empty help path;
            // m_dock_config_loaded stops later activations from loading it again.
            string filename = getHTMLHelpPath();
            if (filename == "")
            {
                if (!m_dock_config_loaded)
                {
                    loadDockingLayout(FullLayoutDockSettingsFile);
                    m_dock_config_loaded = true;
                }
            }
        }
        private void menuStrip1_Resize(object sender, EventArgs e)
        {
            if (WindowState == lastWindowState)
                return;
        }

        public void MakeItInvisible()
        {
            // Minimizes the form rather than hiding it.
            Minimize();
        }

        public void MakeItVisible()
        {
            if (Singleton.s_singleton.PopupPropertyGrid != null)
                return;
            // When user is editing command properties in grid
            // and then selects to play a macro, messages from some
            // other application may take focus due to
            // race conditions, so we ignore those requests here.

            Visible = true;

            // Blocks the UI thread for 100 ms before the window state is restored.
            System.Threading.Thread.Sleep(100);

            if (WindowState == FormWindowState.Minimized)
            {
                // Always restores to Normal, not to lastWindowState.
                WindowState = FormWindowState.Normal;
            }

            Focus();
        }

        public void Minimize()
        {
            // The early return means lastWindowState never records Minimized, so
            // RestoreWindowState goes back to the state from before minimizing.
            if (this.WindowState == FormWindowState.Minimized)
                return;

            lastWindowState = this.WindowState;
            this.WindowState = FormWindowState.Minimized;
        }

        public void RestoreWindowState()
        {
            this.WindowState = lastWindowState;
        }

        private void timerAwPlayer_Tick(object sender, EventArgs e)
        {
            awPlayer.timerAwPlayer_Tick();
        }

        public void AddCommandToFavorites(BelmetoCommand command)
        {
            try
            {
                // The favorites folder is created if missing before the dialog opens; any
                // exception from this or from the dialog is shown as an error message.
                String favPath = ProjectManager.sManager.getFavoriteFolder();
                //check it exists. to be safe
                if (!Directory.Exists(favPath))
                    Directory.CreateDirectory(favPath);

                Favorites fav = new Favorites();
                fav.StartPosition = FormStartPosition.CenterParent;
                fav.m_theFavCommand = command;
                fav.ShowDialog();
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "Error");
            }
        }

        private void treeListNavigator_GetStateImage(object sender, GetStateImageEventArgs e)
        {
            TreeListNavigatorDescriptor d = e.Node.Tag as TreeListNavigatorDescriptor;
            if (d != null)
            {
                // Nodes without a descriptor keep their default state image.
                e.NodeImageIndex = d.m_imageindex;
            }
        }

        private void treeListNavigator_BeforeDragNode(object sender, BeforeDragNodeEventArgs e)
        {
            TreeListNavigatorDescriptor d = e.Node.Tag as TreeListNavigatorDescriptor;
            // Only descriptors whose m_type is exactly "command" (ordinal, case-sensitive) can be
            // dragged; categories cannot.
            if (d != null && d.m_type.CompareTo("command") == 0)
            {
                e.CanDrag = true;
                return;
            }
            e.CanDrag = false;
        }

        private void treeListNavigator_DragOver(object sender, DragEventArgs e)
        {
            // The navigator accepts no drops; commands only leave it.
            e.Effect = DragDropEffects.None;
            return;
        }

        bool isExecuteCommand(BelmetoCommand command)
        {
            // Matches by display name, unlike IsExecuteBlock, which checks the type.
            if (command.GetDisplayName() == "Execute Component")
                return true;

            return false;
        }

        /// <summary>
        /// The change map is created lazily by generateChangedDefineComponents on first use; after
        /// that the key is inserted or overwritten, so a repeated key keeps the latest value.
        /// </summary>
        public void editChangedDefineComponent(string key, bool value)
        {
            if (isComponentChanged == null)
            {
                generateChangedDefineComponents();
            }
            if (isComponentChanged.ContainsKey(key))
            {
                isComponentChanged[key] = value;
            }
            else
            {
                isComponentChanged.Add(key, value);
            }
        }

        /// <summary>
        /// Appends sourceCommand as the last child of recentImageCommand. The anchor is the current
        /// last child, or null when the container is empty. Nothing happens if either argument is
        /// null or the container refuses the command.
        /// </summary>
        public void AddChildCommand(BelmetoCommand recentImageCommand, BelmetoCommand sourceCommand)
        {
            if (sourceCommand != null)
            {
                if (recentImageCommand != null)
                {
                    BelmetoCommand anchor = null;
                    if (recentImageCommand.Count > 0)
                        anchor = recentImageCommand[recentImageCommand.Count - 1];

                    if (recentImageCommand.CanAcceptDropFrom(sourceCommand))
                    {
                        GetTreelist().DropHere(recentImageCommand, sourceCommand, anchor, false);
                    }
                }
            }
        }

        /// <summary>
        /// BelmetoCommand.m_bIsLoading is true while the command is placed and is reset in finally,
        /// even after an early return or an exception. A recursive call for a PostAction resets it
        /// before the outer call finishes.
        /// </summary>
        public void AddANewCommand(BelmetoCommand sourceCommand)
        {
            try
            {
                BelmetoCommand.m_bIsLoading = true;
                //handle this a little differently since we don't know where to put the block until it is defined
                if (sourceCommand is BlockCommandContainer)
                {
                    try
                    {
                        // An unnamed block is named "NoName". If that name is already defined, the
                        // message is shown and nothing is added, although the name has already
                        // been written to the command. Exceptions from the name lookup are
                        // swallowed by the empty catch.
                        if (sourceCommand.GetAttributeMember("name").GetValue() == "")
                        {
                            sourceCommand.GetAttributeMember("name").SetValue("NoName", false);
                            if (getDefineBlock("NoName") != null)
                            {
                                MessageBox.Show("\"NoName\" component has already been defined.\n Please change its name before you can add another one.");
                                return;
                            }
                            
                            editChangedDefineComponent(sourceCommand.GetAttributeMember("name").GetValue(), true);
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (sourceCommand is ExecuteBlockCommandContainer)
                    {
                        ExecuteBlockCommandContainer tmp = (ExecuteBlockCommandContainer)sourceCommand;
                        // An execute-block container first adds its PostAction, with the
                        // PostAction's block attribute set to the container's name. The block
                        // itself is then registered through AddBlock.
                        if (tmp.PostAction != null)
                        {
                            CommandMember m = tmp.PostAction.GetAttributeMemberIfExists("block");
                            if (m != null)
                            {
                                m.SetValue(sourceCommand.GetAttributeMemberIfExists("name").GetValue(), false);
                            }
                            AddANewCommand(tmp.PostAction);
                        }
                    }

                    scenarioTabControl.AddBlock((BlockCommandContainer)sourceCommand);
                    return;
                }

                //handle everything else
                editChangedDefineComponent(Singleton.s_singleton.GetSelectedScenarioTreeList().getName(), true);

                if (GetTreelist().FocusedNode != null)
                {
                    GetTreelist().getName();
                    // For a transaction, currentTrans becomes its name when "begin" is non-empty,
                    // and "" otherwise.
                    if (sourceCommand.CommandType.ToLower() == "transaction")
                        SBEManager.currentTrans = sourceCommand.GetAttributeMember("begin").GetValue().Length != 0 ? sourceCommand.GetAttributeMember("name").GetValue() : "";
                   
                    BelmetoCommand parent = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode);
                    // A focused onfail, loop, block or else container receives the command as its
                    // last child. If it refuses the command, placement falls through to the
                    // sibling case below.
                    if (parent.GetCommandType().CompareTo("onfail") == 0 || parent.GetCommandType().CompareTo("loop") == 0 ||
                        parent.GetCommandType().CompareTo("block") == 0
                        || parent.GetCommandType().CompareTo("else") == 0)
                    {
                        if (parent.CanAcceptDropFrom(sourceCommand))
                        {
                            BelmetoCommand anchor = null;
                            if (parent.Count > 0)
                                anchor = parent[parent.Count - 1];
                            GetTreelist().DropHere(parent, sourceCommand, anchor);
                            return;
                        }
                    }
                    else if (parent.GetCommandType().CompareTo("switch") == 0 && sourceCommand.GetCommandType().CompareTo("case") == 0
                        && parent.CanAcceptDropFrom(sourceCommand))
                    {
                        BelmetoCommand anchor = null;
                        if (parent.Count > 0)
                            anchor = parent[parent.Count - 1];
                        GetTreelist().DropHere(parent, sourceCommand, anchor);
                        return;
                    }
                    else if (parent.GetCommandType().CompareTo("if") == 0 && parent.CanAcceptDropFrom(sourceCommand))
                    {
                        BelmetoCommand anchor = null;
                        BelmetoCommand ifLoop = parent[0];
                        if (ifLoop.Count > 0)
                            anchor = ifLoop[ifLoop.Count - 1];
                        GetTreelist().DropHere(ifLoop, sourceCommand, anchor);
                        return;
                    }
                    // Default placement: right after the focused command, inside the focused
                    // command's parent.
                    BelmetoCommand dropParent = parent.GetParent();
                    if (dropParent != null)
                    {
                        BelmetoCommand anchor = parent;
                        //handled special case that the last command and 
                        if (sourceCommand.CommandType == dropParent.CommandType &&
                            sourceCommand.CommandType == "findbitmap")
                        {
                            dropParent = dropParent.GetParent();
                            anchor = dropParent[dropParent.Count - 1];
                        }
                        if (dropParent != null && dropParent.CanAcceptDropFrom(sourceCommand))
                        {
                            // Auto-expand is switched off only around the drop and is switched
                            // back on right after.
                            GetTreelist().AllowAutoExpand = false;
                            GetTreelist().DropHere(dropParent, sourceCommand, anchor);
                            GetTreelist().AllowAutoExpand = true;
                            return;
                        }
                    }
                }

                //copy things when we can't find the source list.  At the end of the list.
                GetTreelist().AllowAutoExpand = false;
                // With nothing focused, or no container that accepts the command, it is appended
                // at the end of the scenario.
                scenarioTabControl.DropitAtLastPosition(sourceCommand);
                GetTreelist().AllowAutoExpand = true;

                return;
            }
            finally
            {
                BelmetoCommand.m_bIsLoading = false;
            }

        }
    }
}
