/*
 * Lets the user create a new two-column CSV in the project's CSV folder, open an existing one
 * through a file picker, and edit the per-scenario "last line used" record kept as XML under the
 * user's local application data. The constructor loads that XML into a list of CSVLastLine pairs
 * and then shows one tree row per pair. The Update button writes the tree rows back over the same
 * XML file. After creating or opening a file, csvFileString holds its path; it is public so the
 * caller can read it after the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Diagnostics;
using ScenarioBuilder.Utils;
using DevExpress.XtraEditors;
using System.Text.RegularExpressions;
using DevExpress.XtraTreeList.Nodes;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Summary description for NewCSV.
    /// </summary>
    public class NewCSV : DevExpress.XtraEditors.XtraForm
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Set by okSimpleButton_Click just before createCSV, which writes to this path; createCSV
        /// relies on that order.
        /// </summary>
        private string filePath = "";
        /// <summary>
        /// Per-scenario XML record: the constructor and getCSVLastLineTreeValues read it, and
        /// simpleButtonUpdateCSV_Click overwrites it.
        /// </summary>
        private string appdataPath = "";
        private string appdataPathFake = "";
        private DataGrid dataGrid2;
        private DevExpress.XtraTreeList.TreeList treeListxmlcsv;        
        private XmlDocument xmlDocument = new XmlDocument();

        private TextBox csvTextBox;
        private SimpleButton okSimpleButton;
        private SimpleButton cancelCSVSimpleButton;
        private Label csvLabel;
        private Label csvWelcomeLabel;
        private PictureBox openCSVPictureBox;
        private Label csvOpenLabel;
        private SimpleButton simpleButtonUpdateCSV;
        private DevExpress.XtraTreeList.TreeList csvTree;
        /// <summary>
        /// Passed to LoadFile so the picker lists only .csv files.
        /// </summary>
        private List<string> filter = new List<string>() { ".csv" };
        /// <summary>
        /// Assigned only after the XML loads in the constructor, so it stays null when that load
        /// throws.
        /// </summary>
        public List<CSVLastLine> csvLastLines;     // List containing the Scenario .csv file name and the line at which the scenario has read from
        public List<String> treeList;
        public DevExpress.XtraVerticalGrid.Rows.BaseRow csvRow;
        /// <summary>
        /// Stays null if the form closes without a file being created or successfully chosen.
        /// </summary>
        public string csvFileString;

        DevExpress.XtraTreeList.Columns.TreeListColumn CSVname;
        DevExpress.XtraTreeList.Columns.TreeListColumn lastLineUsed;
        private DevExpress.XtraTreeList.Columns.TreeListColumn CSVShort;
        private System.Windows.Forms.Label label2;
        private LoadFile loadCSV;

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Designer Generated Code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NewCSV));
            this.treeListxmlcsv = new DevExpress.XtraTreeList.TreeList();
            this.csvTextBox = new System.Windows.Forms.TextBox();
            this.okSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.cancelCSVSimpleButton = new DevExpress.XtraEditors.SimpleButton();
            this.csvLabel = new System.Windows.Forms.Label();
            this.csvWelcomeLabel = new System.Windows.Forms.Label();
            this.openCSVPictureBox = new System.Windows.Forms.PictureBox();
            this.csvOpenLabel = new System.Windows.Forms.Label();
            this.simpleButtonUpdateCSV = new DevExpress.XtraEditors.SimpleButton();
            this.dataGrid2 = new System.Windows.Forms.DataGrid();
            this.csvTree = new DevExpress.XtraTreeList.TreeList();
            this.CSVname = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lastLineUsed = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.CSVShort = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.treeListxmlcsv)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.openCSVPictureBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.csvTree)).BeginInit();
            this.SuspendLayout();
            // 
            // treeListxmlcsv
            // 
            this.treeListxmlcsv.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.treeListxmlcsv.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeListxmlcsv.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeListxmlcsv.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeListxmlcsv.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.HideSelectionRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.treeListxmlcsv.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeListxmlcsv.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.treeListxmlcsv.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.treeListxmlcsv.Appearance.Row.Options.UseForeColor = true;
            this.treeListxmlcsv.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeListxmlcsv.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeListxmlcsv.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeListxmlcsv.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeListxmlcsv.CustomizationFormBounds = new System.Drawing.Rectangle(1064, 340, 216, 171);
            this.treeListxmlcsv.Location = new System.Drawing.Point(0, 37);
            this.treeListxmlcsv.LookAndFeel.SkinName = "Money Twins";
            this.treeListxmlcsv.Name = "treeListxmlcsv";
            this.treeListxmlcsv.OptionsBehavior.PopulateServiceColumns = true;
            this.treeListxmlcsv.OptionsView.ShowIndicator = false;
            this.treeListxmlcsv.OptionsView.ShowRoot = false;
            this.treeListxmlcsv.Size = new System.Drawing.Size(436, 189);
            this.treeListxmlcsv.TabIndex = 2;
            // 
            // csvTextBox
            // 
            this.csvTextBox.Location = new System.Drawing.Point(72, 55);
            this.csvTextBox.Name = "csvTextBox";
            this.csvTextBox.Size = new System.Drawing.Size(176, 21);
            this.csvTextBox.TabIndex = 0;
            this.csvTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.csvTextBox_KeyDown);
            // 
            // okSimpleButton
            // 
            this.okSimpleButton.Location = new System.Drawing.Point(254, 53);
            this.okSimpleButton.Name = "okSimpleButton";
            this.okSimpleButton.Size = new System.Drawing.Size(96, 23);
            this.okSimpleButton.TabIndex = 43;
            this.okSimpleButton.Text = "Create";
            this.okSimpleButton.Click += new System.EventHandler(this.okSimpleButton_Click);
            // 
            // cancelCSVSimpleButton
            // 
            this.cancelCSVSimpleButton.Location = new System.Drawing.Point(94, 314);
            this.cancelCSVSimpleButton.Name = "cancelCSVSimpleButton";
            this.cancelCSVSimpleButton.Size = new System.Drawing.Size(92, 23);
            this.cancelCSVSimpleButton.TabIndex = 44;
            this.cancelCSVSimpleButton.Text = "Close";
            this.cancelCSVSimpleButton.Click += new System.EventHandler(this.cancelCSVSimpleButton_Click);
            // 
            // csvLabel
            // 
            this.csvLabel.AutoSize = true;
            this.csvLabel.Location = new System.Drawing.Point(28, 55);
            this.csvLabel.Name = "csvLabel";
            this.csvLabel.Size = new System.Drawing.Size(38, 13);
            this.csvLabel.TabIndex = 45;
            this.csvLabel.Text = "Name:";
            // 
            // csvWelcomeLabel
            // 
            this.csvWelcomeLabel.AutoSize = true;
            this.csvWelcomeLabel.Location = new System.Drawing.Point(28, 27);
            this.csvWelcomeLabel.Name = "csvWelcomeLabel";
            this.csvWelcomeLabel.Size = new System.Drawing.Size(340, 13);
            this.csvWelcomeLabel.TabIndex = 46;
            this.csvWelcomeLabel.Text = "Create or edit your Scenario Parameter files to use as your variables.";
            // 
            // openCSVPictureBox
            // 
            this.openCSVPictureBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.openCSVPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("openCSVPictureBox.Image")));
            this.openCSVPictureBox.Location = new System.Drawing.Point(284, 102);
            this.openCSVPictureBox.Name = "openCSVPictureBox";
            this.openCSVPictureBox.Size = new System.Drawing.Size(25, 19);
            this.openCSVPictureBox.TabIndex = 47;
            this.openCSVPictureBox.TabStop = false;
            this.openCSVPictureBox.Click += new System.EventHandler(this.openCSVPictureBox_Click);
            // 
            // csvOpenLabel
            // 
            this.csvOpenLabel.AutoSize = true;
            this.csvOpenLabel.Location = new System.Drawing.Point(28, 105);
            this.csvOpenLabel.Name = "csvOpenLabel";
            this.csvOpenLabel.Size = new System.Drawing.Size(250, 13);
            this.csvOpenLabel.TabIndex = 48;
            this.csvOpenLabel.Text = "Choose an existing Scenario Parameter file to edit:";
            // 
            // simpleButtonUpdateCSV
            // 
            this.simpleButtonUpdateCSV.Location = new System.Drawing.Point(207, 314);
            this.simpleButtonUpdateCSV.Name = "simpleButtonUpdateCSV";
            this.simpleButtonUpdateCSV.Size = new System.Drawing.Size(92, 23);
            this.simpleButtonUpdateCSV.TabIndex = 50;
            this.simpleButtonUpdateCSV.Text = "Update";
            this.simpleButtonUpdateCSV.Click += new System.EventHandler(this.simpleButtonUpdateCSV_Click);
            // 
            // dataGrid2
            // 
            this.dataGrid2.DataMember = "";
            this.dataGrid2.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGrid2.Location = new System.Drawing.Point(104, 8);
            this.dataGrid2.Name = "dataGrid2";
            this.dataGrid2.Size = new System.Drawing.Size(184, 192);
            this.dataGrid2.TabIndex = 3;
            // 
            // csvTree
            // 
            this.csvTree.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.csvTree.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.csvTree.Appearance.FocusedRow.Options.UseBackColor = true;
            this.csvTree.Appearance.FocusedRow.Options.UseForeColor = true;
            this.csvTree.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.HideSelectionRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.csvTree.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.csvTree.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.csvTree.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.csvTree.Appearance.Row.Options.UseForeColor = true;
            this.csvTree.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.csvTree.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.csvTree.Appearance.SelectedRow.Options.UseBackColor = true;
            this.csvTree.Appearance.SelectedRow.Options.UseForeColor = true;
            this.csvTree.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.CSVname,
            this.lastLineUsed,
            this.CSVShort});
            this.csvTree.CustomizationFormBounds = new System.Drawing.Rectangle(1064, 340, 216, 171);
            this.csvTree.Location = new System.Drawing.Point(31, 188);
            this.csvTree.LookAndFeel.SkinName = "Money Twins";
            this.csvTree.Name = "csvTree";
            this.csvTree.OptionsBehavior.PopulateServiceColumns = true;
            this.csvTree.OptionsView.ShowIndicator = false;
            this.csvTree.OptionsView.ShowRoot = false;
            this.csvTree.Size = new System.Drawing.Size(341, 120);
            this.csvTree.TabIndex = 53;
            // 
            // CSVname
            // 
            this.CSVname.Caption = "CSV";
            this.CSVname.FieldName = "csvField";
            this.CSVname.Name = "CSVname";
            this.CSVname.OptionsColumn.AllowEdit = false;
            this.CSVname.OptionsColumn.AllowMove = false;
            this.CSVname.OptionsColumn.ReadOnly = true;
            this.CSVname.Width = 80;
            // 
            // lastLineUsed
            // 
            this.lastLineUsed.Caption = "Last Line Used";
            this.lastLineUsed.FieldName = "lastLineField";
            this.lastLineUsed.Name = "lastLineUsed";
            this.lastLineUsed.Visible = true;
            this.lastLineUsed.VisibleIndex = 1;
            this.lastLineUsed.Width = 118;
            // 
            // CSVShort
            // 
            this.CSVShort.Caption = "Scenario Parameter File";
            this.CSVShort.FieldName = "CSVShort";
            this.CSVShort.Name = "CSVShort";
            this.CSVShort.Visible = true;
            this.CSVShort.VisibleIndex = 0;
            this.CSVShort.Width = 117;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(359, 39);
            this.label2.TabIndex = 54;
            this.label2.Text = " After running a test, you can edit the last line used in your file for \r\nthis Pro" +
    "ject to use a different value in the next iteration in your Scenario.\r\n(Click \"Upd" +
    "ate\" to update the last line used):";
            // 
            // NewCSV
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(403, 363);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.csvTree);
            this.Controls.Add(this.simpleButtonUpdateCSV);
            this.Controls.Add(this.csvOpenLabel);
            this.Controls.Add(this.openCSVPictureBox);
            this.Controls.Add(this.csvWelcomeLabel);
            this.Controls.Add(this.csvLabel);
            this.Controls.Add(this.cancelCSVSimpleButton);
            this.Controls.Add(this.okSimpleButton);
            this.Controls.Add(this.csvTextBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewCSV";
            this.Text = "Scenario Parameters";
            ((System.ComponentModel.ISupportInitialize)(this.treeListxmlcsv)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.openCSVPictureBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataGrid2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.csvTree)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion //<--- Designer Generated Code.

        // 2 Constructor for editing existing CSV
        public NewCSV(string scenario)
        {
            // Must run first so that csvTree and its columns exist before rows are appended below.
            this.InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            // For scenario "Login" this gives <LocalUserAppDataPath>\Login\Login_csv.xml.
            appdataPath = Application.LocalUserAppDataPath + "\\" + scenario + "\\" + scenario + "_csv.xml";
            appdataPathFake = Application.LocalUserAppDataPath + "\\" + scenario + "\\" + scenario + "_fake_csv.xml";
            try { 
                // A missing or malformed file throws here; the empty catch leaves the tree empty
                // and the form still opens.
                xmlDocument.Load(appdataPath);
                // Clear all nodes in the tree
                csvTree.ClearNodes();
                // Create a List T and pass it into the two methods
                csvLastLines = new List<CSVLastLine>();
                // Fills the list first, then builds the tree rows from it, so the rows follow the
                // order of the XML elements.
                getCSVLastLineTreeValues(csvLastLines);
                displayCSVLastLineOnTree(csvLastLines);
            }
            catch
            {

            }
        }
        
        // Reads the csv_xml file into the list
        private void getCSVLastLineTreeValues(List<CSVLastLine> csvLastLines)
        {
            try {
                // The same file is loaded a second time; any failure is swallowed, and the list
                // keeps whatever entries were added before it.
                xmlDocument.Load(appdataPath);

                string csvName;
                string lastLine;

                // Only csvfile children of a csvmanager root are read; GetAttribute returns an
                // empty string for a missing attribute, so such entries are still added.
                foreach (XmlElement node in xmlDocument.SelectNodes("csvmanager/csvfile"))
                {
                    csvName = node.GetAttribute("name"); // Get the Attribute for the csv file name
                    lastLine = node.GetAttribute("lastlineused"); // Get the Attribute for the last line used

                    string scenarioData = File.ReadAllText(appdataPath); // Read the whole csv xml file

                    // Appended in document order, which the tree and the later write-back keep.
                    csvLastLines.Add(new CSVLastLine(csvName, lastLine));

                }

            }
            catch
            {
            }
        }

        /// Displaying the csvLastLine on the treeList
        private void displayCSVLastLineOnTree(List<CSVLastLine> csvLastLines)
        {
            foreach (CSVLastLine csvLastLine in csvLastLines)
            {
                string csvStrCR = csvLastLine.csvNameStr;
                // A row is appended for every entry before matching, so an entry whose name has no
                // ".csv" part still gets a row, with no short name. The full path stays in
                // csvField, which is hidden and read-only. The Update button writes that field
                // back, so the short name is for display only.
                TreeListNode node = csvTree.AppendNode(null, null);
                node.SetValue("csvField", csvLastLine.csvNameStr);
                node.SetValue("lastLineField", csvLastLine.lastLineUsedStr);

                try
                {
                    // Regex to get the ___.csv only
                    Regex regex = new Regex(@"([A-Za-z0-9\-_]+)\.csv");
                    // Only letters, digits, hyphen and underscore may come before ".csv", so
                    // "C:\Files\login-data.csv" gives "login-data.csv" and "C:\x\my data.csv"
                    // gives "data.csv".
                    MatchCollection matches = regex.Matches(csvStrCR);

                    // Get what was returned.
                    foreach (Match match in matches)
                    {
                        // With several matches, each one overwrites the previous value, so the
                        // last match is displayed.
                        node.SetValue("CSVShort", match.ToString());
                    }
                }
                catch
                {
                }

            }
        }
        // 2 Read the XML File 
        private void simpleButtonReadCSV_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet dSet = new DataSet();
                // Any failure here, such as a missing file or fewer than three inferred columns in
                // the first table, is reported by the message below.
                dSet.ReadXml(appdataPath, XmlReadMode.InferSchema);
                dSet.Tables[0].Columns[1].ReadOnly = false;
                dSet.Tables[0].Columns[2].ReadOnly = true;
            }
            catch
            {
                MessageBox.Show("Currently there are no CSV's that have been played in this Scenario. If you would like to create a CSV for this Scenario, please create a CSV and add it under the Properties Window and Play and edit under the last line used");
            }
        }

        // 2 Update button - allows you to modify values and click Update to update to the new value in the XML file
        private void simpleButtonUpdateCSV_Click(object sender, EventArgs e)
        {
            // Opening the writer replaces the file at once, so its new content comes only from the
            // current tree rows.
            XmlTextWriter writer = new XmlTextWriter(appdataPath, System.Text.Encoding.UTF8);

            try
            {
                //Start Root element
                writer.WriteStartElement("csvmanager");

                treeList = new List<string>();
                // Only top-level nodes are visited, in their displayed order; this matches the
                // flat list the constructor appends.
                for (int i = 0; i < csvTree.Nodes.Count; i++)
                {
                    DevExpress.XtraTreeList.Nodes.TreeListNode childNode = csvTree.Nodes[i];

                    writer.WriteStartElement("csvfile");

                    // Rows built by displayCSVLastLineOnTree always hold both fields as strings;
                    // lastLineField is the editable column, and its text is written as entered,
                    // with no numeric check.
                    writer.WriteAttributeString("name", childNode.GetValue("csvField").ToString());
                    writer.WriteAttributeString("lastlineused", childNode.GetValue("lastLineField").ToString());

                    writer.WriteEndElement();
                }

                // Closes the csvmanager root so the file matches the path that
                // getCSVLastLineTreeValues queries.
                writer.WriteEndElement();
            }
            finally
            {
                // Runs even if a row throws, so the file handle is released.
                writer.Close();
            }
        }

        // 1 - Create CSV
        private void okSimpleButton_Click(object sender, EventArgs e)
        {
            // An empty name stops here, before any file is touched.
            if (csvTextBox.Text == "")
            {
                MessageBox.Show("Please provide a name for your csv.");
                return;
            }

            //Check if the name is valid, or else do not create it.
            if (!SBEManager.isValidString(csvTextBox.Text))
            {
                MessageBox.Show("Please provide a valid name for the csv");
                return;
            }

            //Check to see if the user has entered the .csv extension, if not then add it to the end of the text
            if (Path.GetExtension(csvTextBox.Text) != ".csv")
            {
                csvTextBox.Text = csvTextBox.Text + ".csv";
            }

            // The path is built from the name with its extension, the name the overwrite prompt
            // shows. For example, "data" and "data.csv" both give <csv folder>\data.csv.
            filePath = ProjectManager.sManager.GetCsvFolder() + "\\" + csvTextBox.Text;

            // If the user answers No, nothing is written and the form stays open for another name.
            if (File.Exists(filePath))
            {
                if (DialogResult.Yes == MessageBox.Show("The csv file " + csvTextBox.Text + " already exists.\n Do you want to overwrite it?", "Attention", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk))
                {
                    createCSV(); //delegate to other function
                    return;
                }
            }
            else
            {
                createCSV(); //delegate to other function
            }
        }

        // 1 - Cancel button when finished editing
        private void cancelCSVSimpleButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /** EVENT HANDLERS **/
        private void csvTextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter takes the same path as clicking Create, so validation and the overwrite prompt
            // apply the same way.
            if (e.KeyCode == Keys.Enter)
            {
                okSimpleButton_Click(this, e);
            }
        }

        /** PRIVATE FUNCTIONS **/

        // 1
        private void createCSV()
        {
            //CHANGED TO A FIXED LENGTH OF TWO COLUMNS! CAN CHANGE LATER IF NEEDED.
            string columnNames = "ColName1,ColName2";

            //create csv file with supplied column names
            File.WriteAllText(filePath, columnNames);
            // The form is closed before csvFileString is set; the field can still be read from the
            // form object after it closes.
            this.Close();
            csvFileString = filePath;
            //open the file in the default application
            Process.Start(FileManager.ShellOpen(filePath));
        }

        // 1 - Open already existing CSV File
        private void openCSVPictureBox_Click(object sender, EventArgs e)
        {                        
            // A new picker is created on every click, rooted at the project's CSV folder.
            loadCSV = new LoadFile(ProjectManager.sManager.GetCsvFolder(), filter, "Select a CSV file");
            loadCSV.loadFiles();
            loadCSV.ShowDialog();
            // isApply is checked before the name is validated.
            if (loadCSV.isApply)
            {
                // The form is closed before validation, so any repeated picker appears after this
                // form is already closed.
                this.Close();
                if (!Misc.IsValidFileName(loadCSV.textSelectedFile,true))
                {
                    // Shows the picker again until the user picks a valid path or cancels.
                    do
                    {
                        TopMostMessageBox.Show("The selected file path contains invalid characters: \n\n" + loadCSV.textSelectedFile + "\n\nScenarioBuilder only allows these characters in the file path: \n\nAlphabets: (a-z, A-Z), Numbers: (0-9), space ( ), comma (,), hyphen (-), underscore (_)\n", "Invalid characters in filename", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The rejected path is cleared before the picker is shown again.
                        loadCSV.textSelectedFile = "";
                        loadCSV.loadFiles();
                        loadCSV.ShowDialog();
                        if (loadCSV.isCancel)
                        {
                            // A cancel during the retry loop returns without setting
                            // csvFileString.
                            return;
                        }
                    }
                    while (!Misc.IsValidFileName(loadCSV.textSelectedFile,true));
                    
                }
            }

            // Also covers the first dialog being dismissed without applying.
            if (!loadCSV.isApply)
            {
                return;
            }
            // Reached only with an applied selection that passed Misc.IsValidFileName.
            csvFileString = loadCSV.textSelectedFile;
            Process.Start(FileManager.ShellOpen(loadCSV.textSelectedFile));

        }
    }
    /// <summary>
    /// Holds one csvfile entry exactly as read from its attributes; the last line used is kept as
    /// text and never parsed.
    /// </summary>
    public class CSVLastLine
    {
        public string csvNameStr;
        public string lastLineUsedStr;

        public CSVLastLine(string csvNameStr, string lastLineUsedStr)
        {
            this.csvNameStr = csvNameStr;
            this.lastLineUsedStr = lastLineUsedStr;
        }
    }
}
