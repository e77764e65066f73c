/*
 * Event handlers and helpers for the main window's menus, toolbars, context menus and timer,
 * mostly passing each click on to the scenario tree list, the property grid, the project manager
 * or the graphical scenario view. The field m_scenariolayoutview decides whether an action goes to
 * the tree list from GetTreelist() or to sbgTabControl. Every image and attribute handler starts
 * from GetSelectedPropertyDescriptor, which prefers a popup property grid over
 * propertyGridControl1 when one is set. Project switching runs from the File menu or a folder
 * browser through ProjectManager into UpdateOnProjectSwitching, which repopulates the navigator
 * and intro page. A timer keeps the undo/redo buttons, the other button states and the window
 * caption in step with the tree list between user actions.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;
using System.ComponentModel;
using ScenarioBuilder.DataTypes;
using System.Windows.Forms;
using System.IO;
using ScenarioBuilder.Utils;
using System.Diagnostics;
using System.Drawing;
using DevExpress.XtraTreeList;
using ScenarioBuilder.Forms;
using ScenarioBuilder.UI;
using DevExpress.XtraBars;
using System.Data;
using System;

namespace ScenarioBuilder.Forms
{
    public partial class mainForm : XtraForm, IMRUClient
    {
        /// <summary>
        /// Moves the focused tree node one place down among its siblings. Nothing happens when
        /// there is no focused node, when it is the last child (no NextNode), or when it has no
        /// parent node. Otherwise the parent, the focused command and the command after it are
        /// handed to DropHere, but only if the parent accepts the moved command.
        /// </summary>
        private void toolStripButtonDown_Click(object sender, EventArgs e)  
        {
            // We can only move code blocks that are inside another code block.
            if( GetTreelist().FocusedNode == null )
                return ;

            // Perform the action
            //
            if( GetTreelist().FocusedNode.NextNode != null
                && GetTreelist().FocusedNode.ParentNode != null
                )
            {
                // All three commands come from the data records behind the nodes, so the nodes'
                // records must be BelmetoCommand instances or the casts throw.
                BelmetoCommand parentCommand = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode.ParentNode);
                BelmetoCommand commandFrom = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode);
                BelmetoCommand commandTo = (BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode.NextNode);
    
                if (parentCommand.CanAcceptDropFrom(commandFrom))
                    GetTreelist().DropHere(parentCommand,commandFrom, commandTo);

                // In graphical mode the graphical tabs are rebuilt from the selected scenario's
                // tree list, so they show the order the tree now has.
                if(m_scenariolayoutview == ScenarioLayoutView.Graphical  )
                {
                    this.sbgTabControl.reloadSBGItems(Singleton.s_singleton.GetSelectedScenarioTreeList());
                
                }


            }
        }


        /// <summary>
        /// Handles a click on a project item in the "switch to project" submenu. The item's text is
        /// the project key that fileToolStripMenuItem_DropDownOpening put there, and it is passed
        /// unchanged to SetWorkingProject; an empty text is ignored.
        /// </summary>
        public void OnSwitchProjectClicked(object sender, EventArgs e)
        {
            ToolStripMenuItem item = (ToolStripMenuItem)sender;
            if (item != null)
            {
                string filename = item.Text;
                if (filename.Length > 0)
                {
                    ProjectManager.sManager.SetWorkingProject(filename);
                }
            }
        }

        /// <summary>
        /// Refreshes the navigator and the intro page only when the scenario folder of the working
        /// project differs from the MRU manager's current directory. Repeated calls with the same
        /// folder do nothing, because CurrentDir is updated before the reload.
        /// </summary>
        public void UpdateOnProjectSwitching()
        {
            string currentScenarioFolder = ProjectManager.sManager.GetScenarioFolder();
            if (mruManager.CurrentDir != currentScenarioFolder)
            {
                mruManager.CurrentDir = currentScenarioFolder;
                this.accordionNavigator.PopulateComponents();
                this.accordionNavigator.PopulateScenarios();
                ReloadIntroPage();
            }
            return;
        }

        /// <summary>
        /// Rebuilds the project submenu each time the File menu opens, so it always reflects the
        /// project list at that moment. Each dictionary key becomes the item text and each value
        /// its tooltip. The working project is checked. An empty list leaves the submenu disabled
        /// and with no items.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            this.switchToProjectToolStripMenuItem.DropDownItems.Clear();
            Dictionary<string, string> existingProjects = ProjectManager.sManager.GetExistingProjectsForFileMenu();
            if (existingProjects.Count == 0)
            {
                this.switchToProjectToolStripMenuItem.Enabled = false;
            }
            else
            {
                this.switchToProjectToolStripMenuItem.Enabled = true;
                string currentDir = ProjectManager.sManager.GetWorkingProject();
                // Every new item gets OnSwitchProjectClicked. The items are discarded by the Clear
                // call above the next time the menu opens, so their handlers do not pile up.
                foreach (System.Collections.Generic.KeyValuePair<string, string> existingProject in existingProjects)
                {
                    ToolStripMenuItem tempMenuItem = new ToolStripMenuItem(existingProject.Key);
                    if (existingProject.Key == currentDir)
                        tempMenuItem.Checked = true;
                    tempMenuItem.ToolTipText = existingProject.Value;
                    tempMenuItem.Click += new System.EventHandler(this.OnSwitchProjectClicked);
                    this.switchToProjectToolStripMenuItem.DropDownItems.Add(tempMenuItem);
                }
            }
        }

        /// <summary>
        /// Lets the user pick a new project folder and applies it in order. FileManager is updated
        /// first, then the choice is stored under "projectfolder" and written to the ini file, and
        /// only then does the UI refresh. Cancelling the dialog changes nothing.
        /// </summary>
        private void OnBrowseProjectFolder(object sender, System.EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string newProjectFolder = dialog.SelectedPath;
                ScenarioBuilder.Utils.FileManager.SetProjectFolder(newProjectFolder);
                m_scenarioBuilderIni.SetValue("projectfolder", newProjectFolder);
                m_scenarioBuilderIni.Write();
                UpdateOnProjectSwitching();
            }
        }

        /// <summary>
        /// Blocks the tab context menu when the selected block is the scenario container itself, or
        /// when the scenario tab control is not currently hosted in controlContainer2.
        /// </summary>
        private void tabControlMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            BelmetoCommand currentSelectedBlock = scenarioTabControl.GetSelectedBlock();
            if ( currentSelectedBlock is ScenarioCommandContainer
                || !controlContainer2.Controls.Contains(this.scenarioTabControl))
                e.Cancel = true;
        }

        /// <summary>
        /// The undo and redo menu items copy the toolbar buttons' state, so the buttons have to be
        /// set first.
        /// </summary>
        public void SetDoUndoButtonsState()
        {
            toolStripButtonRedo.Enabled = DoUndoList.Current.IsRedoButtonActive();
            toolStripButtonUndo.Enabled = DoUndoList.Current.IsUndoButtonActive();
            redoToolStripMenuItem.Enabled = toolStripButtonRedo.Enabled;
            undoToolStripMenuItem.Enabled = toolStripButtonUndo.Enabled;
        }

        /// <summary>
        /// Each of these property grid events is forwarded to the same-named handler on the custom
        /// grid control, which holds the actual logic.
        /// </summary>
        private void propertyGridControl1_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            propertyGridControl1.propertyGridControl1_FocusedRowChanged(sender, e);
        }

        private void propertyGridControl1_Click(object sender, EventArgs e)
        {
            propertyGridControl1.propertyGridControl1_Click(sender, e);
        }

        /// <summary>
        /// Keeps the graphical view in step after a command changes; in tree view it does nothing.
        /// A command of type "block" only renames its tab and is cast to BlockCommandContainer. Any
        /// other command updates the selected items and the snapshot form. Any exception here is
        /// swallowed, so the caller never sees a failure from the graphical view.
        /// </summary>
        public void updateScenarioGraphicalView(BelmetoCommand command)
        {
            if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                try
                {
                    if (command.CommandType == "block")
                    {
                        scenarioTabControl.SetNameOfBlockInTab((BlockCommandContainer)command);
                    }
                    else
                    {
                        this.sbgTabControl.updateSelectedItems(command);
                        this.sbgTabControl.updateSnapShotForm();
                    }
                }
                catch
                {
                }
            }
        }

        private void propertyGridControl1_ValidatingEditor(object sender, BaseContainerValidateEditorEventArgs e)
        {
            this.propertyGridControl1.propertyGridControl1_ValidatingEditor(sender, e);
        }

        private void propertyGridControl1_CustomRecordCellEdit(object sender, GetCustomRowCellEditEventArgs e)
        {
            this.propertyGridControl1.propertyGridControl1_CustomRecordCellEdit(sender, e);
        }

        /// <summary>
        /// Periodic refresh. It skips everything while the player is playing or paused. The grid
        /// redraw runs on every other tick. Button states, undo/redo and the caption are recomputed
        /// only when the tree list exists and its cache is not valid; a valid cache ends the tick
        /// early.
        /// </summary>
        private void timerInterrupt_Tick(object sender, EventArgs e)
        {
            if( awPlayer.IsPlaying() || awPlayer.IsPaused() ) 
                return ;

            // The following statement forces redraw (when needed) on the property grid whenever user types a character.
            propertyGridControl1.RedrawGridIfNeeded();

            if( GetTreelist() != null && GetTreelist().IsCacheValid() )
                return ;
            
            CalculateButtonsState();
            SetDoUndoButtonsState();

            setFormCaption();
        }

        /// <summary>
        /// Builds the title from the working project, the selected scenario's name and the saved
        /// flag. For example, project "Demo", scenario "Login" and unsaved changes give
        /// "ScenarioBuilder - [Demo] Login*". An empty project name drops the bracket part. With no
        /// selected scenario page the method returns without touching the title.
        /// </summary>
        public void setFormCaption()
        {
            if (scenarioTabControl.SelectedScenarioPage == null)
                return;

            bool isSaved = scenarioTabControl.SelectedScenarioPage.IsSaved;

            string scenarioName = "";
            string projName = "";

            string caption = "ScenarioBuilder - ";

            projName = ProjectManager.sManager.GetWorkingProject();

            if (projName != "")
               caption = caption + "[" + projName + "] ";

            ScenarioCommandContainer scenarioCommandContainer = scenarioTabControl.GetSelectedScenario();
            scenarioName = scenarioCommandContainer.GetScenarioName();
            if (scenarioName != "")
                caption += scenarioName;

            if (!isSaved)
                caption += "*";

            // m_baseText always receives the new caption. Text is assigned only when it differs,
            // so the timer that calls this on each refresh does not reset an unchanged title.
            m_baseText = caption;
            if (!Text.Equals(caption))
                Text = caption;
        }

        /// <summary>
        /// Returns the newest LastWriteTime among the files directly inside the directory, without
        /// recursing. A null or missing directory, or one with no files, yields DateTime.MinValue.
        /// For example, files written at 10:00 and 12:00 give 12:00.
        /// </summary>
        private static DateTime GetLatestWriteTimeFromFileInDirectory(DirectoryInfo directoryInfo)
        {
            if (directoryInfo == null || false == directoryInfo.Exists)
            {
                return DateTime.MinValue;
            }

            FileInfo[] files = directoryInfo.GetFiles();
            DateTime lastCreatedDate = DateTime.MinValue;
            foreach (FileInfo f in files)
            {
                if (f.LastWriteTime > lastCreatedDate)
                    lastCreatedDate = f.LastWriteTime;
            }
            return lastCreatedDate;
        }

        /// <summary>
        /// Returns, in enumeration order, each file whose LastAccessTime is later than every file
        /// before it, so the last entry is the most recently accessed file. For example, access
        /// times 3, 1 and 5 put the first and third files in the list. An empty directory gives an
        /// empty list. Unlike the method above, there is no null or existence check, so
        /// directoryInfo must refer to an existing directory.
        /// </summary>
        private List<FileInfo> GetLastUpdatedFileInDirectory(DirectoryInfo directoryInfo)
        {
            FileInfo[] files = directoryInfo.GetFiles();
            List<FileInfo> retList = new List<FileInfo>();
            DateTime lastCreatedDate = new DateTime(1, 1, 1);
            foreach (FileInfo f in files)
            {
                if (f.LastAccessTime > lastCreatedDate)
                {
                    retList.Add(f);
                    lastCreatedDate = f.LastAccessTime;
                }
            }
            return retList;
        }

        /// <summary>
        /// Startup order. Component paths and the dock size are set first, then the saved window
        /// size is restored and the four dock panels are hidden. After that the system menu is
        /// extended and the front page's panels are activated.
        /// </summary>
        private void mainForm_Load(object sender, EventArgs e)
        {
            FileManager.updateComponentFolderPath();

            UpdateScenarioDockSize();

            Size = ScenarioBuilder.Properties.Settings.Default.Size;

            ShowHideDockPanels(false);

            try
            {
                // Retrieve a Menu object that is a "clone" of the current System Menu.
                m_SystemMenu = SystemMenu.FromForm(this);
                
                // Add separator + new manu item on top.
                m_SystemMenu.InsertSeparator(0);
                // The separator is inserted at position 0 first, and the reset item is then
                // inserted at 0 above it. The result is "Reset Layout" followed by a separator at
                // the top of the menu.
                m_SystemMenu.InsertMenu(0, m_ResetID, "Reset Layout");

                // But this one goes to the bottom of the menu.
                m_SystemMenu.AppendSeparator();
                // A missing system menu is not an error; the form loads without the extra items.
                m_SystemMenu.AppendMenu(m_AboutID, "About ScenarioBuilder...");
            }
            catch (NoSystemMenuException)
            {}

            // The page in front gets its panels now, since without a window manager the window
            // is never activated.
            ActivatePanels();
        }

        /// <summary>
        /// Shows or hides the clipboard, actions, properties and description panels. Only panels in
        /// the opposite state are touched: hiding acts only on Visible panels and showing only on
        /// Hidden ones, so auto-hidden panels are never changed.
        /// </summary>
        private void ShowHideDockPanels(bool doShow)
        {
            DevExpress.XtraBars.Docking.DockPanel[] panels = new DevExpress.XtraBars.Docking.DockPanel[]
                               {dockPanelClipboard, dockPanelActions, dockPanelProperties, dockPanelDescription};

            foreach (DevExpress.XtraBars.Docking.DockPanel panel in panels)
            {
                if( (doShow==false && panel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Visible )||
                    (doShow==true && panel.Visibility == DevExpress.XtraBars.Docking.DockVisibility.Hidden )
                    )
                {
                    panel.Visibility = (doShow==true?(DevExpress.XtraBars.Docking.DockVisibility.Visible):(DevExpress.XtraBars.Docking.DockVisibility.Hidden) );
                    if (doShow == true)
                        panel.Show();
                    else panel.Hide();
                }
            }
        }


        private void mainForm_Deactivate(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the file named by the focused attribute through FileManager.ShellOpen. An empty
        /// value or a path that does not exist does nothing.
        /// </summary>
        private void showToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    string path = member.GetValue();
                    if (path.Length > 0)
                    {
                        if (File.Exists(path))
                        {
                            Process p = new Process();
                            p.StartInfo = FileManager.ShellOpen(path);
                            p.Start();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the child node that the focused attribute belongs to. It walks from the member
        /// to its CommandMembersInChildNode parent and on to the ArrayOfCommandMembersInChildNode
        /// that holds it. If any link in that chain has another type, nothing is removed. The grid
        /// is redrawn so the removed row disappears.
        /// </summary>
        private void removeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    CommandMembersInChildNode childNode = member.GetParent() as CommandMembersInChildNode;
                    if (childNode != null)
                    {
                        ArrayOfCommandMembersInChildNode arrayOfChildNode = childNode.GetParent() as ArrayOfCommandMembersInChildNode;
                        if (arrayOfChildNode != null)
                        {
                            arrayOfChildNode.RemoveChildNode(childNode);
                            this.propertyGridControl1.RedrawGrid();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Closes the retake form and clears the field, so at most one retake form is tracked at
        /// any time.
        /// </summary>
        public void HidePreviousRetakeBitmapButtons()
        {
            if (retakeBitmapForm != null)
            {
                retakeBitmapForm.Close();
                retakeBitmapForm = null;
            }
        }

        /// <summary>
        /// Replaces any open retake form with a new one for the given command.
        /// </summary>
        public void ShowRetakeBitmapButtons(BelmetoCommand command, string scenarioPath)
        {
            HidePreviousRetakeBitmapButtons();
            
            retakeBitmapForm = new RetakeBitmapForm(command);
            retakeBitmapForm.Show();
        }

        /// <summary>
        /// Needs ShowRetakeBitmapButtons to have been called first, because it writes straight into
        /// retakeBitmapForm. It passes the missing bitmap's name to that form, shows its not-found
        /// balloon and always returns true.
        /// </summary>
        public bool RetakeScreenshotForBitmaps(BelmetoCommand parentCommand
                                    , string bitmapname
                                    , int bitmapindex
                                    , bool wasfound
                                    , int ixpos
                                    , int iypos)
        {
            retakeBitmapForm.CapturedImageForAwPlayer = bitmapname;
            retakeBitmapForm.ShowImageNotFoundBalloon();
            return true;
        }

        /// <summary>
        /// Takes a screenshot for the child node that holds the focused attribute; childNode is
        /// null when the parent is some other kind of member. This path sets
        /// RequireRecalculateCoordinates, which the capture-text handler does not. The main form is
        /// hidden before the capture begins.
        /// </summary>
        private void screenshotToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    CommandMemberBase parent = member.GetParent();
                    CommandMembersInChildNode childNode = parent as CommandMembersInChildNode;
                    string blockName = SBEManager.getBlockName();
                    Screenshot screenshot = new Screenshot(false, childNode);
                    screenshot.RequireRecalculateCoordinates = true;
                    Singleton.s_singleton.GetMainForm().MakeItInvisible();
                    screenshot.DoItNormally();
                }
            }
        }
        /// <summary>
        /// Returns the descriptor of the focused row. The popup property grid is used when one is
        /// open, otherwise the docked grid. The result is null when that row's descriptor is not a
        /// CustomPropertyDescriptor.
        /// </summary>
        private CustomPropertyDescriptor GetSelectedPropertyDescriptor()
        {
            MyPropertyGridControl gridControl = this.propertyGridControl1;
            if (Singleton.s_singleton.PopupPropertyGrid != null)
            {
                gridControl = Singleton.s_singleton.PopupPropertyGrid;
            }
            return gridControl.GetPropertyDescriptor(gridControl.FocusedRow) as CustomPropertyDescriptor;
        }

        //capture text button
        private void captureTextToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the screenshot handler, but without asking for the coordinates to be
            // recalculated.
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    CommandMemberBase parent = member.GetParent();
                    CommandMembersInChildNode childNode = parent as CommandMembersInChildNode;
                    string blockName = SBEManager.getBlockName();
                    Screenshot screenshot = new Screenshot(false, childNode);
                    Singleton.s_singleton.GetMainForm().MakeItInvisible();
                    screenshot.DoItNormally();
                }
            }
        }

        /// <summary>
        /// Lets the user pick an image variable defined in the selected scenario's subcommands and
        /// stores it in the focused attribute wrapped in percent signs. For example, "logo" becomes
        /// "%logo%". Cancelling the picker leaves the attribute unchanged.
        /// </summary>
        private void chooseVariableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                ScenarioCommandContainer scenarioCommandContainer = scenarioTabControl.GetSelectedScenario();
                List<string> variables = new List<string>();
                scenarioCommandContainer.GetImageVariableListFromSubcommands(scenarioCommandContainer, ref variables);
                // keys and values are two copies of the same names. Sorting keys with values
                // alongside leaves values in sorted order, for example ["b", "a"] becomes ["a",
                // "b"], and that order replaces the list. Duplicates are kept.
                string[] keys = variables.ToArray();
                string[] values = variables.ToArray();
                Array.Sort(keys, values);
                variables.Clear();
                variables.AddRange(values);
                PickVariableForm dialog = new PickVariableForm();
                dialog.Variables = variables;
                DialogResult result = dialog.ShowDialog();
                if (result != DialogResult.OK)
                {
                    return;
                }
                // The member is looked up only after the dialog closes with OK.
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    string variableName = String.Format("%{0}%", dialog.SelectedVariable);
                    member.SetValue(variableName, true);
                    this.propertyGridControl1.RedrawGrid();
                }
            }
        }

        //load button
        private void loadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Loads an image file from the project's images folder into the focused attribute,
            // then sets the sibling xsize and ysize attributes to the image's pixel size.
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    // Both lower- and upper-case forms of each extension are listed, so the file
                    // dialog shows files with either form.
                    List<string> extensions = new List<string> { ".bmp", ".png", ".jpg", ".BMP", ".PNG", ".JPG" };
                    LoadFile dialog = new LoadFile(ProjectManager.sManager.GetImagesFolder(), extensions, "Select an image");
                    
                    dialog.loadFiles();
                    dialog.ShowDialog();
                    //did the user click Apply?
                    if (dialog.isApply)
                    {
                        // An invalid path reopens the dialog, after a message, until the user
                        // picks a valid name or presses Cancel; Cancel ends the handler without
                        // any change.
                        if (false == Misc.IsValidFileName(dialog.textSelectedFile, true))
                        {
                            do
                            {
                                TopMostMessageBox.Show("The selected file path contains some invalid characters: \n\n" + dialog.textSelectedFile + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n", "Invalid characters in filename", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                dialog = new LoadFile(ProjectManager.sManager.GetImagesFolder(), extensions, "Select an Image");
                                dialog.loadFiles();
                                dialog.ShowDialog();
                                if (dialog.isCancel == true)
                                    return;
                            }
                            while (false == Misc.IsValidFileName(dialog.textSelectedFile, true));
                        }
                        //set the attribute value and redraw grid to show the new value
                        des.m_Property.Value = dialog.textSelectedFile;
                        this.propertyGridControl1.RedrawGrid();

                        // This part expects the attribute's parent to be a child node that has
                        // xsize and ysize attributes. For example, a 640×480 image stores "640"
                        // and "480".
                        System.Drawing.Bitmap captureImage;
                        CommandMemberBase parent = member.GetParent();
                        CommandMembersInChildNode childNode = parent as CommandMembersInChildNode;
                        CommandMember xsize = childNode.GetIfExists("xsize", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
                        CommandMember ysize = childNode.GetIfExists("ysize", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
                        captureImage = new Bitmap(dialog.textSelectedFile);
                        xsize.SetValue(captureImage.Size.Width.ToString(),true);
                        ysize.SetValue(captureImage.Size.Height.ToString(),true);
                        // The bitmap is disposed right after its size is read; a Bitmap built from
                        // a file keeps that file locked until disposal.
                        captureImage.Dispose();
                        CommandMember x = childNode.GetIfExists("xpos", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
                        CommandMember y = childNode.GetIfExists("ypos", CommandMemberIsFrom.ATTRIBUTEINCHILDNODE);
                    }
                }
            }
        }

        //contrast button
        private void contrastToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            // Opens the contrast editor for the image named by the focused attribute. Any
            // exception in this flow, such as a missing descriptor on the row reached after moving
            // focus, is caught and shown as the "no images" message.
            try
            {
                CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
                if (des != null)
                {
                    CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                    if (member != null)
                    {
                        string path = member.GetValue();
                        if (path.Length > 0)
                        {
                            if (File.Exists(path))
                            {
                                // The Process is never started; its StartInfo.FileName only
                                // carries the image path into the Contrast form.
                                Process p = new Process();
                                p.StartInfo.FileName = path;

                                CommandMemberBase parent = member.GetParent();
                                // Focus moves four rows down the docked grid, and the member on
                                // that row, not the image attribute, is passed to Contrast as its
                                // target. This relies on that row being a fixed four rows below
                                // the image path.
                                this.propertyGridControl1.FocusNext();
                                this.propertyGridControl1.FocusNext();
                                this.propertyGridControl1.FocusNext();
                                this.propertyGridControl1.FocusNext();

                                CustomPropertyDescriptor desNew = this.GetSelectedPropertyDescriptor();
                                CommandMember member1 = desNew.m_Property.CommandMemberBase as CommandMember;
                                Contrast contrast = new Contrast(p.StartInfo.FileName,member1);
                                contrast.StartPosition = FormStartPosition.CenterScreen;
                                contrast.TopMost = true;
                                contrast.Show();
                            }
                        }
                    }
                }
            }

            catch
            {
                MessageBox.Show("There are no Images currently displayed. Please Capture or Load and image.");
            }
        }

        //contextMenu
        private void contextMenuStripScreenshot_Opening(object sender, CancelEventArgs e)
        {
            //Checks if the filepath given is valid or not, if yes then enable the show and contrast buttons else disable them
            this.showToolStripMenuItem.Enabled = false;
            // Both items are disabled first, so they stay disabled unless the focused attribute
            // names an existing file.
            this.contrastToolStripMenuItem.Enabled = false;
            CustomPropertyDescriptor des = this.GetSelectedPropertyDescriptor();
            if (des != null)
            {
                CommandMember member = des.m_Property.CommandMemberBase as CommandMember;
                if (member != null)
                {
                    string path = member.GetValue();
                    if (path.Length > 0)
                    {
                        if (File.Exists(path))
                        {
                            this.showToolStripMenuItem.Enabled = true;
                            this.contrastToolStripMenuItem.Enabled = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cancels the tree context menu when the scenario tab control is not hosted in
        /// controlContainer2. Otherwise each item is enabled from the matching query on the tree
        /// list; the delete item follows CanCut.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            if (!controlContainer2.Controls.Contains(this.scenarioTabControl))
            {
                e.Cancel = true;
                return;
            }

            deleteToolStripMenuItem.Enabled = GetTreelist().CanCut();
            removeToolStripMenuItem1.Enabled = GetTreelist().CanRemove();
            moveLeftToolStripMenuItem.Enabled = GetTreelist().CanMoveLeft();
            addToFavoritesToolStripMenuItem.Enabled = GetTreelist().CanAddFavorites();
            moveRightToolStripMenuItem.Enabled = GetTreelist().CanMoveRight();
            copyToolStripMenuItem.Enabled = GetTreelist().CanCopy();
            pasteToolStripMenuItem.Enabled = GetTreelist().CanPaste();
            toolStripMenuSelectSimilar.Enabled = GetTreelist().CanSelectSimilar();
        }

        /// <summary>
        /// Cut passes false and refreshes the clipboard panel. The remove handler below passes true
        /// and does not refresh it.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().Cut(false);
            reloadClipboardListView();
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            doCopy();
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().Paste();
        }

        private void moveLeftToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().MoveLeft();
        }

        private void moveRightToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GetTreelist().MoveRight();
        }

        /// <summary>
        /// Only a single selected node can be added to favorites, and the focused node's command is
        /// the one added.
        /// </summary>
        private void addToFavoritesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (GetTreelist().Selection.Count == 1)
            {
                AddCommandToFavorites((BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode));
            }
        }

        private void removeToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            GetTreelist().Cut(true);
        }

        private void toolStripMenuSelectSimilar_Click(object sender, EventArgs e)
        {
            GetTreelist().SelectSimilarItems();
        }

        /// <summary>
        /// Removes the block shown in the selected tab and keeps a nearby tab selected. The
        /// selected tab must be a BlockTabPage or the cast throws. The block name is read before
        /// removal so the graphical view can drop its execute block; errors from that step are
        /// ignored.
        /// </summary>
        private void removeBlockToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ScenarioTabPage tabPage = scenarioTabControl.SelectedScenarioPage;
            int currentTabIndex = tabPage.TabPages.IndexOf(tabPage.SelectedTabPage);
            BlockTabPage blocktabpage = (BlockTabPage)tabPage.SelectedTabPage;
            string blockName = blocktabpage.GetBlock().GetAttributeMember("name").GetValue();
            scenarioTabControl.RemoveBlock(blocktabpage.GetBlock());
            
            try
            {
                sbgTabControl.removeExecuteBlock(blockName);
            }
            catch { }
            
            // Keeps the same index when a later tab slid into it, otherwise selects the new last
            // tab. For example, removing index 2 of 3 tabs leaves 2 tabs, so index 1 is selected.
            // Removing index 0 of 3 keeps index 0.
            if (tabPage.TabPages.Count > currentTabIndex)
                tabPage.componentTabControl.SelectedTabPageIndex = currentTabIndex;
            else
                tabPage.componentTabControl.SelectedTabPageIndex = (tabPage.TabPages.Count - 1);
        }

        /// <summary>
        /// Both items start hidden and quick add is not shown here. The remove item becomes visible
        /// only for a file node directly under the "Favorites" folder. File nodes elsewhere, or
        /// with no parent, cancel the menu. Nodes without a file name open the menu with both items
        /// hidden.
        /// </summary>
        private void contextMenuTreeListNavigator_Opening(object sender, CancelEventArgs e)
        {
            this.quickAddToolStripMenuItem.Visible = false;
            this.removeToolStripMenuItem2.Visible = false;
            TreeListNode node = treeListNavigator.FocusedNode;
            if (node != null)
            {
                TreeListNavigatorDescriptor des = node.Tag as TreeListNavigatorDescriptor;
                if (des != null && des.m_filename.Length > 0)
                {
                    TreeListNode parentNode = node.ParentNode;
                    if (parentNode != null)
                    {
                        // Favorites folder
                        TreeListNavigatorDescriptor favoritesFolder = parentNode.Tag as TreeListNavigatorDescriptor;
                        // The parent's tag is used without a null check, so every parent node of a
                        // file node must carry a TreeListNavigatorDescriptor.
                        if (favoritesFolder.m_displayname.CompareTo("Favorites") == 0)
                        {
                            // Enable it
                            this.removeToolStripMenuItem2.Visible = true;
                        }
                        else
                        {
                            // Not inside Favorites folder
                            e.Cancel = true;
                        }
                    }
                    else
                    {
                        e.Cancel = true;
                    }
                }
            }
        }

        private void quickAddToolStripMenuItem_Click(object sender, EventArgs e)
        {
            QuickAdd();
        }

        /// <summary>
        /// Deletes a favorite's file from disk, with the same Favorites-folder check as the menu
        /// opening handler, then reloads the favorites tree. A file that no longer exists is
        /// skipped and the tree is still reloaded.
        /// </summary>
        private void removeToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            TreeListNode node = treeListNavigator.FocusedNode;
            if (node != null)
            {
                TreeListNavigatorDescriptor des = node.Tag as TreeListNavigatorDescriptor;
                if (des != null && des.m_filename.Length > 0)
                {
                    TreeListNode parentNode = node.ParentNode;
                    if (parentNode != null)
                    {
                        // Favorites folder
                        TreeListNavigatorDescriptor favoritesFolder = parentNode.Tag as TreeListNavigatorDescriptor;
                        if (favoritesFolder.m_displayname.CompareTo("Favorites") == 0)
                        {
                            string filename = des.m_filename;
                            if (File.Exists(filename))
                                File.Delete(filename);
                            
                            treeListNavigator.ReloadFavorites();
                        }

                    }
                }
            }

        }

        private void scenarioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            NewScenario(null);
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LoadScenario();
        }

        private void saveScenarioToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveScenario();
        }

        /// <summary>
        /// The two "save as" handlers differ only in the extension list passed to SaveScenarioAs:
        /// ".xml" here and ".awf" below.
        /// </summary>
        private void saveScenarioAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            List<string> extensions = new List<string> { ".xml" };
            SaveScenarioAs(scenarioTabControl.SelectedScenarioPage, "", extensions);
            
        }

        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            List<string> extensions = new List<string> { ".awf" };
            SaveScenarioAs(scenarioTabControl.SelectedScenarioPage, "", extensions);
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void playToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Play(this);
        }

        private void playToToolStripMenuItem_Click(object sender, EventArgs e)
        {
            PlaySelection(false, false, true, false);
        }

        /// <summary>
        /// In graphical mode the graphical view adds its own selection to favorites. In tree view
        /// only a single selected node is added.
        /// </summary>
        private void toolStripButtonAddToFavorites_Click(object sender, EventArgs e)
        {
            if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
            {
                this.sbgTabControl.addItemsToFavorite();
                return;
            }
            if (GetTreelist().Selection.Count == 1)
            {
                AddCommandToFavorites((BelmetoCommand)GetTreelist().GetDataRecordByNode(GetTreelist().FocusedNode));
            }
        }

        private void stopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FireStopPlaying();
        }

        /// <summary>
        /// Stops playback and then makes the main form visible again. The toolbar stop button calls
        /// Stop alone and does not restore visibility.
        /// </summary>
        private void FireStopPlaying()
        {
            Stop();
            MakeItVisible();
        }

        private void sendToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            Send(null);
        }
        /// <summary>
        /// Runs the options dialog and then re-reads the hotkeys every time. The project folder and
        /// working project are saved before the dialog and compared after it, and components,
        /// scenarios and the intro page are reloaded only if either one changed.
        /// </summary>
        private void optionsToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            Options opciones = new Options();
            opciones.StartPosition = FormStartPosition.CenterParent;
            opciones.Init(m_scenarioBuilderIni);
            string currentProjectFolder = FileManager.GetProjectFolder();
            string currentInternalProjectName = ProjectManager.sManager.GetWorkingProject();
            opciones.ShowDialog();
            
            ReadHotkeys();

            if (currentProjectFolder != FileManager.GetProjectFolder()
                || currentInternalProjectName != ProjectManager.sManager.GetWorkingProject()
                )
            {
                // reload component files
                this.accordionNavigator.PopulateComponents();
                this.accordionNavigator.PopulateScenarios();

                ReloadIntroPage();
            }
        }

        /// <summary>
        /// The intro tab is closed before it is added again, so the refreshed page replaces the old
        /// one.
        /// </summary>
        public void ReloadIntroPage()
        {
            scenarioTabControl.CloseIntroPage();
            AddIntroTab();
        }

        private void relayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Relayout();
        }
        public void helpContentsToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            FireShowHelp();
        }

        /// <summary>
        /// Opens the PDF guide with the default viewer. The path is made by plain concatenation, so
        /// s_initialCurrentPath has to end with a directory separator. If the file does not exist,
        /// nothing happens. A failure to start the viewer is shown in a message box.
        /// </summary>
        public void FireShowHelp()
        {
            String helpfile = ScenarioBuilder.Utils.FileManager.s_initialCurrentPath + @"ScenarioBuilderGuide.pdf";

            // If the help file exists, then show it with the default viewer.
            if (File.Exists(helpfile))
            {
                Process helpfileProcess = new Process();
                helpfileProcess.StartInfo = FileManager.ShellOpen(helpfile);

                try
                {
                    helpfileProcess.Start();
                }
                catch (Exception ex)
                {
                   ScenarioBuilder.Utils.TopMostMessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK);
                }            
            }
        }
        public void aboutScenarioBuilderToolStripMenuItem_Click(object sender, System.EventArgs e)

        {
            About_Click();
        }

        private void toolStripButtonSave_Click(object sender, EventArgs e)
        {
            SaveScenario();
        }

        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            NewScenario(null);
            
        }

        private void toolStripButtonPlay_Click(object sender, EventArgs e)
        {
            Play(this);
        }

        /// <summary>
        /// In graphical mode the graphical control sets and plays the selected steps. Otherwise the
        /// tree selection is played with the same flags as the "play to" menu item. Any exception
        /// is shown to the user instead of being passed on.
        /// </summary>
        private void toolStripButtonPlaySteps_Click(object sender, EventArgs e)
        {
            try
            {
                if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
                {
                    sbgTabControl.setAndPlaySelectedSteps();
                }else
                {
                    PlaySelection(false, false, true, false);
                }
            }
            catch (Exception ex)
            {
                TopMostMessageBox.Show(ex.Message, "Error");
            }
        }

        private void toolStripButtonStop_Click(object sender, EventArgs e)
        {
            Stop();
        }

        private void toolStripButtonSend_Click(object sender, EventArgs e)
        {
            Send(null);
        }

    }
}
