using System;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using System.Windows.Forms.Design;
using DevExpress.XtraEditors.Repository;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// These are static path and file helpers. The chosen project folder is kept in s_projectfolder
    /// for the whole process.
    /// </summary>
    internal class FileManager
    {
        /// <summary>
        /// Starts a file in the program the desktop opens it with. Mono's shell execute starts
        /// programs alone, so off Windows the desktop's opener (xdg-open) is given the file, with
        /// the platform's separator (MONO_IOMAP maps backslashes only for Mono's own file calls).
        /// </summary>
        public static System.Diagnostics.ProcessStartInfo ShellOpen(string file)
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                return new System.Diagnostics.ProcessStartInfo(file);
            }
            return new System.Diagnostics.ProcessStartInfo("xdg-open", "\"" + file.Replace('\\', Path.DirectorySeparatorChar) + "\"") { UseShellExecute = false };
        }

        public static void SetProjectFolder(string projectfolder)
        {
            // If the folder is missing, the earlier value is kept and the user is told.
            // GetProjectFolder then falls back to the default folder.
            if (Directory.Exists(projectfolder))
                s_projectfolder = projectfolder;
            else
                TopMostMessageBox.Show("Could not find projectfolder " + projectfolder + "\r\n Please check scenariobuilder.ini", "Error");        
        }
        /// <summary>
        /// A backslash or the platform's separator counts as a separator. For example, "C:\a\b.txt"
        /// gives "b.txt". A name with no separator is returned unchanged.
        /// </summary>
        public static string StripPath(string fullpath)
        {
            int idx = fullpath.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });
            if (idx >= 0)
            {
                fullpath = fullpath.Substring(idx+1);
            }

            return fullpath;
        }
        /// <summary>
        /// This is the counterpart of StripPath. For example, "C:\a\b.txt" gives "C:\a". A name
        /// with no separator gives "", not the input.
        /// </summary>
        public static string GetPath(string fullpath)
        {
            int idx = fullpath.LastIndexOfAny(new char[] { '\\', Path.DirectorySeparatorChar });

            if (idx >= 0)
            {
                fullpath = fullpath.Substring(0, idx);
            }
            else
            {
                fullpath = "";
            }
            return fullpath;
        }
        /// <summary>
        /// A new document holds only an empty "projects" root. It is not written to disk here; the
        /// caller must save it.
        /// </summary>
        public static XmlDocument LoadOrCreateProjectConfig()
        {
            XmlDocument doc = new XmlDocument();
            string strProjectConfigFile = GetProjectConfigFileName();
            if (File.Exists(strProjectConfigFile))
                doc.Load(strProjectConfigFile);
            else
            {
                XmlNode projects = doc.CreateNode(XmlNodeType.Element, "projects", null);
                doc.AppendChild(projects);
            }

            return doc;
        }
        public static string GetProjectConfigFileName()
        {
            return Path.Combine(FileManager.GetProjectFolder(), "projectconfig.xml");
        }
        /// <summary>
        /// Writability is tested by creating and then deleting "test.txt" in the folder. An
        /// existing file of that name is overwritten and then removed. Any failure gives false.
        /// </summary>
        public static bool isWritable(string path)
        {
            try
            {
                FileStream _FileStream = File.Create(Path.Combine(path, "test.txt"));
                _FileStream.Close();
                File.Delete(Path.Combine(path, "test.txt"));
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// This returns the number of ".." steps and writes the path into res. It returns -1, with
        /// res left as it was, when even the first segments differ, such as on different drives.
        /// Segments are compared case-sensitively.
        /// </summary>
        public static  int RelativePath(string absolutePath, string relativeTo, ref string res)
        {
            // Example: absolutePath "C:\a\b" and relativeTo "C:\a\c\d.txt". The common root ends
            // at index 1 ("a"). "b" adds one "..\", then "c\" and "d.txt" are appended. So res is
            // "..\c\d.txt" and the return is 1.
            string[] absoluteDirectories = absolutePath.Split('\\');
            string[] relativeDirectories = relativeTo.Split('\\');


            //Get the shortest of the two paths
            int length = absoluteDirectories.Length < relativeDirectories.Length ? absoluteDirectories.Length : relativeDirectories.Length;


            //Use to determine where in the loop we exited
            int lastCommonRoot = -1;
            int index;

            //Find common root
            for (index = 0; index < length; index++)
            {
                if (absoluteDirectories[index] == relativeDirectories[index])
                {
                    lastCommonRoot = index;
                    continue;
                }
                else
                {
                    break;
                }
            }
            //If we didn't find a common prefix then return -1
            if (lastCommonRoot == -1)
            {
                return -1;
            }

            //Build up the relative path
            StringBuilder relativePath = new StringBuilder();
            int numberOfBackDirs = 0;

            //Add on the ..
            for (index = lastCommonRoot + 1; index < absoluteDirectories.Length; index++)
            {
                // Empty segments, such as the one left by a trailing backslash in "C:\a\b\", do
                // not count as a directory to climb out of.
                if (absoluteDirectories[index].Length > 0)
                {
                    relativePath.Append("..\\");
                    numberOfBackDirs++;
                }
            }


            //Add on the folders
            for (index = lastCommonRoot + 1; index < relativeDirectories.Length - 1; index++)
            {
                relativePath.Append(relativeDirectories[index] + "\\");
            }
            // The last segment of relativeTo is always appended, even when it is part of the
            // common root.
            relativePath.Append(relativeDirectories[relativeDirectories.Length - 1]);

            res = relativePath.ToString();
            return numberOfBackDirs;
        }
        public static  string GetProjectFolder()
        {
            // The default is Documents\ScenarioBuilder, created on first use, until
            // SetProjectFolder accepts a folder.
            if (s_projectfolder.Length > 0)
                return s_projectfolder;
            string strAppPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            strAppPath = Path.Combine(strAppPath, "ScenarioBuilder");
            if (!Directory.Exists(strAppPath))
            {
                Directory.CreateDirectory(strAppPath);
            }
            return strAppPath;
        }
        /// <summary>
        /// This copies recursively. Files already in the destination with the same name are
        /// overwritten, and extra destination files are left in place.
        /// </summary>
        public static   void CopyFolder(string sourceFolder, string destFolder)
        {
            if (!Directory.Exists(destFolder))
                Directory.CreateDirectory(destFolder);
            string[] files = GetFiles(sourceFolder);
            foreach (string file in files)
            {
                string name = Path.GetFileName(file);
                string dest = Path.Combine(destFolder, name);
                File.Copy(file, dest,true);//true参数表示若目标文件已存在，就改写保存
            }
            string[] folders = Directory.GetDirectories(sourceFolder);

            foreach (string folder in folders)
            {
                string name = Path.GetFileName(folder);
                string dest = Path.Combine(destFolder, name);
                CopyFolder(folder, dest);
            }

        }
        public static string getIconsPath()
        {
            return Path.Combine(Application.StartupPath, "Resources", "Images", "16");
        }
        public static string getComponentIconsPathInDefinition()
        {
            return Path.Combine(Application.StartupPath, "Resources", "Images", "blocktypes");
        }
        /// <summary>
        /// Update the components path after changing the projectPath.
        /// The project folder contains a components folder in the projectPath
        /// </summary>
        public static void updateComponentFolderPath()
        {
            try
            {
                string strProjectConfigFile = FileManager.GetProjectConfigFileName();
                if (!File.Exists(strProjectConfigFile))
                    return;
                XmlDocument doc = new XmlDocument();
                doc.Load(strProjectConfigFile);
                XmlElement root = doc.DocumentElement;
                XmlNodeList childNodes = root.GetElementsByTagName("project");

                foreach (XmlNode node in childNodes)
                {
                    XmlElement projectElement = node as XmlElement;
                    projectElement.SetAttribute("componentfolder", "components");
                    string projectName = projectElement.GetAttribute("name");

                    // The folder is built from the project's "name" attribute. An entry with no
                    // name gives the project folder itself plus "\components".
                    string componentFolder = Path.Combine(FileManager.GetProjectFolder(), projectName, "components");
                    if (!System.IO.Directory.Exists(componentFolder))
                    {
                        System.IO.Directory.CreateDirectory(componentFolder);
                    }

                    string iconFolder = Path.Combine(componentFolder, "icons");

                    if (!System.IO.Directory.Exists(iconFolder))
                    {
                        System.IO.Directory.CreateDirectory(iconFolder);

                        //copy default icons
                        string[] files = GetFiles(getComponentIconsPathInDefinition());
                        foreach (string file in files)
                        {
                            string name = Path.GetFileName(file);
                            string dest = Path.Combine(iconFolder, name);
                            File.Copy(file, dest, false);
                        }                        
                    }
                }

                // The config is saved only if every project was processed. Any exception ends the
                // method with nothing written, and is shown.
                doc.Save(strProjectConfigFile);
            }
            catch (Exception e)
            {
                TopMostMessageBox.Show(e.Message, "Error");
            }
        }
        internal static string[] GetFiles(string folderPath)
        {
            return GetFiles(folderPath, "*");
        }
        internal static string[] GetFiles(string folderPath, string pattern)
        {
            return GetFiles(folderPath, pattern, SearchOption.TopDirectoryOnly);
        }

        internal static string[] GetFiles(string folderPath, string pattern, SearchOption searchOption)
        {
            // A null or missing folder gives an empty array instead of an exception, so callers
            // can loop without checking.
            if (folderPath == null || !Directory.Exists(folderPath)) return new string[0];

            return Directory.GetFiles(folderPath, pattern, searchOption);
        }
        internal static bool HasExtension(string fileName, string ext)
        {
            // The extension should include its dot, as in ".xml". The match ignores case, so
            // "a.XML" matches.
            return fileName.EndsWith(ext, StringComparison.CurrentCultureIgnoreCase);
        }

        internal static string AppendExtension(string fileName, string ext)
        {
            if (FileManager.HasExtension(fileName, ext))
            {
                return fileName;
            }
            return fileName + ext;
        }
        
        public static string s_initialCurrentPath = null;
        static string s_projectfolder = "";
    }
}
