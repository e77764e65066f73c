/*
 * Manages scenario projects recorded in a project config XML loaded through FileManager, where
 * project elements carry a name, subfolder names such as csvfolder and bmpfolder, and a selected
 * flag. GetWorkingProject returns the project flagged selected="1". The per-project folder getters
 * join the projects root, that name and, for most, a subfolder read by GetProjectInfo, returning
 * "" when a step finds nothing. SetWorkingProject moves and saves the selected flag through
 * GetProjectInfo, then prepares the component folder with its icons and asks the main form to
 * update. Other members list and delete projects, test whether a scenario path lies in a project,
 * and trim known subfolders off paths; sManager is a shared instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace ScenarioBuilder.Utils
{
    class ProjectManager
    {
        /// <summary>
        /// Win32 declarations for getting a window's device context, querying its capabilities and
        /// releasing it; a handle from GetDC is to be paired with ReleaseDC.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        public static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

        public ProjectManager()
        {
        }

        public bool isFakeSave { get; set; }

        /// <summary>
        /// Uses the project's csvfolder attribute. E.g. working project "Demo" with
        /// csvfolder="variables" gives the projects root plus Demo\variables. The result is "" when
        /// no project is selected, it isn't found, or the attribute is empty.
        /// </summary>
        public string GetCsvFolder()
        {
            // Each per-project getter reads the config twice: here for the working project, and
            // again in GetProjectInfo, called with false so the selection is not saved.
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (variablesfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, variablesfolder);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// The component folder plus "icons" and a trailing separator; with no working project
        /// GetComponentFolder gives "" and the result is the relative icons folder.
        /// </summary>
        public string getComponentImageFolder()
        {
            return Path.Combine(this.GetComponentFolder(), "icons") + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Fixed under the application's startup folder, with a trailing backslash, and not tied to
        /// a project.
        /// </summary>
        public string getResourceConfigFolder()
        {
            return System.Windows.Forms.Application.StartupPath + "\\Resources\\Configuration\\";
        }

        /// <summary>
        /// Same lookup as GetCsvFolder, from the scenariofolder attribute.
        /// </summary>
        public string GetScenarioFolder()
        {
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (scenariosfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, scenariosfolder);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup, from the documentfolder attribute.
        /// </summary>
        public string GetDocumentsFolder()
        {
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (documentsfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, documentsfolder);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Shared by all projects, under the projects root rather than inside a project.
        /// </summary>
        public string getFavoriteFolder()
        {
            return Path.Combine(FileManager.GetProjectFolder(), "favorites");
        }

        /// <summary>
        /// Same lookup, from the bmpfolder attribute.
        /// </summary>
        public string GetImagesFolder()
        {
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (imagesfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, imagesfolder);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Same lookup, from the componentfolder attribute.
        /// </summary>
        public string GetComponentFolder()
        {
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (componentfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, componentfolder);
                    }
                }
            }
            return "";
        }

        /// <summary>
        /// A non-empty result is always the fixed "settings" subfolder of the working project. The
        /// config lookup only decides whether it is returned, which needs the project found with a
        /// non-empty bmpfolder attribute.
        /// </summary>
        public string GetRecorderSettingFolder()
        {
            string workingPrj = this.GetWorkingProject();
            if (workingPrj.Length > 0)
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string settingsfolder = "settings";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (this.GetProjectInfo(workingPrj, ref variablesfolder, ref imagesfolder, ref scenariosfolder, ref componentfolder, ref documentsfolder, false))
                {
                    //for the time being, put a check if the foldername is empty
                    if (imagesfolder.Length > 0)
                    {
                        return Path.Combine(FileManager.GetProjectFolder(), workingPrj, settingsfolder);
                    }
                }
            }
            return "";
        }

        public void SetScreenResolution(int width, int height, int bitdepth)
        {
        }

        /// <summary>
        /// Looks up projectname among the project elements and fills the ref folders from its
        /// attributes. It marks that project selected="1", removes "selected" from every other
        /// project element, and returns true when a project matched. The refs change only on a
        /// match, so callers pass "" to detect a missing attribute. Any exception is shown in a
        /// message box and gives false. A missing config file gives false without touching the
        /// refs.
        /// </summary>
        public bool GetProjectInfo(string projectname, ref string csvfolder, ref string imagesfolder, ref string scenariosfolder, ref string componentfolder, ref string documentsfolder, bool saveSelectedProject)
        {
            try
            {
                if (File.Exists(FileManager.GetProjectConfigFileName()))
                {
                    XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
                    int screenwidth = 0;
                    int screenheight = 0;
                    int bitdepth = 0;
                    bool bRet = false;
                    foreach (System.Xml.XmlElement element in configdoc.DocumentElement)
                    {
                        if (element.Name.ToLower() == "project")
                        {
                            bool bselect = false;
                            string swidth = "";
                            string sheight = "";
                            string bdepth = "";
                            // Exact, case-sensitive name match, while attribute names below
                            // compare case-insensitively; if several elements share the name,
                            // later ones overwrite earlier values.
                            if (element.GetAttribute("name") == projectname)
                            {
                                foreach (System.Xml.XmlAttribute attr in element.Attributes)
                                {
                                    if (attr.Name.ToLower() == "name")
                                    {
                                        if (attr.Value == projectname)
                                            bselect = true;
                                    }
                                    if (attr.Name.ToLower() == "location")
                                    {
                                        if (attr.Value == projectname)
                                            bselect = true;

                                    }
                                    else if (attr.Name.ToLower() == "csvfolder")
                                    {
                                        csvfolder = attr.Value;
                                    }
                                    else if (attr.Name.ToLower() == "bmpfolder")
                                    {
                                        imagesfolder = attr.Value;

                                    }
                                    else if (attr.Name.ToLower() == "scenariofolder")
                                    {
                                        scenariosfolder = attr.Value;


                                    }
                                    else if (attr.Name.ToLower() == "componentfolder")
                                    {
                                        componentfolder = attr.Value;


                                    }
                                    else if (attr.Name.ToLower() == "documentfolder")
                                    {
                                        documentsfolder = attr.Value;


                                    }
                                    else if (attr.Name.ToLower() == "screenwidth")
                                    {
                                        swidth = attr.Value;


                                    }
                                    else if (attr.Name.ToLower() == "screenheight")
                                    {
                                        sheight = attr.Value;

                                    }
                                    else if (attr.Name.ToLower() == "colordepth")
                                    {
                                        bdepth = attr.Value;
                                    }
                                }

                            }
                            if (bselect)
                            {
                                if (element.HasAttribute("selected"))
                                    element.RemoveAttribute("selected");
                                XmlAttribute selected = configdoc.CreateAttribute("selected");
                                selected.Value = "1";
                                element.Attributes.Append(selected);
                                // TryParse leaves 0 for missing or non-numeric values, which keeps
                                // SetScreenResolution from being called below.
                                Int32.TryParse(swidth, out screenwidth);
                                Int32.TryParse(sheight, out screenheight);
                                Int32.TryParse(bdepth, out bitdepth);

                                bRet = true;
                            }
                            else
                            {
                                element.RemoveAttribute("selected");
                            }
                        }
                    }
                    // The changed selection is written back only here; with false, as the folder
                    // getters pass, the changes stay in the loaded document. With true and no
                    // match, every project loses its selected flag on disk.
                    if (saveSelectedProject)
                    {
                        configdoc.Save(FileManager.GetProjectConfigFileName());
                        // Called only when saving and with all three values positive, so a project
                        // without all three stored values skips the call.
                        if (screenwidth > 0 && screenheight > 0 && bitdepth > 0)
                        {
                            SetScreenResolution(screenwidth, screenheight, bitdepth);

                        }

                    }

                    // bRet tells whether a project matched; the refs may still be empty if that
                    // project lacks the attributes.
                    return bRet;
                }
            }
            catch (Exception e)
            {
                TopMostMessageBox.Show(e.Message, "Error");
                return false;
            }
            return false;

        }

        /// <summary>
        /// Only the first project element under /projects/project with the name is removed. The
        /// config is saved before the project folder is deleted, so a failed delete returns false
        /// with the entry already gone.
        /// </summary>
        public bool deleteProject(string projectName)
        {
            try
            {
                XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
                XmlNode project = null;
                foreach (XmlElement candidate in configdoc.SelectNodes("/projects/project"))
                {
                    if (candidate.GetAttribute("name") == projectName)
                    {
                        project = candidate;
                        break;
                    }
                }
                // With no matching element, project is still null here and the call throws, so
                // false is returned with nothing changed.
                project.ParentNode.RemoveChild(project);
                configdoc.Save(FileManager.GetProjectConfigFileName());
                // Deletes the whole project folder under the projects root, subfolders included.
                Directory.Delete(FileManager.GetProjectFolder() + "\\" + projectName, true);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns the name of the first project element, in document order, with selected="1".
        /// Attributes are scanned in any order, and a selected project without a name attribute
        /// returns "" at once. The result is also "" when no config file exists.
        /// </summary>
        public string GetWorkingProject()
        {
            if (File.Exists(FileManager.GetProjectConfigFileName()))
            {
                XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
                foreach (System.Xml.XmlElement element in configdoc.DocumentElement)
                {
                    // Reset for each element, so flags of one project never carry over to the
                    // next.
                    string prjname = "";
                    bool bselected = false;
                    if (element.Name.ToLower() == "project")
                    {
                        foreach (System.Xml.XmlAttribute attr in element.Attributes)
                        {
                            if (attr.Name.ToLower() == "selected")
                            {
                                if (attr.Value == "1")
                                {
                                    bselected = true;
                                }
                            }
                            if (attr.Name.ToLower() == "name")
                            {
                                prjname = attr.Value;
                            }
                        }
                        if (bselected)
                        {
                            return prjname;
                        }

                    }
                }
            }
            return "";
        }

        /// <summary>
        /// Every name attribute of project elements in document order, duplicates included; an
        /// empty list without a config file.
        /// </summary>
        public List<string> GetExistingProjects()
        {
            List<string> projectlist = new List<string>();
            if (File.Exists(FileManager.GetProjectConfigFileName()))
            {
                XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
                foreach (System.Xml.XmlElement element in configdoc.DocumentElement)
                {

                    if (element.Name.ToLower() == "project")
                    {
                        foreach (System.Xml.XmlAttribute attr in element.Attributes)
                        {
                            if (attr.Name.ToLower() == "name")
                            {
                                projectlist.Add(attr.Value);
                            }
                        }
                    }
                }
            }
            return projectlist;
        }


        /// <summary>
        /// Maps each project name to its trimmed projectdescription, or "" when that is absent.
        /// Elements without a name are skipped, and a repeated name makes Dictionary.Add throw,
        /// which nothing here catches.
        /// </summary>
        public Dictionary<string, string> GetExistingProjectsForFileMenu()
        {
            Dictionary<string, string> projectlist = new Dictionary<string, string>();
            if (File.Exists(FileManager.GetProjectConfigFileName()))
            {
                XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
                foreach (System.Xml.XmlElement element in configdoc.DocumentElement)
                {

                    if (element.Name.ToLower() == "project")
                    {
                        string prjName = "";
                        string prjDescription = "";
                        foreach (System.Xml.XmlAttribute attr in element.Attributes)
                        {
                            if (attr.Name.ToLower() == "name")
                            {
                                prjName = attr.Value;
                            }
                            if (attr.Name.ToLower() == "projectdescription")
                            {
                                prjDescription = attr.Value.Trim();
                            }
                        }
                        if (prjName != "")
                        {
                            projectlist.Add(prjName, prjDescription);
                        }
                    }
                }
            }
            return projectlist;
        }

        /// <summary>
        /// Icons from the definition folder are copied only when the icons subfolder is newly
        /// created, so an existing icons folder is left as it is. Each copy overwrites a same-named
        /// file and a failing copy is skipped. Other errors, such as an empty componentFolder, are
        /// swallowed.
        /// </summary>
        public void CreateComponentFolderAndIcons(string componentFolder)
        {
            try
            {
                if (!Directory.Exists(componentFolder))
                {
                    Directory.CreateDirectory(componentFolder);
                }
                if (!Directory.Exists(Path.Combine(componentFolder, "icons")))
                {
                    Directory.CreateDirectory(Path.Combine(componentFolder, "icons"));

                    //copy files
                    string[] files = FileManager.GetFiles(FileManager.getComponentIconsPathInDefinition());
                    foreach (string fileName in files)
                    {
                        try
                        {
                            File.Copy(fileName, Path.Combine(componentFolder, "icons", Path.GetFileName(fileName)), true);
                        }
                        catch
                        {
                            ;
                        }
                    }

                }
            }
            catch
            {
                ;
            }
        }

        /// <summary>
        /// GetProjectInfo with true saves the new selection first; GetComponentFolder then looks
        /// the working project up again through GetWorkingProject, after that save. An unknown name
        /// finds nothing, yet GetProjectInfo still saves with every selected flag cleared, and
        /// neither the folder setup nor the main form update runs.
        /// </summary>
        public void SetWorkingProject(string workingproject)
        {
            string csvFolder = "";
            string imgFolder = "";
            string scenFolder = "";
            string compFolder = "";
            string docuFolder = "";
            if (this.GetProjectInfo(workingproject, ref csvFolder, ref imgFolder, ref scenFolder, ref compFolder, ref docuFolder, true))
            {
                CreateComponentFolderAndIcons(GetComponentFolder());
                try
                {
                    // Failures of the main form update are ignored, so the saved selection stands.
                    Singleton.s_singleton.GetMainForm().UpdateOnProjectSwitching();
                }
                catch
                {
                    //explicitly ignore exception.
                }

            }
        }

        /// <summary>
        /// Project folders are taken to sit in the config file's directory, and the match is a
        /// case-sensitive substring test. E.g. with the config in C:\p and a project named Demo,
        /// C:\p\Demo\scenarios\a.xml gives true.
        /// </summary>
        public bool IsScenarioFromProject(string scenarioPath)
        {
            //get the project config file where individual projrct settings are stored
            XmlDocument configdoc = FileManager.LoadOrCreateProjectConfig();
            string parentDir = Path.GetDirectoryName(FileManager.GetProjectConfigFileName());

            foreach (System.Xml.XmlElement element in configdoc.DocumentElement)
            {
                if (element.Name.ToLower() == "project")
                {

                    foreach (System.Xml.XmlAttribute attr in element.Attributes)
                    {

                        // The project's folder must be followed by a backslash, so project "A"
                        // doesn't match a scenario under project "AB".
                        if (attr.Name.ToLower() == "name" && scenarioPath.Contains(parentDir + "\\" + attr.Value + "\\"))
                        {
                            return true;
                        }
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// This function converts &lt;projects&gt;\&lt;project&gt;\scenarios to &lt;projects&gt;\&lt;project&gt;
        /// </summary>
        /// <param name="scenarioPath"></param>
        /// <returns></returns>
        public string getProjectFolderPath(string scenarioPath)
        {
            string projectPath = "";
                                  
            string parentDir = Path.GetDirectoryName(scenarioPath);
            // Case-insensitive test, and 10 is the length of "\scenarios". E.g.
            // C:\p\Demo\scenarios\a.xml gives C:\p\Demo, while a file elsewhere gives its own
            // directory.
            if (parentDir.EndsWith("\\scenarios", StringComparison.CurrentCultureIgnoreCase))
            {
                projectPath = parentDir.Substring(0, parentDir.Length - 10); //remove "\\scenarios" from 
            }
            else
            {
                projectPath = parentDir;
            }
            return projectPath;
        }

        /// <summary>
        /// Removes one trailing scenarios, images or variables folder name, case-insensitively; the
        /// lengths 10, 7 and 10 are the separator plus each name. E.g. D:\p\Demo\images gives
        /// D:\p\Demo. A path ending in a separator, or in any other folder, is returned unchanged.
        /// </summary>
        public string stripProjectSubFolders(string path)
        {
            string parent = "";
            if (path.EndsWith(Path.DirectorySeparatorChar + "scenarios", StringComparison.CurrentCultureIgnoreCase))
            {
                parent = path.Substring(0, path.Length - 10); //remove "\\scenarios" from 
            }
            else if (path.EndsWith(Path.DirectorySeparatorChar + "images", StringComparison.CurrentCultureIgnoreCase))
            {
                parent = path.Substring(0, path.Length - 7); //remove "\\images" from path
            }
            else if (path.EndsWith(Path.DirectorySeparatorChar + "variables", StringComparison.CurrentCultureIgnoreCase))
            {
                parent = path.Substring(0, path.Length - 10); //remove "\\variables" from path
            }
            else
            {
                parent = path;
            }
            return parent;
        }

        /// <summary>
        /// Loads or creates the config, then returns true when the shared sManager finds a selected
        /// working project.
        /// </summary>
        public bool createDefaultProjectEx()
        {
            FileManager.LoadOrCreateProjectConfig();
            string wp = sManager.GetWorkingProject();
            if (wp.Length > 0)
            {
                return true;
            }
            else
            {
                string variablesfolder = "";
                string imagesfolder = "";
                string scenariosfolder = "";
                string componentfolder = "";
                string documentsfolder = "";
                if (variablesfolder == "variables" && imagesfolder == "images" && scenariosfolder == "scenarios" && componentfolder == "components" && documentsfolder == "documents")
                {
                    return true;
                }
            }
            return false;

        }

        /// <summary>
        /// An unset or empty value falls back to the process's current directory on each read, so
        /// assigning null or "" restores that fallback.
        /// </summary>
        public string CurrentDirectory
        {
            get
            {
                if (string.IsNullOrEmpty(this.currentDirectory))
                    return Directory.GetCurrentDirectory();
                return this.currentDirectory;
            }
            set
            {
                this.currentDirectory = value;
            }
        }

        string currentDirectory;

        /// <summary>
        /// Shared instance created with the class's static state; createDefaultProjectEx goes
        /// through it rather than through this.
        /// </summary>
        public static ProjectManager sManager = new ProjectManager();
    }
}
