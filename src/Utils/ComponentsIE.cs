/*
 * Moves scenarios and components, with the image and CSV files they mention, between the project
 * folders and zip archives. Export stages each item in its own subfolder of a temp folder, copies
 * the item and, through a recursive scan of its text, each referenced file that exists, then zips
 * the staging folder. Import extracts an archive into a temp folder, walks its subfolders and
 * copies each file into the project folder for its kind. The static isFail flag is shared state:
 * the top-level import and export methods reset it, the helpers set it on error, and callers read
 * it to decide whether to zip or report success.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Ionic.Zip;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.UI;

#endregion

namespace ScenarioBuilder.Utils
{
    internal class ComponentsIE
    {
        #region Variables

        /// <summary>
        /// Both names start from the system temp path and so are rooted; Path.Combine returns a
        /// rooted second argument unchanged, so the combinations built from them below resolve to
        /// these folders and not to the folder the user chose.
        /// </summary>
        private static string tempImportFolderName = Path.GetTempPath() + "\\SB_temp_import";
        private static string tempExportFolderName = Path.GetTempPath() + "\\SB_temp_export";
        /// <summary>
        /// Set by the multi-file export; the import method and the copy branch declare locals of
        /// the same name that hide it.
        /// </summary>
        private static string tempFolder = "";
        public static bool isFail = false;

        #endregion

        #region Functions

        /// <summary>
        /// Extracts the archive, then treats each top-level subfolder as one exported item: XML
        /// files are loaded to decide between the component and scenario folders, and other files
        /// are copied by extension. Files at the archive root are not visited, which matches the
        /// layout export writes.
        /// </summary>
        public static void importScenarioComponent(string zipFile)
        {
            string tempFolder = Path.Combine(Path.GetDirectoryName(zipFile), tempImportFolderName);
            isFail = false;

            try
            {
                //unzip the folder to temp and processs the export
                using(var zip = ZipFile.Read(zipFile))
                {
                    foreach(var file in zip)
                    {
                        // An entry whose resolved path would land outside the temp folder, such as
                        // a name with ..\ parts, is skipped instead of extracted.
                        if(!IsInsideFolder(tempFolder, file.FileName))
                        {
                            continue;
                        }
                        file.Extract(tempFolder, ExtractExistingFileAction.OverwriteSilently);
                    }
                }

                // If nothing was extracted the folder may not exist, so this throws and the outer
                // catch reports the failure.
                string[] directories = Directory.GetDirectories(tempFolder);

                foreach(string folder in directories)
                {
                    string[] files = FileManager.GetFiles(folder);

                    foreach(string file in files)
                    {
                        // Errors are caught per file, so a file that fails shows a message and
                        // sets isFail while the remaining files are still processed.
                        try
                        {
                            if(Path.GetExtension(file) == ".xml") //either component or scenario
                            {
                                BelmetoCommand command = CommandFactory.LoadCommand(file);
                                // A command of type block is filed as a component; any other type
                                // goes to the scenario folder, and a same-named file there is
                                // overwritten.
                                if(command.CommandType == "block") //Component
                                {
                                    File.Copy(
                                        file,
                                        Path.Combine(ProjectManager.sManager.GetComponentFolder(), Path.GetFileName(file)),
                                        true);
                                }
                                else //Scenario
                                {
                                    File.Copy(
                                        file,
                                        Path.Combine(ProjectManager.sManager.GetScenarioFolder(), Path.GetFileName(file)),
                                        true);
                                }
                            }
                            if(FileManager.HasExtension(file, ".bmp"))
                            {
                                foreach(string img in files)
                                {
                                    File.Copy(
                                        file,
                                        Path.Combine(ProjectManager.sManager.GetImagesFolder(), Path.GetFileName(file)),
                                        true);
                                }
                            }
                            if(FileManager.HasExtension(file, ".csv"))
                            {
                                foreach(string csv in files)
                                {
                                    File.Copy(
                                        file,
                                        Path.Combine(ProjectManager.sManager.GetCsvFolder(), Path.GetFileName(file)),
                                        true);
                                }
                            }
                            else
                            {
                                File.Copy(
                                    file,
                                    Path.Combine(ProjectManager.sManager.getComponentImageFolder(), Path.GetFileName(file)),
                                    true);
                            }
                        }
                        catch
                        {
                            isFail = true;
                            MessageBox.Show(@"There were no files that could be imported");
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                isFail = true;
                MessageBox.Show(" Scenario/Component import cannot be completed\n" + ex.Message,
                                @"Warning!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Cleanup runs after success and failure alike, and errors while deleting are ignored
            // so they do not replace the import result.
            try
            {
                if(Directory.Exists(tempFolder))
                {
                    Directory.Delete(tempFolder, true);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Both paths are made absolute and the root gets a trailing separator, so a sibling folder
        /// with a longer name does not pass the prefix test. With folder C:\T\imp, entry a\x.xml
        /// gives C:\T\imp\a\x.xml and passes, while ..\x.xml gives C:\T\x.xml, which does not start
        /// with C:\T\imp\ and is rejected; case is ignored.
        /// </summary>
        private static bool IsInsideFolder(string folder, string entryName)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                          + Path.DirectorySeparatorChar;
            string target = Path.GetFullPath(Path.Combine(folder, entryName));
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Asks for a single zip, imports it and reports success only when isFail stayed false. The
        /// navigator's component list is repopulated afterwards even when the dialog was cancelled
        /// or the import failed.
        /// </summary>
        public static void importScenarioComponent()
        {
            var openFileDlg = new OpenFileDialog();
            openFileDlg.Filter = (@"Zip Files (*.ZIP)|*.zip;*.ZIP|All files (*.*)|*.*");
            openFileDlg.Multiselect = false;

            DialogResult result = openFileDlg.ShowDialog();
            if(result == DialogResult.OK)
            {
                string zipName = openFileDlg.FileName;
                importScenarioComponent(zipName);
                if(!isFail)
                {
                    MessageBox.Show(@"Scenario/Component imported successfully!", @"Alert", MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
            Singleton.s_singleton.GetMainForm().accordionNavigator.PopulateComponents();
        }

        /// <summary>
        /// copies the scenario and all files it references.
        /// </summary>
        public static void copyAllFiles(string fileScenario, string tempFolder)
        {
            // Any exception ends the scan without setting isFail, so the caller still goes on to
            // zip whatever was copied so far.
            try
            {
                string script = File.ReadAllText(fileScenario);

                // Each pattern finds bare file names made of letters, digits, hyphens and
                // underscores followed by the extension, anywhere in the file's text, so a path
                // such as C:\img\logo_1.bmp yields logo_1.bmp. The name is then looked up in the
                // matching project folder, not at the path written in the text.
                var imagePattern = new Regex(@"([A-Za-z0-9\-_]+)\.bmp");
                var csvPattern = new Regex(@"([A-Za-z0-9\-_]+)\.csv");
                var scenarioPattern = new Regex(@"([A-Za-z0-9\-_]+)\.xml");

                MatchCollection imageMc = imagePattern.Matches(script);
                MatchCollection csvMc = csvPattern.Matches(script);
                MatchCollection scenarioMc = scenarioPattern.Matches(script);

                foreach(Match m in imageMc)
                {
                    string imageFile = ProjectManager.sManager.GetImagesFolder() + @"\" + FileManager.StripPath(m.ToString());
                    // A match with no file of that name in the project folder is ignored without
                    // error.
                    if(File.Exists(imageFile))
                    {
                        File.Copy(imageFile, tempFolder + @"\" + FileManager.StripPath(m.ToString()), true);
                    }
                }

                foreach(Match m in csvMc)
                {
                    string csvFile = ProjectManager.sManager.GetCsvFolder() + @"\" + FileManager.StripPath(m.ToString());
                    if(File.Exists(csvFile))
                    {
                        File.Copy(csvFile, tempFolder + @"\" + FileManager.StripPath(m.ToString()), true);
                    }
                }

                // Nested scenarios are copied and then scanned in turn, so the export carries the
                // whole chain of references. A scenario already in the folder has been copied and
                // scanned, so two scenarios that refer to each other are each copied once.
                foreach(Match m in scenarioMc)
                {
                    string scenarioFile = ProjectManager.sManager.GetScenarioFolder() + @"\" + FileManager.StripPath(m.ToString());
                    if(string.Compare(scenarioFile, fileScenario, true) != 0) //Does not refer to myself!
                    {
                        if(File.Exists(scenarioFile) && !File.Exists(tempFolder + @"\" + FileManager.StripPath(m.ToString())))
                        {
                            File.Copy(scenarioFile, tempFolder + @"\" + FileManager.StripPath(m.ToString()), true);
                            copyAllFiles(scenarioFile, tempFolder);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The folder's contents go at the archive root, so each item's staging subfolder becomes a
        /// top-level folder in the zip, which is the layout import walks. A failure shows a message
        /// and sets isFail.
        /// </summary>
        public static void makeZipFolder(string folderPath, string zipFile)
        {
            try
            {
                using(var zip = new ZipFile())
                {
                    zip.AddDirectory(folderPath);
                    zip.Save(zipFile);
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(@"Scenario/Component " + Path.GetFileNameWithoutExtension(zipFile) + " can't be exported\n" + ex.Message,
                                @"Warning!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                isFail = true;
            }
        }

        /// <summary>
        /// Empties the staging folder, making it if needed, so an export zips only its own items.
        /// </summary>
        private static void MakeEmptyFolder(string folder)
        {
            if(Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
        }

        /// <summary>
        /// Stages one item in a subfolder named after its file without extension: for Login.xml
        /// this is tempFolder\Login holding Login.xml and the files it references. Two items with
        /// the same base name share that subfolder.
        /// </summary>
        public static void exportScenarioComponent(string tempFolder, string fileScenarioComponent)
        {
            try
            {
                string subF = tempFolder + @"\" + Path.GetFileNameWithoutExtension(fileScenarioComponent);

                Directory.CreateDirectory(subF);
                File.Copy(fileScenarioComponent, subF + @"\" + Path.GetFileName(fileScenarioComponent), true);
                copyAllFiles(fileScenarioComponent, subF);
            }
            catch(Exception ex)
            {
                MessageBox.Show("Scenario/Component can't be exported\n" + ex.Message, @"Warning!",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                isFail = true;
            }
        }

        public static void exportScenario(string fileScenarioComponent)
        {
            var fldBrowserDlg = new FolderBrowserDialog();
            fldBrowserDlg.Description = "Select the destination folder for the exported Scenario(s)/Component(s)";

            if(fldBrowserDlg.ShowDialog() == DialogResult.OK)
            {
                string baseFolder = fldBrowserDlg.SelectedPath;
                string zipPath = Path.Combine(baseFolder, Path.GetFileNameWithoutExtension(fileScenarioComponent) + ".zip");

                // The files are staged in the temp export folder and zipped from there, as the
                // multi-file export does.
                isFail = false;
                MakeEmptyFolder(tempExportFolderName);
                exportScenarioComponent(tempExportFolderName, fileScenarioComponent);
                // Zipping is skipped when staging failed, so no partial archive is written; the
                // staging folder stays in place and is emptied by the next export.
                if(!isFail)
                {
                    makeZipFolder(tempExportFolderName, zipPath);
                }
            }
        }

        /// <summary>
        /// Exports several items into one archive. With isCopy the archive is built under the
        /// system temp path without asking the user; otherwise the user picks a folder and a group
        /// name, and the staging folder is removed after zipping.
        /// </summary>
        public static void exportScenarioComponent(List<string> fileScenarioComponents, bool isCopy)
        {
            isFail = false;

            if(isCopy) //for copy, we do not brownse a folder
            {
                string tempFolder = Path.GetTempPath() + @"\ExportForCopy";
                MakeEmptyFolder(tempFolder);

                foreach(string f in fileScenarioComponents)
                {
                    exportScenarioComponent(tempFolder, f);
                }

                if(!isFail)
                {
                    // The zip is written inside the folder being zipped, which was emptied above,
                    // so it holds only this copy's items.
                    makeZipFolder(tempFolder, tempFolder + @"\ExportForCopy.zip");
                }
            }
            else
            {
                var fldBrowserDlg = new FolderBrowserDialog();
                fldBrowserDlg.Description = "Select a folder for the Scenario(s)/Component(s) to export to";

                if(fldBrowserDlg.ShowDialog() == DialogResult.OK)
                {
                    var ZipForm = new GroupZipFiles();
                    ZipForm.ShowDialog();

                    string baseFolder = fldBrowserDlg.SelectedPath;
                    string zipFile = Path.Combine(baseFolder,
                                                  Path.GetFileNameWithoutExtension(ZipForm.getGroupZipName) + ".zip");

                    tempFolder = Path.Combine(Path.GetDirectoryName(zipFile), tempExportFolderName);

                    MakeEmptyFolder(tempFolder);

                    foreach(string f in fileScenarioComponents)
                    {
                        // A failure in one item sets isFail, but the loop still stages the
                        // remaining items.
                        exportScenarioComponent(tempFolder, f);
                    }
                    // On failure the temp folder is left in place; the next export empties it.
                    if(!isFail) //end processing only if there wasn't any errors
                    {
                        makeZipFolder(tempFolder, zipFile);
                        MessageBox.Show(@"Scenarios/Components exported successfully" + "\n",
                                        @"Attention", MessageBoxButtons.OK, MessageBoxIcon.Information);

                        //delete temp folder
                        try
                        {
                            if(Directory.Exists(tempFolder))
                            {
                                Directory.Delete(tempFolder, true);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }
        /// <summary>
        /// helper function to convert a list of component files to scenario files.
        /// </summary>
        public static void ConvertComponentsToScripts(List<string> componentFileNames)
        {
            // Items are converted in list order; an exception from one stops the loop, since
            // nothing here catches it.
            foreach(string s in componentFileNames)
            {
                ConvertComponentToScript(s);
            }
        }
        /// <summary>
        /// convert a single component file to a script
        /// </summary>
        static void ConvertComponentToScript(string fileName)
        {
            // The new scenario keeps the component's file name but is saved in the scenario
            // folder.
            string savefileName = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), Path.GetFileName(fileName));

            // The cast requires the loaded command to be a block container; any other kind throws
            // here.
            var loadedComponent = (BlockCommandContainer)CommandFactory.LoadCommand(fileName);
            ScenarioCommandContainer newScenario = CommandFactory.CreateScenario();

            //execute: convert loaded Component to Scenario
            var xd = new XmlDocument();
            // The component is written into an in-memory XML tree and the new scenario reads that
            // tree back, which carries the component's content into a scenario container.
            XmlElement newRoot = loadedComponent.CreateSubNodeForToXml(xd);
            xd.AppendChild(newRoot);
            loadedComponent.toXmlNode(xd, newRoot);
            newScenario.fromXmlNode(newRoot);

            string baseName = Path.GetFileNameWithoutExtension(savefileName);
            // Name clashes are resolved by adding a counter to the original base name: if
            // Login.xml exists the candidates are Login1.xml, then Login2.xml, and so on until a
            // free name is found, so an existing scenario is not overwritten.
            int i = 1;
            while(File.Exists(savefileName))
            {
                savefileName = Path.Combine(Path.GetDirectoryName(savefileName),
                                            baseName + i + Path.GetExtension(savefileName));
                i++;
            }

            newScenario.Save(savefileName);
        }
        #endregion
    }
}
