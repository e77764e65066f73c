/*
 * Loads an XML execution report into a read-only tree, one row per element, and records timing
 * data as it goes. Step and scenario times go into two parallel lists keyed by line number. Script
 * times go into a dictionary keyed by lowercased name. Per-step exec times from exectime children
 * go into a third map. An error element marks the run failed, focuses the editor on the failing
 * line and fills the details box, so ProcessXml switches to the taller failure layout. Call
 * SetScenario before ProcessXml, because a successful load then writes reference times into the
 * scenario's commands, including played sub-scenarios, and the two buttons reuse the recorded
 * data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.UI;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    public partial class XmlForm : XtraForm
    {
        /// <summary>
        /// Shared with the tree as its state image list; GetIndexOfImage looks up row icons here by
        /// key.
        /// </summary>
        public ImageList imageList1;
        /// <summary>
        /// Starts false and becomes true only when a report element has status success; any later
        /// error element sets it back to false, and ProcessXml reads it after the whole tree is
        /// built.
        /// </summary>
        public bool m_success;
        /// <summary>
        /// Parallel to m_elapsedTimesLines: entry n holds the elapsed milliseconds for the line at
        /// entry n there, and a repeated line overwrites its value in place, so each line appears
        /// once and the last time read wins.
        /// </summary>
        public List<int> m_elapsedTimes = new List<int>();
        /// <summary>
        /// Line numbers for m_elapsedTimes, with 0 standing for a scenario element, which
        /// SetReferenceTime maps to m_scenario.
        /// </summary>
        public List<int> m_elapsedTimesLines = new List<int>();
        private ScenarioCommandContainer m_scenario = null;
        /// <summary>
        /// Path from the last screenshot attribute read; while empty, File.Exists fails and the
        /// screenshot button stays hidden.
        /// </summary>
        private string m_screenshot = "";
        /// <summary>
        /// From the last actualruntime attribute (-1 if unparsable); the actual run time written to
        /// commands whose name matches no entry in scriptElapsedTimeDictionary.
        /// </summary>
        private int m_actualruntime = 0;
        public string m_scenarioname = "";
        /// <summary>
        /// Line number to exec time in milliseconds from exectime children; the first value per
        /// line is kept, and the map is cleared at the start of each ProcessXml.
        /// </summary>
        Dictionary<int, int> m_StepExecTimes = new Dictionary<int, int>();
        /// <summary>
        /// Lowercased, path-stripped element name to elapsed milliseconds for scenario and step
        /// elements; a later element with the same name overwrites the earlier one.
        /// </summary>
        Dictionary<string, int> scriptElapsedTimeDictionary = new Dictionary<string, int>();

        /// <summary>
        /// The image list is stored before InitializeComponent and attached to the tree afterwards;
        /// doNormalLayout then shrinks the form and moves the buttons up from the failure positions
        /// the designer lays out.
        /// </summary>
        public XmlForm(ImageList imageList)
        {
            imageList1 = imageList;
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            treeList1.StateImageList = imageList1;
            doNormalLayout();
        }

        /// <summary>
        /// Anything that is not a ScenarioCommandContainer leaves m_scenario null, and
        /// SetReferenceTime then does nothing.
        /// </summary>
        public void SetScenario(object scenario)
        {
            m_scenario = scenario as ScenarioCommandContainer;
        }

        /// <summary>
        /// Tries name + ".png", then name + "16.png", and returns -1 if neither key exists; "step"
        /// looks up "step.png" first, then "step16.png".
        /// </summary>
        private int GetIndexOfImage(string name)
        {
            int nIndex = imageList1.Images.IndexOfKey(name + ".png");
            if (nIndex < 0) nIndex = imageList1.Images.IndexOfKey(name + "16.png");
            return nIndex;
        }

        /// <summary>
        /// Recursively adds currentNode as a child row of parentNode (root when null), records its
        /// timing data, then does the same for each element child.
        /// </summary>
        public void AppendXmlNode (DevExpress.XtraTreeList.Nodes.TreeListNode parentNode, XmlElement currentNode)
        {
            string name = "", status = "";
            string tagXml = "";
            int step = 0, elapsedtime = 0;

            tagXml = currentNode.Name;
            // An error element adds no row and its children are not visited.
            if (tagXml.CompareTo("error") == 0)
            {
                m_success = false;
                string errorDetails = "";
                foreach (XmlAttribute attr in currentNode.Attributes)
                {
                    if (attr.Name.ToLower().CompareTo("step") == 0)
                    {
                        // Unparsable values become -1 and skip focusing; any value of 0 or more
                        // moves the editor focus to that line.
                        int linenum = BelmetoUtils.ParseToInt(attr.Value, -1);
                        if (linenum >= 0)
                        {
                            Singleton.s_singleton.GetScenarioTabControl().FocusNodeWithLine(linenum);
                        }
                    }
                    string txt = attr.Value;
                    if (attr.Name.ToLower().CompareTo("scenario") == 0)
                    {
                        // Keeps only the text after the last backslash, so "a\b\run.xml" shows as
                        // "run.xml".
                        int idx = txt.LastIndexOf('\\');
                        if (idx >= 0)
                        {
                            txt = txt.Substring(idx + 1);
                        }
                    }
                    // Each attribute becomes one "name = value" line in document order; the box is
                    // overwritten, so only the last error element's details remain.
                    errorDetails += attr.Name;
                    errorDetails += " = ";
                    errorDetails += txt;
                    errorDetails += "\r\n";
                }
                textBox1.Text = errorDetails;
                return;
            }

            // Attribute names match case-insensitively; unrecognised attributes are ignored.
            foreach (XmlAttribute attr in currentNode.Attributes)
            {
                string sLowerAttrName = attr.Name.ToLower();
                if (sLowerAttrName.CompareTo("name") == 0)
                {
                    name = attr.Value;
                    name = FileManager.StripPath(name);
                }
                if (sLowerAttrName.CompareTo("status") == 0)
                {
                    status = attr.Value;
                }
                if (sLowerAttrName.CompareTo("timeelapsed") == 0)
                {
                    // An unparsable value gives -1, which forces the fail status below; a missing
                    // attribute leaves 0.
                    elapsedtime = BelmetoUtils.ParseToInt(attr.Value, -1);
                }
                if (sLowerAttrName.CompareTo("step") == 0)
                {
                    // An unparsable or missing step gives 0, which counts as no step and records
                    // no time.
                    step = BelmetoUtils.ParseToInt(attr.Value, 0);
                }
                if (sLowerAttrName.CompareTo("screenshot") == 0)
                {
                    m_screenshot = attr.Value;
                }
                if (sLowerAttrName.CompareTo("actualruntime") == 0)
                {
                    m_actualruntime = BelmetoUtils.ParseToInt(attr.Value, -1);
                }
            }
            // A negative time means fail whatever the status attribute says; a missing status with
            // a non-negative time counts as success.
            if (elapsedtime < 0)
            {
                status = "fail";
            }
            else if (status.Length == 0) status = "success";

            // The icon is chosen by the element's tag; a report element instead shows ok or wrong
            // when those images exist, and a missing image leaves -1, meaning no icon.
            int nImageIndex = -1;
            int nIndex = GetIndexOfImage(tagXml);
            if (nIndex >= 0) nImageIndex = nIndex;
            if (tagXml.CompareTo("report") == 0)
            {
                if (status.CompareTo("success") == 0)
                {
                    nIndex = GetIndexOfImage("ok");
                    if (nIndex >= 0) nImageIndex = nIndex;
                    m_success = true;
                }
                else
                {
                    nIndex = GetIndexOfImage("wrong");
                    if (nIndex >= 0) nImageIndex = nIndex;
                }
            }

            string execTime = "";
            if (tagXml.ToLower().CompareTo("scenario") == 0)
            {
                if (m_elapsedTimesLines.Contains(0))
                {
                    int index = m_elapsedTimesLines.IndexOf(0);
                    m_elapsedTimes[index] = elapsedtime;
                }
                else
                {
                    m_elapsedTimesLines.Add(0);
                    m_elapsedTimes.Add(elapsedtime);
                }
                scriptElapsedTimeDictionary[name.ToLower()] = elapsedtime;
                float ftime = elapsedtime; ftime /= 1000.0f;
                if (elapsedtime > 0) execTime = ftime.ToString();
            }
            else if (step > 0)
            {
                // Step elements are recorded under their own line number in the same way as
                // scenario elements.
                if (m_elapsedTimesLines.Contains(step))
                {
                    int index = m_elapsedTimesLines.IndexOf(step);
                    m_elapsedTimes[index] = elapsedtime;
                }
                else
                {
                    m_elapsedTimesLines.Add(step);
                    m_elapsedTimes.Add(elapsedtime);
                }
                scriptElapsedTimeDictionary[name.ToLower()] = elapsedtime;
                float ftime = elapsedtime; ftime /= 1000.0f;
                if (elapsedtime > 0) execTime = ftime.ToString();
            }
            // -1 as parent id makes the root element a top-level row.
            int pid = -1;
            if (parentNode != null) pid = parentNode.Id;

            // Renamed after the icon lookup, so the row still uses the block image but shows
            // "component".
            if (tagXml == "block") tagXml = "component";

            // Values go in the designer's column order: Type, Name, Status, TimeElapsed.
            DevExpress.XtraTreeList.Nodes.TreeListNode node = treeList1.AppendNode(new object[] { tagXml, name, status, execTime }, pid, nImageIndex, nImageIndex, nImageIndex);
            

            // exectime children become entries in m_StepExecTimes instead of rows; other element
            // children recurse, and text or comment nodes are skipped.
            foreach (Object Child in currentNode)
            {
                Application.DoEvents();
                XmlElement childElem = Child as XmlElement;
                if (childElem != null)
                {
                    if (childElem.Name == "exectime")
                    {
                        int exectime = -1;
                        // A non-numeric inner text records -1 for that line.
                        if (!Int32.TryParse(childElem.InnerText, out exectime)) exectime = -1; ;
                        int lineNum = 0; Int32.TryParse(childElem.Attributes["step"].Value, out lineNum);
                        if (!m_StepExecTimes.ContainsKey(lineNum))
                        {
                            m_StepExecTimes.Add(lineNum, exectime);
                        }
                    }
                    else
                        AppendXmlNode(node, Child as XmlElement);
                }
            }
        }

        /// <summary>
        /// Shows the report in filename. Buttons stay disabled while it loads. The timing lists and
        /// dictionary keep values from earlier calls; only m_StepExecTimes is cleared.
        /// </summary>
        public void ProcessXml(string filename)
        {
            Cursor c = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            disableButtons();
            if (m_StepExecTimes.Count > 0) m_StepExecTimes.Clear();
            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(filename);
            XmlElement rootNode = xmlDoc.DocumentElement;
            AppendXmlNode(null, rootNode);
            // Refreshes the scenario view after any FocusNodeWithLine call made while reading
            // error elements.
            Singleton.s_singleton.GetScenarioTabControl().RefreshDataSource();
            treeList1.ExpandAll();
            // A report without a successful report element also takes the failure layout.
            if (!m_success)
            {
                doFailureLayout();
            }
            this.Cursor = c;
            enableButtons();

            // After a success, reference times are written automatically but only into members
            // that are still empty.
            if (m_success)
            {
                SetReferenceTime(true);
            }
        }
        /// <summary>
        /// Paints the focused row and cells white, so focus adds no highlight to the report rows.
        /// </summary>
        private void XmlForm_Shown(object sender, EventArgs e)
        {
            treeList1.Appearance.FocusedRow.BackColor = Color.White;
            treeList1.Appearance.HideSelectionRow.BackColor = Color.White;
            treeList1.Appearance.FocusedCell.BackColor = treeList1.Appearance.FocusedRow.BackColor;
            treeList1.Appearance.FocusedCell.BackColor2 = treeList1.Appearance.FocusedRow.BackColor2;
            treeList1.Appearance.FocusedCell.BorderColor = treeList1.Appearance.FocusedRow.BorderColor;
            treeList1.Appearance.FocusedCell.ForeColor = treeList1.Appearance.FocusedRow.ForeColor;
            BringToFront();
        }

        /// <summary>
        /// Every cell is drawn with black text, whatever the skin's default.
        /// </summary>
        private void treeList1_CustomDrawNodeCell(object sender, CustomDrawNodeCellEventArgs e)
        {
            e.Appearance.ForeColor = Color.Black;
            e.Appearance.Options.UseForeColor = true;
        }

        /// <summary>
        /// Opens the screenshot through the shell; a missing or never-set file does nothing.
        /// </summary>
        private void buttonViewScreenshot_Click(object sender, EventArgs e)
        {
            if (!File.Exists(m_screenshot)) return;
            using (Process p = new Process())
            {
                p.StartInfo = FileManager.ShellOpen(m_screenshot);
                p.Start();
            }
        }

        /// <summary>
        /// Compact layout: no error area, with the two timing buttons moved up to y 371.
        /// </summary>
        void doNormalLayout()
        {
            Size = new Size(680, 440);
            labelErrorDetails.Visible = false;
            textBox1.Visible = false;
            btnShowStepsExecTime.Location = new Point(509, 371);
            buttonSetReferenceTime.Location = new Point(342, 371);
            buttonViewScreenshot.Visible = false;
            buttonSetReferenceTime.Visible = true;
            btnShowStepsExecTime.Visible = true;
        }

        /// <summary>
        /// Failure layout: the error area is shown, and the screenshot button takes the
        /// reference-time slot at x 342. It appears only when the file exists and error text was
        /// recorded.
        /// </summary>
        void doFailureLayout()
        {
            Size = new Size(680, 552);
            labelErrorDetails.Visible = true;
            textBox1.Visible = true;
            btnShowStepsExecTime.Location = new Point(509, 483);
            buttonViewScreenshot.Location = new Point(342, 483);
            if (File.Exists(m_screenshot) && textBox1.Text != "")
            {
                buttonViewScreenshot.Visible = true;
            }
            buttonSetReferenceTime.Visible = false;
            btnShowStepsExecTime.Visible = true;
        }

        void enableButtons()
        {
            buttonViewScreenshot.Enabled = true;
            buttonSetReferenceTime.Enabled = true;
            btnShowStepsExecTime.Enabled = true;
        }
        void disableButtons()
        {
            buttonViewScreenshot.Enabled = false;
            buttonSetReferenceTime.Enabled = false;
            btnShowStepsExecTime.Enabled = false;
        }

        /// <summary>
        /// Unlike the automatic call after loading, a click overwrites existing values, then closes
        /// the form.
        /// </summary>
        private void buttonSetReferenceTime_Click_1(object sender, EventArgs e)
        {
            SetReferenceTime(false);
            Close();
        }

        void SetReferenceTime(bool onlyIfExists)
        {
            if (m_scenario != null && m_elapsedTimes.Count >= 0)
            {
                for (int n = 0; n < m_elapsedTimes.Count; n++)
                {
                    int linenum = m_elapsedTimesLines[n];
                    int elapsedtime = m_elapsedTimes[n];

                    BelmetoCommand command = null;

                    if (linenum == 0)
                    {
                        command = m_scenario;
                    }
                    else
                    {
                        command = Singleton.s_singleton.GetScenarioTabControl().GetCommandWithLine(linenum);
                    }
                    if (command != null)
                    {
                        SetReferenceTime(onlyIfExists, command, elapsedtime);
                    }
                }
                Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
            }
        }

        /// <summary>
        /// elapsedtime comes from the caller and actualruntime from the report. For a scenario or
        /// transaction, both are replaced by the time recorded under its lowercased name, when one
        /// exists.
        /// </summary>
        void SetReferenceTime(bool onlyIfExists, BelmetoCommand command, int elapsedtime)
        {
            int actualruntime = m_actualruntime;
            if (command is ScenarioCommandContainer)
            {
                ScenarioCommandContainer scenariocommand = command as ScenarioCommandContainer;
                string scenarioName = scenariocommand.GetScenarioNameNoPath().ToLower();
                if (scriptElapsedTimeDictionary.ContainsKey(scenarioName))
                {
                    actualruntime = scriptElapsedTimeDictionary[scenarioName];
                    elapsedtime = scriptElapsedTimeDictionary[scenarioName];
                }
            }
            if (command is TransactionCommand)
            {
                TransactionCommand scenariocommand = command as TransactionCommand;
                if (scenariocommand.m_thename != null)
                {
                    string scenarioName = scenariocommand.m_thename.GetValue().ToLower();
                    if (scriptElapsedTimeDictionary.ContainsKey(scenarioName))
                    {
                        actualruntime = scriptElapsedTimeDictionary[scenarioName];
                        elapsedtime = scriptElapsedTimeDictionary[scenarioName];
                    }
                }
            }



            // Members named referencetime and actualruntime, matched case-insensitively, get the
            // time in seconds as text (1500 ms becomes "1.5"); when onlyIfExists is true, only
            // empty values are filled.
            List<CommandMember> members = command.GetAllCommandMembers();
            foreach (CommandMember member in members)
            {
                if (member.GetName().ToLower().CompareTo("referencetime") == 0)
                {
                    float ftime = elapsedtime; ftime /= 1000f;
                    string str = member.GetValue();
                    if (!onlyIfExists || string.IsNullOrEmpty(str))
                    {
                        member.SetValue(ftime.ToString(), true);
                    }
                }
                if (member.GetName().ToLower().CompareTo("actualruntime") == 0)
                {
                    float ftime = actualruntime; ftime /= 1000f;
                    string str = member.GetValue();
                    if (!onlyIfExists || string.IsNullOrEmpty(str))
                    {
                        member.SetValue(ftime.ToString(), true);
                    }
                }
            }
            // For a scenario, recurses into played sub-scenarios and transactions with the same
            // elapsedtime; their own name match can then override it.
            if (command is ScenarioCommandContainer)
            {
                ScenarioCommandContainer container = command as ScenarioCommandContainer;
                List<BelmetoCommand> commands = container.GetAllCommands();
                foreach(BelmetoCommand cmd in commands)
                {
                    if (cmd is PlayScenarioCommand)
                    {
                        PlayScenarioCommand playcommand = (PlayScenarioCommand)cmd;
                        string filename = playcommand.FileName;
                        if (!string.IsNullOrEmpty(filename))
                        {
                            // A relative file name is resolved against the project's scenario
                            // folder.
                            if (!Path.IsPathRooted(filename))
                            {
                                filename = Path.Combine(ProjectManager.sManager.GetScenarioFolder(), filename);
                            }
                            ScenarioCommandContainer childcontainer = null;

                            // An open tab is updated in memory and marked unsaved; otherwise the
                            // scenario is loaded from disk, updated and saved back to its file.
                            ScenarioTabPage tabpage = Singleton.s_singleton.GetScenarioTabControl().FindScenarioTab(filename);
                            if (tabpage != null)
                            {
                                childcontainer = tabpage.Scenario;
                            }
                            
                            bool deleteContainer = false;
                            if (childcontainer == null)
                            {
                                childcontainer = CommandFactory.CreateCommand("scenario") as ScenarioCommandContainer;
                                childcontainer.Load(filename, false);
                                deleteContainer = true;
                            }

                            SetReferenceTime(onlyIfExists, childcontainer, elapsedtime);
                            if (deleteContainer)
                            {
                                childcontainer.Save();
                            }
                            else if (tabpage != null)
                            {
                                tabpage.SelectedTabPage.DoUndoListOfThisTab.IsSaved = false;
                            }
                        }
                    }
                    else if (cmd is TransactionCommand)
                    {
                        SetReferenceTime(onlyIfExists, cmd, elapsedtime);
                    }
                }
            }
        }

        /// <summary>
        /// Pushes per-step times onto the commands, refreshes the view and turns on the exec time
        /// display. If the main form is in tree-list layout, it switches views through the toolbar
        /// handler.
        /// </summary>
        private void btnShowStepsExecTime_Click(object sender, EventArgs e)
        {
            Cursor c = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            showStepExecutionTimes();
            Singleton.s_singleton.GetScenarioTabControl().RefreshDataSource();
            Singleton.s_singleton.GetScenarioTabControl().ShowExectime(true);
            this.Cursor = c;
            if (Singleton.s_singleton.GetMainForm().m_scenariolayoutview == LayoutView.TreeList)
            {
                Singleton.s_singleton.GetMainForm().toolStripButtonText_Click(this, new EventArgs());
            }
        }
        /// <summary>
        /// Lines with no matching command are skipped; nothing happens when no exectime entries
        /// were read.
        /// </summary>
        private void showStepExecutionTimes()
        {
            if (m_StepExecTimes.Count > 0)
            {
                BelmetoCommand cmd;
                foreach(KeyValuePair<int,int> Item in m_StepExecTimes)
                {
                    cmd = Singleton.s_singleton.GetScenarioTabControl().GetCommandWithLine(Item.Key);
                    if (cmd != null)
                    {
                        cmd.SetLastExecTime(Item.Value);
                        Application.DoEvents();
                    }
                }
            }
        }
    }
}
