/*
 * Lists either the project's scenario files or its component ("block") files in a check-box tree,
 * and runs export, copy to other projects, delete or script conversion on the ticked rows. On
 * every load, getAllComponents reads each XML file in the folder chosen by the radio buttons and
 * keeps the entries of the matching kind, then displayComponentsOnTree adds one row per entry with
 * an icon. Each row's Tag holds its file name relative to that folder, and every action joins it
 * to the folder of the current mode. Changing a radio button reloads the list; after import and
 * delete, the handlers set both buttons in turn so the list reloads and the original mode stays
 * checked.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ScenarioBuilder.Forms
{
    public partial class ComponentManager : DevExpress.XtraEditors.XtraForm
    {
        public bool isApply;  
        
        public bool isOpenSE;
        public bool isCancel;
        /// <summary>
        /// Rebuilt on every load and holds only entries whose CommandType matches the current mode.
        /// </summary>
        public List<ScenarioBuilder.DataTypes.BriefComponentInfo> sbScenarioComponents; //store parameters for scenario/component
        /// <summary>
        /// Full paths of the rows ticked at the last export; each export replaces the list.
        /// </summary>
        public List<string> fileScenarioComponents;
        /// <summary>
        /// Zip paths recorded by makeZipFiles for deleteZipFiles to remove; it stays null until
        /// makeZipFiles has run.
        /// </summary>
        public List<string> fileZips;

        public ComponentManager()   
        {
            this.InitializeComponent();

            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;

            // Scenarios are listed first; the load handler reads these buttons to pick the folder
            // and the kind of file.
            radioButtonScen.Checked = true;
        }

        /// <summary>
        /// Converts the ticked components into scripts, then reports their names or shows one
        /// warning if any step throws.
        /// </summary>
        private void ConvertComponentsToScript()
        {
            try
            {
                // Only component mode converts; in scenario mode nothing happens and no message is
                // shown.
                if (radioButtonComp.Checked)
                {
                    List<string> fileNames = new List<string>();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeComponents.Nodes)
                    {
                        if ((bool)node.GetValue("Select") == true)
                        {
                            string name = node.Tag as string;
                            name = System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetComponentFolder(), name);
                            fileNames.Add(name);
                        }
                    }

                    ScenarioBuilder.Utils.ComponentsIE.ConvertComponentsToScripts(fileNames);

                    // reload interface
                    Utils.Singleton.s_singleton.GetMainForm().accordionNavigator.PopulateScenarios();

                    string str=  "";
                    foreach (string name in fileNames)
                    {
                        // A separator goes only before the second and later names, so "a.xml" and
                        // "b.xml" are reported as "a, b".
                        if ("" != str) str += ", ";
                        str += System.IO.Path.GetFileNameWithoutExtension(name);
                    }

                    MessageBox.Show(string.Format("Created scripts {0} sucessfully", str), "Attention",
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch
            {
                MessageBox.Show("Components cannot be converted", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Hands the full paths of the ticked rows to ComponentsIE; copyScenarioComponents passes
        /// true and then imports from a fixed temp zip. Any exception is swallowed without a
        /// message.
        /// </summary>
        void exportScenarioComponents(bool isCopy)
        {
            try
            {
                if (radioButtonComp.Checked)
                {
                    fileScenarioComponents = new List<string>();
                    foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeComponents.Nodes)
                    {
                        if ((bool)node.GetValue("Select") == true)
                        {

                            string name = node.Tag as string;
                            name = System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetComponentFolder(), name);
                            fileScenarioComponents.Add(name);
                        }
                    }
                    ScenarioBuilder.Utils.ComponentsIE.exportScenarioComponent(fileScenarioComponents, isCopy);
                }
                else if (radioButtonScen.Checked)
                {
                    fileScenarioComponents = new List<string>();
                    for (int index = 0; index < treeComponents.Nodes.Count; index++)
                    {
                        DevExpress.XtraTreeList.Nodes.TreeListNode node = treeComponents.Nodes[index];
                        if ((bool)node.GetValue("Select") == true)
                        {
                            string name = node.Tag as string;
                            name = System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetScenarioFolder(), name);
                            fileScenarioComponents.Add(name);

                        }
                    }
                    ScenarioBuilder.Utils.ComponentsIE.exportScenarioComponent(fileScenarioComponents, isCopy);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Deletes the ticked files from the current mode's folder. An exception stops the loop, so
        /// files deleted before it stay deleted and only the warning is shown.
        /// </summary>
        void deleteScenarioComponents()
        {
            try
            {
                List<string> fileNames = new List<string>();
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeComponents.Nodes)
                {
                    if ((bool)node.GetValue("Select") == true)
                    {
                        string name = node.Tag as string;
                        if (radioButtonScen.Checked)
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetScenarioFolder(), name)); // delete block
                        }
                        else
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetComponentFolder(), name)); // delete component ( belmeto )
                        }

                    }
                }
                MessageBox.Show("Scenarios/Components deleted sucessfully", "Attention",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                // Refreshes the main window's component list so it no longer shows the deleted
                // files.
                Utils.Singleton.s_singleton.GetMainForm().accordionNavigator.PopulateComponents();
            }
            catch
            {
                MessageBox.Show("Scenarios/Components cannot be deleted", "Warning",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Opens a read-only stream on an icon in the component image folder and returns it through
        /// fs. Any failure gives false and leaves fs unchanged, and the caller must dispose the
        /// stream.
        /// </summary>
        bool createImage(ref System.IO.FileStream fs, string name)
        {
            try
            {
                fs = new System.IO.FileStream(ScenarioBuilder.Utils.ProjectManager.sManager.getComponentImageFolder() + "\\" + name, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                return true;                
            }
            catch
            {
                return false; 
            }
        }

        /// <summary>
        /// Adds one row per entry: an unticked check box, the display name, the description and the
        /// file name in Tag. Rows are appended, so the caller clears the tree first.
        /// </summary>
        void displayComponentsOnTree(List<ScenarioBuilder.DataTypes.BriefComponentInfo> sbComponents)
        {
            //1. define control types for tree column
            DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            repositoryItemCheckEdit.LookAndFeel.SkinName = "Money Twins";
            repositoryItemCheckEdit.LookAndFeel.UseDefaultLookAndFeel = true;
            repositoryItemCheckEdit.Name = "checkEdit";
            this.treeComponents.RepositoryItems.Add(repositoryItemCheckEdit);
            // The action methods cast the "Select" cell to bool, so every row is given a false
            // value before it can be ticked.
            this.treeComponents.Columns["Select"].ColumnEdit = this.treeComponents.RepositoryItems["checkEdit"];
            // 2. populate tree
            string iconFileName;
            // Only marks that "default.png" has been loaded once; the stream itself is disposed
            // with the others.
            System.IO.FileStream fsDefault = null;
            foreach (ScenarioBuilder.DataTypes.BriefComponentInfo component in sbComponents)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode nodeCurAction = this.treeComponents.AppendNode(null, null);
                System.IO.FileStream fs = null;
                // try to get image                
                try
                {
                    iconFileName = component.icon;
                    // An empty icon name or one that cannot be opened falls back to "default.png".
                    // Only the first such row opens and adds it; later rows leave fs null and
                    // reuse the image through its key.
                    if (String.IsNullOrEmpty(iconFileName) || !createImage(ref fs, iconFileName))
                    {
                        iconFileName = "default.png";                        
                        if (fsDefault == null)
                        {
                            createImage(ref fs, iconFileName);
                            fsDefault = fs;
                        }
                    }

                    if (fs != null)
                    {
                        // Images are keyed by icon file name, so the row below can look up its
                        // index by name; for duplicate keys IndexOfKey returns the first.
                        imageList1.Images.Add(iconFileName, new Bitmap(fs));
                    }

                    //3. populate 
                    nodeCurAction.SetValue("Select", false);
                    nodeCurAction.SetValue("Scenario/Component Name", component.ToString());
                    nodeCurAction.SetValue("Description", component.description);
                    nodeCurAction.Tag = component.xmlFile;
                    // IndexOfKey gives -1 when no image was added under that name, for example
                    // when even the default icon failed to open.
                    nodeCurAction.StateImageIndex = this.imageList1.Images.IndexOfKey(iconFileName);

                    fs.Dispose();
                }
                catch
                {
                    if (fs != null)
                    {
                        fs.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Files that fail to read are skipped silently. If neither radio button is checked, the
        /// list stays empty.
        /// </summary>
        void getAllComponents(List<ScenarioBuilder.DataTypes.BriefComponentInfo> sbComponents)
        {
            if (radioButtonComp.Checked)
            {
                string[] arrFiles = ScenarioBuilder.Utils.FileManager.GetFiles(ScenarioBuilder.Utils.ProjectManager.sManager.GetComponentFolder(), "*.xml");
                foreach (string file in arrFiles)
                {
                    try
                    {
                        ScenarioBuilder.DataTypes.BriefComponentInfo component = ScenarioBuilder.DataTypes.BriefComponentInfo.Read(file);
                        // Component mode keeps only "block" files, so scenarios in the component
                        // folder are not listed.
                        if (component.CommandType == "block")
                        {
                            sbComponents.Add(component);
                        }
                    }
                    catch
                    {
                    }
                }
            }
            else if (radioButtonScen.Checked)
            {
                string[] arrFiles = ScenarioBuilder.Utils.FileManager.GetFiles(ScenarioBuilder.Utils.ProjectManager.sManager.GetScenarioFolder(), "*.xml");
                foreach (string file in arrFiles)
                {
                    try
                    {
                        ScenarioBuilder.DataTypes.BriefComponentInfo component = ScenarioBuilder.DataTypes.BriefComponentInfo.Read(file);
                        if (component.CommandType == "scenario")
                        {
                            sbComponents.Add(component);
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// For each ticked row, writes a zip named after the row into the scenario folder and
        /// records its path in fileZips. An exception ends the loop without a message.
        /// </summary>
        void makeZipFiles()
        {
            try
            {
                fileZips = new List<string>();
                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode node in treeComponents.Nodes)
                {
                    if ((bool)node.GetValue("Select") == true)
                    {
                        string nameXml = node.Tag as string;
                        // A row named "Login" gives "Login.zip", which the next lines place in the
                        // scenario folder.
                        string name = node["Component Name"].ToString() + ".zip";
                        nameXml = System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetScenarioFolder(), nameXml);
                        name = System.IO.Path.Combine(ScenarioBuilder.Utils.ProjectManager.sManager.GetScenarioFolder(), name);
                        fileZips.Add(name);

                        ScenarioBuilder.Utils.ComponentsIE.exportScenarioComponent(name, nameXml);
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Removes each zip that makeZipFiles recorded and ignores a failure on any single file. It
        /// needs fileZips to have been set first.
        /// </summary>
        void deleteZipFiles()
        {
            foreach (string fileZip in fileZips)
            {
                try
                {
                    if (System.IO.File.Exists(fileZip))
                    {
                        System.IO.File.Delete(fileZip);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Copies the ticked rows into each project picked in ChooseProject by exporting them to a
        /// temp zip and importing that zip into the target project.
        /// </summary>
        void copyScenarioComponents()
        {
            string fileZip = System.IO.Path.GetTempPath() + "\\ExportForCopy\\ExportForCopy.zip";
            ChooseProject chooseProject = new ChooseProject();
            chooseProject.ShowDialog();
            // Nothing is copied unless the dialog was applied and not cancelled.
            if ((chooseProject.isApply) && (!chooseProject.isCancel))
            {
                // The current project is saved here so it can be made active again after each
                // import.
                string workingProject = ScenarioBuilder.Utils.ProjectManager.sManager.GetWorkingProject();
                foreach (string projectName in chooseProject.projectNames)
                {
                    // The export runs again for each target, before the working project is
                    // switched.
                    exportScenarioComponents(true);
                    ScenarioBuilder.Utils.ProjectManager.sManager.SetWorkingProject(projectName);
                    ScenarioBuilder.Utils.ComponentsIE.importScenarioComponent(fileZip);
                    // Restoring the project makes the next round start from the project that was
                    // active when the copy began.
                    ScenarioBuilder.Utils.ProjectManager.sManager.SetWorkingProject(workingProject);
                }
                // The temp zip is removed once, after all targets have been processed.
                if (System.IO.File.Exists(fileZip))
                {
                    System.IO.File.Delete(fileZip);
                }
                // When ComponentsIE.isFail is set, the success message is not shown.
                if (ScenarioBuilder.Utils.ComponentsIE.isFail == false)
                {
                    MessageBox.Show("Scenarios/Components copied successfully!", "Alert", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        //================== Form event =====================
        private void ComponentManager_Load(object sender, EventArgs e)
        {
            // Clearing first stops rows from the previous mode from remaining, since
            // displayComponentsOnTree only appends.
            treeComponents.ClearNodes();
            sbScenarioComponents = new List<ScenarioBuilder.DataTypes.BriefComponentInfo>();
            getAllComponents(sbScenarioComponents);
            displayComponentsOnTree(sbScenarioComponents);

            // Conversion applies only to components, so the Convert button follows the component
            // radio button.
            buttonConvert.Enabled = radioButtonComp.Checked;
        }

        void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void importButton_Click(object sender, EventArgs e)
        {
            ScenarioBuilder.Utils.ComponentsIE.importScenarioComponent();

            // Checking the other button and then the current one raises CheckedChanged, which
            // reloads the list and leaves the same mode selected.
            if (radioButtonScen.Checked)
            {
                radioButtonComp.Checked = true;
                radioButtonScen.Checked = true;
            }
            else
            {
                radioButtonScen.Checked = true;
                radioButtonComp.Checked = true;
            }
        }

        void btnExport_Click(object sender, EventArgs e)
        {
            exportScenarioComponents(false);
        }

        void btnDelete_Click(object sender, EventArgs e)
        {
            deleteScenarioComponents();

            // Uses the same button toggle as import to reload the list after the files have been
            // removed.
            if (radioButtonScen.Checked)
            {
                radioButtonComp.Checked = true;
                radioButtonScen.Checked = true;
            }
            else
            {
                radioButtonScen.Checked = true;
                radioButtonComp.Checked = true;
            }
        }

        void btnCopy_Click(object sender, EventArgs e)
        {
            copyScenarioComponents();
        }

        /// <summary>
        /// Both radio handlers reload the whole list through the load handler.
        /// </summary>
        public void radioButtonScen_CheckedChanged(object sender, EventArgs e)
        {
            ComponentManager_Load(this, e);
        }

        public void radioButtonComp_CheckedChanged(object sender, EventArgs e)
        {
            ComponentManager_Load(this, e);
        }


        private void buttonConvert_Click(object sender, EventArgs e)
        {
            ConvertComponentsToScript();
        }

        //=====================End Form =======================
    }
}
