/*
 * Handles the navigator tree, Save As, form closing, and moving scenarios into and out of a
 * project. Double-clicking a navigator node adds its command, depending on m_layout and the layout
 * view. Send checks the server or export folder, then calls ParseScenario. ParseScenario walks
 * play commands depth first and calls SendScenario for each scenario, which uploads or copies its
 * referenced files and a temporary saved copy of the scenario. Three lists are shared through this
 * chain: files sent, files not sent, and reasons. Every failure adds one entry to both of the last
 * two, so they stay index-aligned. Import copies the files a scenario references into the project
 * folders, rewrites its paths and saves it in the project.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraBars;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;
using ScenarioBuilder.Forms.HTML;
using System.IO;
using System.Windows;
using Ionic.Zip;
using Microsoft.Win32;


namespace ScenarioBuilder.Forms
{
    public partial class mainForm : XtraForm, IMRUClient
    {
        /// <summary>
        /// Double click event on a ScenarioBuilder Treelist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void treeListNavigator_DoubleClick(object sender, EventArgs e)
        {
            // The focused node is used, not the node under the mouse. With nothing focused the
            // double click does nothing.
            TreeListNode nodeCurr = treeListNavigator.FocusedNode;

            if (nodeCurr == null)
            {
                return;
            }

            // A block name, always add it...
            if (m_layout <= 1 && 
                m_scenariolayoutview == ScenarioLayoutView.Graphical )
            {
                // In this mode the method returns here. The node goes to the graphical tab control
                // whether or not it carries a file name, and the QuickAdd, load and help steps
                // below are not reached.
                sbgTabControl.addCommandFromList(nodeCurr);

                // If a definecomponent, also add definee block
                sbgTabControl.addDefineComponent(nodeCurr);
                return;
            }

            // Only nodes whose Tag is a TreeListNavigatorDescriptor with a non-empty m_filename
            // are commands. Nodes without a descriptor, or with an empty file name, fall through
            // and nothing happens.
            TreeListNavigatorDescriptor treeListNodeExtra = nodeCurr.Tag as TreeListNavigatorDescriptor;

            if (treeListNodeExtra != null && treeListNodeExtra.m_filename.Length > 0)
            {
                // Layouts above 1 hand the node to QuickAdd and skip loading the command and
                // showing its help.
                if ( m_layout > 1 )
                {
                    QuickAdd();
                    return;
                }

                BelmetoCommand belmetoCommand;

                // Add Command to TreeList.
                belmetoCommand = DataTypes.CommandFactory.LoadCommand(treeListNodeExtra.m_filename);

                // The command is loaded fresh from its file on every double click, so adding the
                // same node twice gives two separate command objects.
                AddANewCommand(belmetoCommand);

                if (m_scenariolayoutview == ScenarioLayoutView.Graphical)
                {
                    if (belmetoCommand.CommandType == "block")
                    {                        
                        sbgTabControl.initTabControl();
                    }
                    else
                    {
                        sbgTabControl.reloadSBGItems(Singleton.s_singleton.GetSelectedScenarioTreeList());
                    }
                }
                                                
                if (belmetoCommand.HasHtmlHelp())
                {
                    try
                    {
                        // The ini key is built per command type and is also passed to HtmlDisplay.
                        // An ini value of exactly "1" for that key stops the help window from
                        // opening.
                        string ini = "donotopen_" + belmetoCommand.GetCommandType();
                        if (m_scenarioBuilderIni.GetValue(ini).CompareTo("1") != 0)
                        {
                            int pWidth = 0;
                            int pHeight = 0;
                            // Width and height start at 0 and are filled through ref, so anything
                            // GetHelpSize leaves unset reaches HtmlDisplay as 0.
                            belmetoCommand.GetHelpSize(ref pWidth, ref pHeight);
                            HtmlDisplay HTMLHelpWindow = new HtmlDisplay(belmetoCommand.GetHtmlHelp(), ini, pWidth, pHeight);
                            HTMLHelpWindow.Show();
                        }
                    }
                    catch (Exception msg)
                    {
                        // A failure while reading the ini or building the help window only shows a
                        // message. The command added above stays in the scenario.
                        TopMostMessageBox.Show(msg.Message, "Error");
                    }
                }
            }
        }

        /// <summary>
        /// Before a focus occurs on a ScenarioBuilder treelist.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListNavigator_BeforeFocusNode(object sender, BeforeFocusNodeEventArgs e)
        {
            TreeListNode nodeCurr = e.Node;
            if (nodeCurr != null)
            {
                TreeListNavigatorDescriptor treeListNodeExtra = nodeCurr.Tag as TreeListNavigatorDescriptor;
                // The focused-cell background is used only for command nodes, those with a file
                // name. Category nodes get focus without the highlight.
                if (treeListNodeExtra != null && treeListNodeExtra.m_filename.Length > 0)
                {
                    treeListNavigator.Appearance.FocusedCell.Options.UseBackColor = true;
                }
                else
                {
                    treeListNavigator.Appearance.FocusedCell.Options.UseBackColor = false;
                }
            }
        }

        /// <summary>
        /// Shown editor occurs when the focus cell editor is shown.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void treeListNavigator_ShownEditor(object sender, EventArgs e)
        {
            // The highlight is switched off while an editor is open. The next BeforeFocusNode
            // turns it back on if the newly focused node is a command.
            treeListNavigator.Appearance.FocusedCell.Options.UseBackColor = false;
        }

        /// <summary>
        /// TooltipControl event manager. If the component has a tooltip.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolTipControllerNavigationTree_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            TreeList tree = e.SelectedControl as TreeList; // TreeList déclenche l'événement.
            if (tree != null)
            {
                // On determine l'objet concerné (node, column...)
                TreeListHitInfo hit = tree.CalcHitInfo(e.ControlMousePosition);

                // Si l'objet est une cellule d'un node...
                if (hit.HitInfoType == HitInfoType.Cell && hit.Node != null)
                {
                    // On crée le "cellInfo" pour le tooltipControl
                    TreeListCellToolTipInfo cellInfo = new TreeListCellToolTipInfo(hit.Node, hit.Column, null);

                    // The tooltip text comes from the node's descriptor. Nodes without a
                    // descriptor, or with an empty m_tooltip, leave e.Info unset, so no tooltip
                    // shows.
                    TreeListNavigatorDescriptor nodeExtra = hit.Node.Tag as TreeListNavigatorDescriptor;

                    if (nodeExtra != null && nodeExtra.m_tooltip.Length > 0)
                    {
                        // cellInfo identifies the hovered node and column as the tooltip's object,
                        // so moving to another cell counts as a different object.
                        e.Info = new DevExpress.Utils.ToolTipControlInfo(cellInfo, nodeExtra.m_tooltip);
                    }
                }
            }
        }

        /// <summary>
        /// Save the current Scenario as....
        /// </summary>
        /// <param name="selectedPage"></param>
        /// <param name="originalname"></param>
        /// <param name="filter"></param>
        /// <returns></returns>
        public bool SaveScenarioAs(ScenarioTabPage selectedPage, string originalname, List<string> filter)
        {

            // The flag is cleared at the start of every Save As, whether or not the user confirms
            // the dialog.
            IsOnFailureMissingWarningShown = false;

            // Without a scenario folder the method returns false and shows no dialog.
            string defaultFolder = ProjectManager.sManager.GetScenarioFolder();
            if (string.IsNullOrEmpty(defaultFolder))
                return false;

            // The dialog lists the scenario folder's files under the given filter. isApply tells
            // whether the user confirmed a name.
            SaveFile saveF = new SaveFile(defaultFolder, filter, "Save Scenario As");
            saveF.loadFiles();

            saveF.ShowDialog();

            if (saveF.isApply)
            {
                // Check if there's an opened too with the same name...

                string newFileName = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), saveF.textSelectedFile);

                // Another tab already holding the target file is closed before the write, so no
                // open tab keeps the file's old contents.
                ScenarioTabPage aPage = scenarioTabControl.FindScenarioTab(newFileName);
                if (null != aPage)
                {
                    scenarioTabControl.CloseScenario(aPage);
                }

                // Acutal Save As
                selectedPage.SaveScenario(newFileName);

                // The MRU list gets the full path inside the scenario folder, the same path the
                // scenario was just saved to.
                mruManager.Add(Path.Combine(ProjectManager.sManager.GetScenarioFolder(), saveF.textSelectedFile));
                selectedPage.IsSaved = true;
                // The component and scenario lists are rebuilt so the new file appears in the
                // navigator.
                accordionNavigator.PopulateComponents();

                setFormCaption();
                accordionNavigator.PopulateScenarios();
                return true;
            }
            else
            {
                // A cancelled dialog still refreshes the caption and scenario list, then returns
                // false.
                setFormCaption();
                accordionNavigator.PopulateScenarios();
            }

            return false;
        }

        /// <summary>
        /// When the main form is closing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only closes started by the user ask to save. Other close reasons, such as Windows
            // shutdown or Application.Exit, skip the prompt and go straight to saving settings.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // User closing...
                if (!AskToSaveAllScenariosFirst())
                {
                    // Cancelling keeps the form open and skips everything below: hotkeys stay
                    // registered and no settings are written.
                    e.Cancel = true;

                    return;
                }
            }

            UnregisterHotkeys();
            // A minimized or hidden window writes no geometry, so the values saved last time are
            // kept.
            if ((WindowState != FormWindowState.Minimized) && Visible)
            {
                // Lets store our position.
                Size stored_size = Size;
                Point stored_location = Location;

                // Try to make sense of the size/location of the window. Reference is Microsoft doc on RestoreBounds
                if (WindowState == FormWindowState.Maximized)
                {
                    // RestoreBounds holds the normal-state bounds of a maximized window, so the
                    // next start opens unmaximized at the size the user last had.
                    stored_size = RestoreBounds.Size;
                    stored_location = RestoreBounds.Location;
                }

                // The settings keep one geometry pair per layout. The live window goes into the
                // pair for the current layout, and the other pair comes from the fields holding
                // the inactive layout. For example, closing in layout 2 at 800x600 writes 800x600
                // to Layout2Size, while Size takes m_size1.
                if ( m_layout == 1)
                {
                    // Store full layout size
                    Properties.Settings.Default.Size = stored_size;
                    Properties.Settings.Default.Location = stored_location;

                    Properties.Settings.Default.Layout2Size = m_layout2Size;
                    Properties.Settings.Default.Layout2Location = m_layout2Location;
                    
                }
                else
                {
                    // Store full layout size
                    Properties.Settings.Default.Size = m_size1;
                    Properties.Settings.Default.Location = m_location1;

                    // Store the current layout size.
                    Properties.Settings.Default.Layout2Size = stored_size;
                    Properties.Settings.Default.Layout2Location = stored_location;
                }
                Properties.Settings.Default.Save();

                // Layout 1 writes the full docking file only while a scenario tab is selected. Any
                // other layout writes the minimal docking file.
                if (m_layout == 1)
                {
                    // The help page in front hides the panels; the layout was saved as it came
                    // to the front (ActivatePanels).
                    if (scenarioTabControl.SelectedTabPage is ScenarioTabPage)
                        saveDockingLayout(FullLayoutDockSettingsFile);
                }
                else
                {
                    saveDockingLayout(MinLayoutDockSettingsFile);
                }
            }

            // The tray icon is hidden before it is disposed, so it leaves the notification area
            // along with the form.
            notifyIcon1.Visible = false;
            notifyIcon1.Dispose();
        }

        /// <summary>
        /// Sends one scenario's files, without recursing: literal file-path members of its non-play
        /// commands, file values of its variables, and a temporary saved copy of the scenario. A
        /// null destinationFolder uploads each file to the server. Otherwise each file is copied
        /// flat into that folder. Each file outcome goes to filessent, or to filesnotsent with a
        /// reason at the same index.
        /// </summary>
        private void SendScenario(ScenarioCommandContainer scenario, string scenariofilename, List<string> filessent, List<string> filesnotsent, List<string> filesnotsentreasons, string destinationFolder)
        {
            List<BelmetoCommand> belmetoCommands = scenario.GetAllCommands();

            List<string> filestosend = new List<string>();

            foreach (BelmetoCommand c in belmetoCommands)
            {
                // Play commands are skipped here. ParseScenario reaches those sub-scenarios by
                // recursion and sends each one with its own call.
                PlayScenarioCommand p = c as PlayScenarioCommand;
                if (null == p) // It's not a play command
                {
                    List<CommandMember> mb = c.GetAllCommandMembers();

                    foreach (CommandMember m in mb)
                    {
                        // this object is a file path
                        if (m.IsFilePath())
                        {
                            string a = m.GetValue();
                            // Empty path values are ignored rather than reported as missing.
                            if (a.Length == 0)
                            {
                                continue;
                            }

                            // %FILE_NAME(1,2)% like variables
                            if (a.StartsWith("%", StringComparison.CurrentCulture) && a.EndsWith("%", StringComparison.CurrentCulture))
                            {
                                continue;
                            }

                            // Duplicates are removed by exact, case-sensitive string match.
                            // "C:\a.csv" and "c:\A.csv" are both kept and both sent.
                            if (!filestosend.Contains(a))
                            {

                                filestosend.Add(a);
                            }
                        }
                    }
                }
            }

            string scenariofolder;

            // Scenario and variable file paths
            {
                // scenario variables
                List<string> files = scenario.GetVariableValuesWithFiles();
                if (files.Count > 0)
                {
                    foreach (string a in files)
                    {
                        if (!filestosend.Contains(a))
                            filestosend.Add(a);
                    }
                }

                // Scenario

                string scenarioName = scenario.GetScenarioName();
                string cleanedname = scenario.GetScenarioNameNoPath();

                // The temporary copy is written to the user's local app-data folder under the
                // scenario's bare file name. A copy left from an earlier send is deleted first.
                string filetocopy = System.Windows.Forms.Application.LocalUserAppDataPath + "\\" + cleanedname;


                try
                {
                    // The flag is set only around FakeSave. It is cleared after the try block, so
                    // a failed save does not leave it set.
                    Singleton.s_singleton.m_bSaveForSend = true;

                    if (File.Exists(filetocopy))
                        File.Delete(filetocopy);

                    // The temporary copy, not the scenario's own file, is what gets sent, and it
                    // is added after all referenced files. If saving fails, the scenario name is
                    // reported and only its referenced files are processed.
                    scenario.FakeSave(filetocopy);
                    filestosend.Add(filetocopy);

                }
                catch (Exception ex)
                {
                    filesnotsent.Add(scenariofilename);
                    filesnotsentreasons.Add(ex.Message);
                }

                Singleton.s_singleton.m_bSaveForSend = false;

                // scenariofolder is the bare name without extension, used as the server folder
                // name, for example "C:\proj\Login.xml" gives "Login". The scenario keeps its file.
                scenariofolder = Path.GetFileNameWithoutExtension(cleanedname);

                // End "scenario" file sending system
            }

            foreach (string a in filestosend)
            {
                // A missing file is reported and skipped. The remaining files are still processed.
                if (!File.Exists(a))
                {
                    filesnotsent.Add(a);
                    filesnotsentreasons.Add("File does not exist");
                    continue;
                }


                // no destination folder specified: upload to the server
                if (destinationFolder == null)
                {
                    // Send file and parse results.
                    string query = m_scenarioBuilderIni.GetValue("server") + "/alserver.php/?command=sendscenario&sender=builder&username=builder&folder=" + scenariofolder + "&filename=" + a;

                    // Expect100Continue is a process-wide ServicePointManager setting. Turning it
                    // off makes the upload send its body without waiting for a 100-Continue reply.
                    System.Net.ServicePointManager.Expect100Continue = false;
                    System.Net.WebClient client = new System.Net.WebClient();

                    try
                    {

                        byte[] responseArray = client.UploadFile(query, a);
                        // The reply is decoded as ASCII and trimmed, so an "ok" followed by a
                        // newline still counts as success.
                        string ret = System.Text.Encoding.ASCII.GetString(responseArray);
                        ret = ret.Trim();

                        if (ret.CompareTo("ok") != 0)
                        {
                            filesnotsent.Add(a);
                            filesnotsentreasons.Add(ret);
                        }
                        else
                        {
                            filessent.Add(a);
                        }
                    }
                    catch (Exception ex)
                    {
                        filesnotsent.Add(a);
                        filesnotsentreasons.Add(ex.Message);
                    }
                }
                else
                {
                    // Export system ( folder browse system )

                    string p = "";

                    // Copy files..
                    if (FileManager.HasExtension(a, ".xml") || FileManager.HasExtension(a, ".awf"))
                    {
                        p = Path.Combine(destinationFolder, FileManager.StripPath(a));
                    }
                    else if (FileManager.HasExtension(a, ".bmp"))
                    {
                        p = Path.Combine(destinationFolder, FileManager.StripPath(a));
                    }
                    else if (FileManager.HasExtension(a, ".csv"))
                    {
                        p = Path.Combine(destinationFolder, FileManager.StripPath(a));
                    }
                    else
                    {
                        filesnotsent.Add(a);
                        filesnotsentreasons.Add("Unrecognized extension of file " + a);
                    }

                    // A file already in the destination folder is its own target and stays
                    // as it is.
                    if (p != "" && string.Compare(Path.GetFullPath(a), Path.GetFullPath(p), true) != 0)
                    {
                        // The old target is removed first because File.Copy without the overwrite
                        // flag throws when the destination exists.
                        File.Delete(p);

                        try
                        {
                            File.Copy(a, p);
                        }
                        catch (Exception)
                        {
                            // A failed copy is reported with a fixed message naming both paths.
                            // The exception text is not kept.
                            filesnotsent.Add(a);
                            filesnotsentreasons.Add("Could not copy file " + a + " to " + p);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Low level Parse function called by Export/Send
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="alreadysentscenarios"></param>
        /// <param name="filessent"></param>
        /// <param name="filesnotsent"></param>
        /// <param name="filesnotsentreasons"></param>
        /// <param name="destfolder"></param>
        private void ParseScenario(ScenarioCommandContainer scenario, List<string> alreadysentscenarios, List<string> filessent, List<string> filesnotsent, List<string> filesnotsentreasons, string destfolder)
        {

            // Prevent loops.
            if (alreadysentscenarios.Contains(scenario.GetScenarioName()))
            {
                // Scenario names are compared as stored, by exact string, against every name
                // already visited in this send.
                return;
            }

            // Prevent sending scenario without reference time...
            if (scenario != null)
            {
                // Scenario-level members are searched for "referencetime", ignoring case, and the
                // first match decides. A blank value reports the scenario and returns before it is
                // marked visited or any of its files or sub-scenarios are sent. A scenario without
                // that member passes.
                List<CommandMember> mb = scenario.GetAllCommandMembers();
                foreach (CommandMember m in mb)
                {
                    if (m.GetName().ToLower().CompareTo("referencetime") == 0)
                    {
                        string str = m.GetValue().ToString();
                        if (str.Trim() == "")
                        {
                            filesnotsent.Add(scenario.GetScenarioName());
                            filesnotsentreasons.Add("Reference time is not set. Set the reference time in ScenarioBuilder's Execution Report after a successful play through.");
                            return;
                        }
                        break;
                    }
                }
            }

            // The scenario is marked visited before recursing, so a sub-scenario that plays its
            // parent stops. For example, if A plays B and B plays A: A is recorded, B is parsed,
            // B's play of A finds A in the list, and nothing loops.
            alreadysentscenarios.Add(scenario.GetScenarioName());

            List<BelmetoCommand> belmetoCommands = scenario.GetAllCommands();
            foreach (BelmetoCommand c in belmetoCommands)
            {
                PlayScenarioCommand p = c as PlayScenarioCommand;
                if (p != null)
                {
                    string filename = p.GetFileName();
                    // Play commands with no file name are ignored.
                    if (filename.Length == 0)
                    {
                        continue;
                    }

                    // Sub-scenarios are named by their play command's file name below, so this
                    // check matches a file already parsed through another play command.
                    if (alreadysentscenarios.Contains(filename))
                    {
                        continue;
                    }

                    // Recurse function.
                    try
                    {
                        // Each sub-scenario is loaded from disk into a new container. A load or
                        // parse failure reports the file name and moves on to the next play
                        // command.
                        ScenarioCommandContainer s = CommandFactory.CreateScenario();
                        s.Load(filename, false);
                        s.SetScenarioName(filename);
                        ParseScenario(s, alreadysentscenarios, filessent, filesnotsent, filesnotsentreasons, destfolder);
                    }
                    catch (Exception ex)
                    {
                        filesnotsent.Add(filename);
                        filesnotsentreasons.Add(ex.Message);
                    }
                }
            }

            // The scenario's own files are sent after all its sub-scenarios, giving a post-order
            // walk. If A plays B, B's files go first, then A's.
            SendScenario(scenario, scenario.GetScenarioName(), filessent, filesnotsent, filesnotsentreasons, destfolder);
        }

        /// <summary>
        /// Called from mainform tool strip or ribbon.
        /// </summary>
        public void Export()
        {
            // Select a folder.
            FolderBrowserDialog f = new FolderBrowserDialog();
            // Only an OK result exports. Send receives the chosen folder, which is never null
            // here, so the server path is not taken.
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Send(f.SelectedPath);
            }
        }

        /// <summary>
        /// Function to import.
        /// </summary>
        public void Import()
        {
            // An empty working project stops the import before any file dialog opens.
            if (ProjectManager.sManager.GetWorkingProject() == "")
            {
                TopMostMessageBox.Show("Please select a project first!", "Error", MessageBoxButtons.OK);
                return;
            }

            OpenFileDialog d = new OpenFileDialog();
            d.Filter = "scenario files (*.xml)|*.xml|workflow files (*.awf)|*.awf";
            d.RestoreDirectory = true;
            d.InitialDirectory = ProjectManager.sManager.GetScenarioFolder(); ;
            d.Title = "Select a scenario file";

            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string sharedFilesData = d.FileName;

                List<string> copiedfiles = new List<string>();
                List<string> noncopiedfiles = new List<string>();
                List<string> reasonnoncopiedfiles = new List<string>();

                // The helper returns the scenario's new path in the project, or "" after the first
                // failure. It fills the three lists along the way.
                string scenariocopied = Import(sharedFilesData, ref copiedfiles, ref noncopiedfiles, ref reasonnoncopiedfiles);

                // if they were noncopied files....
                if (noncopiedfiles.Count == 0 && scenariocopied != "")
                {
                    LoadScenario(scenariocopied);

                    TopMostMessageBox.Show(sharedFilesData + " and all its file succesfully copied to project in " + FileManager.GetProjectFolder() + "\\" + ProjectManager.sManager.GetWorkingProject(), "Import sucessfull!", MessageBoxButtons.OK, MessageBoxIcon.None);

                }
                else
                {
                    string message = "Error importing scenario " + sharedFilesData;
                    // noncopiedfiles and reasonnoncopiedfiles are read by the same index because
                    // every failure adds to both.
                    for (int i = 0; i < noncopiedfiles.Count; i++)
                    {

                        message += "\r\n";
                        message += noncopiedfiles[i];
                        message += " : ";
                        message += reasonnoncopiedfiles[i];
                    }

                    TopMostMessageBox.Show(message, "Import failure!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Loads the picked scenario and visits every file-path member of every command. Each
        /// reference is looked up next to the picked scenario by its bare file name. Bitmaps go to
        /// the project's images folder and csv files to its csv folder. Scenario and workflow
        /// references are only collected and listed to the user afterwards. The scenario itself is
        /// saved into the project's scenario folder. The first error records a reason and returns
        /// "".
        /// </summary>
        private string Import(string scenario, ref List<string> copiedfiles, ref List<string> noncopiedfiles, ref List<string> reasonnoncopiedfiles)
        {
            string returnscenario = "";

            ScenarioCommandContainer s = CommandFactory.CreateScenario();

            try
            {
                s.Load(scenario, false);
                s.SetScenarioName(scenario);
                List<BelmetoCommand> belmetoCommands = s.GetAllCommands();

                List<string> reservedfiles = new List<string>();

                foreach (BelmetoCommand c in belmetoCommands)
                {
                    // for each command member...
                    List<CommandMember> cms = c.GetAllCommandMembers();
                    foreach (CommandMember cm in cms)
                    {
                        // Filters all commands that are of type file path
                        // Excludes subscenario files since are dealt with differently below.

                        if (cm.IsFilePath())
                        {

                            string filepath = cm.GetValue();
                            string newpath = "";
                            string sharedpath = "";

                            if (filepath != "")
                            {

                                if (FileManager.HasExtension(filepath, ".xml") || FileManager.HasExtension(filepath, ".awf" ))
                                {
                                    // The target folder depends on the extension. Other extensions
                                    // leave newpath empty, and no copy is made for them.
                                    newpath = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), FileManager.StripPath(filepath));
                                }
                                else if (FileManager.HasExtension(filepath, ".bmp"))
                                {
                                    newpath = Path.Combine(ProjectManager.sManager.GetImagesFolder(), FileManager.StripPath(filepath));
                                }
                                else if (FileManager.HasExtension(filepath, ".csv"))
                                {
                                    newpath = Path.Combine(ProjectManager.sManager.GetCsvFolder(), FileManager.StripPath(filepath));
                                }

                                // The source is searched beside the imported scenario, not at the
                                // recorded path. For example, scenario D:\share\Login.xml with
                                // member C:\old\btn.bmp gives source D:\share\btn.bmp and target
                                // <images folder>\btn.bmp.
                                sharedpath = Path.Combine(FileManager.GetPath(scenario), FileManager.StripPath(filepath));

                                cm.SetValue(newpath, false);

                                // Sources are tracked in lower case, so a file referenced by
                                // several members, in any letter case, is handled once.
                                if (!(copiedfiles.Contains(sharedpath.ToLower())))
                                {
                                    // If it's the same file there's nothing to do, it's already copied....
                                    copiedfiles.Add(sharedpath.ToLower());

                                    // Importing a file onto itself, as when the picked scenario
                                    // already sits in the project folder, aborts the whole import.
                                    if (sharedpath.ToLower() == newpath.ToLower())
                                    {
                                        noncopiedfiles.Add(sharedpath);
                                        reasonnoncopiedfiles.Add("Cannot copy " + sharedpath + " to same location");
                                        return "";
                                    }

                                    if (newpath != "" && sharedpath.ToLower() != newpath.ToLower())
                                    {
                                        // Sub-scenario files are not copied here. They are listed
                                        // to the user once the scenario is saved.
                                        if (FileManager.HasExtension(sharedpath, ".xml") || FileManager.HasExtension(sharedpath, ".awf"))
                                            reservedfiles.Add(sharedpath);
                                        else
                                        {
                                            // Actual Copy
                                            try
                                            {
                                                if (File.Exists(newpath))
                                                {
                                                    // If the user answers No, the existing file stays,
                                                    // File.Copy then throws because the target exists,
                                                    // and the catch records the failure and aborts.
                                                    if (TopMostMessageBox.Show("Do you want to overwrite the file " + newpath + " ?", "Warning",
                                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                                                        File.Delete(newpath);

                                                }

                                                File.Copy(sharedpath, newpath);
                                            }
                                            catch (Exception ex)
                                            {
                                                noncopiedfiles.Add(sharedpath);
                                                reasonnoncopiedfiles.Add(ex.Message);
                                                return "";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // The name from GetName is compared, ignoring case, with the scenario's target
                // path in the project. A match means source and target are the same file, and the
                // import stops.
                string firstscen = s.GetName();
                string secondscen = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), FileManager.StripPath(scenario));

                if (firstscen.ToLower() == secondscen.ToLower())
                {
                    noncopiedfiles.Add(firstscen);
                    reasonnoncopiedfiles.Add("Cannot copy " + firstscen + " to same location");
                    return "";
                }

                // Renaming the container to the project path makes Save write the rewritten
                // scenario there, leaving the picked source file untouched.
                s.SetScenarioName(Path.Combine(ProjectManager.sManager.GetScenarioFolder(), FileManager.StripPath(scenario)));
                copiedfiles.Add(s.GetScenarioName().ToLower());

                if (File.Exists(s.GetScenarioName()))
                {
                    // If the user declines the overwrite, the project's scenario is kept and the
                    // import stops.
                    if (TopMostMessageBox.Show("Do you want to overwrite the file " + s.GetScenarioName() + " ?", "Warning",
                            MessageBoxButtons.YesNo) == DialogResult.Yes)
                        File.Delete(s.GetScenarioName());
                    else
                    {
                        noncopiedfiles.Add(scenario);
                        reasonnoncopiedfiles.Add(s.GetScenarioName() + " already exists and was kept");
                        return "";
                    }
                }

                s.Save();
                returnscenario = s.GetScenarioName();


                // The sub-scenario notice shows bare file names only. It comes after the save, so
                // the import still counts as successful.
                if (reservedfiles.Count > 0)
                {
                    List<string> filenames = new List<string>();

                    foreach (string filename in reservedfiles)
                    {
                        filenames.Add(Path.GetFileName(filename));
                    }

                    string msg = string.Join("\n", filenames.ToArray());

                    TopMostMessageBox.Show("This scenario references these sub-scenarios: \n\n" + msg + "\n\nIf you haven't done so already, please import these scenarios into your project as well.", "Sub-Scenarios",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
        
            }
            catch (Exception ex)
            {
                // Any exception not caught above, including a failed load or save, is reported
                // against the picked scenario path.
                noncopiedfiles.Add(scenario);
                reasonnoncopiedfiles.Add(ex.Message);
                return "";
            }

            return returnscenario;
        }

        /// <summary>
        /// Sends a test command to the configured server and returns true only when the first line
        /// of the reply is "ok", ignoring case. Any exception returns false. server is set before
        /// the request, so the caller can name the address even on failure.
        /// </summary>
        private bool isBaseReachable(out string server)
        {
            string serverip = m_scenarioBuilderIni.GetValue("server");
            server = serverip;
            string query = serverip + "/alserver.php?command=test&sender=builder&username=builder";

            System.Net.WebClient client = new System.Net.WebClient();

            try
            {
                Stream stream = client.OpenRead(query);
                StreamReader reader = new StreamReader(stream);
                String response = reader.ReadLine();
                stream.Close();

                if (response.ToLower() == "ok")
                    return true;
            }
            catch (Exception)
            {

            }
            return false;
        }

        /// <summary>
        /// Send the scenario to Base or Export to a directory.
        /// </summary>
        /// <param name="sendfolder">If null sends to Base otherwise exports scenario.</param>
        public void Send(string sendfolder)
        {
            // server is assigned only when sendfolder is null, and only that branch reads it.
            string server;
            // Reachability is checked only when sending to Base; exporting to a folder needs no
            // server.
            if (sendfolder == null && !isBaseReachable(out server))
            {
                TopMostMessageBox.Show("Cannot send scenario. Reason: Unable to connect to Base: " + server + ". " +
                    "\n\nPlease verify that you have specified correct address/port and then try again.", 
                    "Cannot connect to Base",  MessageBoxButtons.OK,MessageBoxIcon.Error);
                return;
            }

            // The send always works on the selected scenario tab. If that scenario is unsaved and
            // the user declines to save, nothing is sent.
            ScenarioTabPage aPage = scenarioTabControl.SelectedScenarioPage;
            ScenarioCommandContainer scenario = aPage.Scenario;

            if (!aPage.IsSaved)
            {
                if (!AskToSaveCurrentScenarioFirst())
                    return;
            }

            string undefinedComponentName;

            // An execute command naming a define component that the scenario does not contain
            // stops the send before any file is touched.
            if (HasUndefinedExecuteComponent(scenario, out undefinedComponentName))
            {
                TopMostMessageBox.Show(string.Format("Please correct the below error before send the scenario to the Controller:\r\nDefine Component {0} doesn't exist", 
                                undefinedComponentName), "Invalid scenario", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // These lists are shared by the whole ParseScenario recursion and collect the results
            // of every scenario reached.
            List<string> alreadysentscenarios = new List<string>();

            List<string> filessentwithnoerrors = new List<string>();
            List<string> filessentwitherrors = new List<string>();
            List<string> filessentreasons = new List<string>();

            // Strip the path from the server address.
            string serverAddress = m_scenarioBuilderIni.GetValue("server");
            int iend = serverAddress.IndexOf(':');
            if (iend >= 0)
            {
                iend = serverAddress.IndexOf(':', iend + 1);
                if (iend >= 0)
                {
                    iend = serverAddress.IndexOf('/', iend);
                    if (iend >= 0)
                    {
                        serverAddress = serverAddress.Substring(0, iend);
                    }
                }
            }

            try
            {
                // Will do nothing if has been already sent.
                ParseScenario(scenario, alreadysentscenarios, filessentwithnoerrors,
                    filessentwitherrors, filessentreasons, sendfolder);

                // List of files not sent.
                if (filessentwitherrors.Count > 0)
                {
                    // Send failures name files without path or extension. Export failures show the
                    // full path.
                    if (sendfolder == null)
                    {
                        string errormessage = "Failed to send to " + serverAddress + "\n";
                        int i = 0;
                        foreach (string filename in filessentwitherrors)
                        {
                            errormessage += "\"" + Path.GetFileNameWithoutExtension(filename) + "\"";
                            errormessage += " was not sent for the following reason : \n";
                            errormessage += filessentreasons[i];
                            errormessage += "\n";
                            i++;
                        }
                        TopMostMessageBox.Show(errormessage, "Send failure!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        string errormessage = "Failed to export to " + sendfolder + "\n";
                        int i = 0;
                        foreach (string f in filessentwitherrors)
                        {
                            errormessage += f;
                            errormessage += "  reason : ";
                            errormessage += filessentreasons[i];
                            errormessage += "\n";
                            i++;
                        }

                        TopMostMessageBox.Show(errormessage, "Export failure!", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    }
                }
                else
                {
                    // Display send successful.
                    if (sendfolder == null)
                    {
                        string message = "Scenario has been successfully sent to ";

                        message += serverAddress + "\n";
                        TopMostMessageBox.Show(message, "Send sucessfull!", MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                    else
                    {
                        string message = "Scenario exported successfully to ";

                        message += sendfolder + "\n";
                        TopMostMessageBox.Show(message, "Export sucessfull!", MessageBoxButtons.OK, MessageBoxIcon.None);
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception that escapes the parse is shown as a single error, and any partial
                // results are not listed.
                TopMostMessageBox.Show(ex.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Cleaning changes for undo/redo
            DoUndoList.Current.Clear();
        }

        /// <summary>
        /// Returns true and the first offending name when an execute command's non-empty block
        /// value matches no define component block of the scenario. Execute commands with no block
        /// member or an empty value are ignored.
        /// </summary>
        private bool HasUndefinedExecuteComponent(ScenarioCommandContainer scenario, out string undefinedComponentName)
        {
            undefinedComponentName = "";

            IList<BlockCommandContainer> defineComponents = scenario.GetBlocks();
            IEnumerable<BelmetoCommand> belmetoCommands = scenario.GetListOfCommands(typeof(ExecuteCommand));

            foreach (ExecuteCommand command in belmetoCommands)
            {
                if (command.m_block != null)
                {
                    string defineComponent = command.m_block.GetValue();
                    if (!string.IsNullOrEmpty(defineComponent) && !IsComponentDefined(defineComponents, defineComponent))
                    {
                        undefinedComponentName = defineComponent;
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Linear search that returns the first block whose name equals blockName under
        /// case-sensitive string.Compare, or null if none matches. Blocks with a null m_name
        /// compare as "", so an empty blockName matches them.
        /// </summary>
        public BlockCommandContainer FindBlock(IList<BlockCommandContainer> listOfDefineComponents, string blockName)
        {
            foreach (BlockCommandContainer command in listOfDefineComponents)
            {
                string name = "";
                if (command.m_name != null)
                {
                    name = command.m_name.GetValue();
                }
                if (string.Compare(name, blockName) == 0)
                {
                    return command;
                }
            }
            return null;
        }

        private bool IsComponentDefined(IList<BlockCommandContainer> listOfDefineComponents, string blockName)
        {
            // A block counts as defined when FindBlock finds it.
            return null != FindBlock(listOfDefineComponents, blockName);
        }

        /// <summary>
        /// Enables all tool strip buttons and context menu items.
        /// </summary>
        public void enableAllMenus()
        {
            // Everything is switched on regardless of state, including paste and clear-clipboard
            // with an empty clipboard. CalculateButtonsState is what sets the real states. The
            // comment, uncomment and play-from-position items are not touched here.
            toolStripButtonRemove.Enabled = true;
            toolStripButtonCut.Enabled = true;
            toolStripButtonCopy.Enabled = true;
            toolStripButtonPaste.Enabled = true;
            toolStripButtonMoveLeft.Enabled = true;
            toolStripButtonMoveRight.Enabled = true;
            toolStripButtonAddToFavorites.Enabled = true;
            toolStripButtonUp.Enabled = true;
            toolStripButtonDown.Enabled = true;

            // Context menu handling.
            moveUpToolStripMenuItem.Enabled = true;
            moveDownToolStripMenuItem.Enabled = true;
            moveLeftEToolStripMenuItem.Enabled = true;
            moveRightEToolStripMenuItem.Enabled = true;
            cutToolStripMenuItem.Enabled = true;
            copyToolStripMenuItem.Enabled = true;
            pasteToolStripMenuItem.Enabled = true;
            deleteToolStripMenuItem.Enabled = true;
            clearClipboardtoolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// Calculate buttons state, called by either keyboard or mouse.
        /// </summary>
        public void CalculateButtonsState()
        {
            // With no scenario tree list, every button and menu item keeps its current state.
            if (null == GetTreelist())
            {
                return;
            }

            // Tool strip handling.
            toolStripButtonRemove.Enabled = GetTreelist().CanRemove();
            toolStripButtonCut.Enabled = GetTreelist().CanCut();
            toolStripButtonCopy.Enabled = GetTreelist().CanCopy();
            toolStripButtonPaste.Enabled = GetTreelist().CanPaste();
            toolStripButtonMoveLeft.Enabled = GetTreelist().CanMoveLeft();
            toolStripButtonMoveRight.Enabled = GetTreelist().CanMoveRight();
            toolStripButtonAddToFavorites.Enabled = GetTreelist().CanAddFavorites();
            toolStripButtonUp.Enabled = GetTreelist().CanMoveUp();
            toolStripButtonDown.Enabled = GetTreelist().CanMoveDown();

            // Context menu handling.
            moveUpToolStripMenuItem.Enabled = toolStripButtonUp.Enabled;
            moveDownToolStripMenuItem.Enabled = toolStripButtonDown.Enabled;
            moveLeftEToolStripMenuItem.Enabled = toolStripButtonMoveLeft.Enabled;
            moveRightEToolStripMenuItem.Enabled = toolStripButtonMoveRight.Enabled;
            cutToolStripMenuItem.Enabled = toolStripButtonCut.Enabled;
            copyToolStripMenuItem.Enabled = toolStripButtonCopy.Enabled;
            pasteToolStripMenuItem.Enabled = toolStripButtonPaste.Enabled;
            deleteToolStripMenuItem.Enabled = toolStripButtonRemove.Enabled;

            // Clear-clipboard is enabled only while the tree list's clipboard holds at least one
            // item.
            if (GetTreelist().Clipboard.Count > 0)
            {
                clearClipboardtoolStripMenuItem.Enabled = true;
            }
            else
            {
                clearClipboardtoolStripMenuItem.Enabled = false;
            }

            // The focused row's "Action" text, ignoring case, decides whether comment, uncomment
            // and play-from-position are allowed. "scenario" and "define component" rows disable
            // them. With no focused node, these items keep their previous state.
            if (null != GetTreelist().FocusedNode)
            {
                string name = GetTreelist().FocusedNode.GetDisplayText("Action");
                bool isScenario = name.ToLower() == "scenario";
                bool isDefineComponent = name.ToLower() == "define component";
                commentToolStripMenuItem.Enabled = (!isScenario) && (!isDefineComponent);
                uncommentToolStripMenuItem.Enabled = (!isScenario) && (!isDefineComponent);
                playFromPositionToolStripMenuItem.Enabled = (!isScenario) && (!isDefineComponent);
                toolStripPlayFromPosWithRetake.Enabled = (!isScenario) && (!isDefineComponent);
            }
        }

        private void playStepsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item forwards to PlaySelection with fixed flag values.
            PlaySelection(true, false, true, false);
        }

        public ScenarioTreeList GetTreelist()
        {
            // Every call asks the tab control again, so the result follows the currently selected
            // tab.
            return scenarioTabControl.GetScenarioTreeList();
        }
    }
}
