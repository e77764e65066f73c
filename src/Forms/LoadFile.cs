/*
 * A modal file picker: a constructor sets the folder, the extension filter and the title, and the
 * caller then calls loadFiles, since nothing else in the form loads the folder except a drop.
 * loadFiles reads the folder into the ListFiles table and builds one list item and one image per
 * matching file, both keyed by the name without extension. Typing in the text box rebuilds the
 * visible items from that table. OK, Enter or double-click accept exactly one selected item,
 * putting its full path in textSelectedFile and setting isApply, while Cancel sets isCancel.
 * ListViewColumnSorter orders the items by whichever column header was clicked.
 */
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Resources;
    using System.Windows.Forms;
    using System.Xml;
    using ScenarioBuilder.Properties;
    using DevExpress.XtraEditors;
    using System.DirectoryServices;
    #endregion
    public class LoadFile : DevExpress.XtraEditors.XtraForm
    {
        #region Fields (9) 

        /// <summary>
        /// True only after a file is accepted; callers read it together with isCancel once the
        /// dialog has closed. Closing with the window's close box leaves both false.
        /// </summary>
        public bool isApply;
        public bool isOpenSE = false;
        public bool isCancel = false;
        /// <summary>
        /// Folder that loadFiles lists and that dropped files are copied into; copyFilesToDirectory
        /// joins it to each file name with a backslash.
        /// </summary>
        public string directory = null;
        /// <summary>
        /// Created in LoadFile_Load and installed as the list's item sorter;
        /// listViewDisplay_ColumnClick changes its column and order, so it has to exist before any
        /// header click.
        /// </summary>
        private ListViewColumnSorter lvwColumnSorter;
        #endregion Fields 
        System.ComponentModel.IContainer components;
        public DevExpress.XtraEditors.GroupControl groupControl1;
        public System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton btnApplyChanges;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.ListView listViewDisplay;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox textFileName;
        public System.Windows.Forms.Label label1;
        private System.Windows.Forms.ColumnHeader fileName;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.DirectoryServices.DirectorySearcher directorySearcher1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioDetail;
        private System.Windows.Forms.RadioButton radioThumbNail;
        private void LoadFile_Load(object sender, EventArgs e)
        {
            // Create an instance of a ListView column sorter and assign it 
            // to the ListView control.
            lvwColumnSorter = new ListViewColumnSorter();
            this.listViewDisplay.ListViewItemSorter = lvwColumnSorter;

            // Checked starts false, so setting it raises radioThumbNail_CheckedChanged, which
            // switches to large icons and rebuilds the items from ListFiles, replacing the items
            // the designer put in the list.
            this.radioThumbNail.Checked = true;
            this.textFileName.TextChanged += new System.EventHandler(this.textFileName_TextChanged);
            // Puts keyboard focus in the filter box so typing filters at once.
            this.textFileName.Select();
        }

        #region Constructors (2)

        private System.Windows.Forms.ColumnHeader modifiedDate;

        /// <summary>
        /// Full path of the accepted file, copied from the selected item's Tag; it stays empty
        /// unless OK succeeds.
        /// </summary>
        public string textSelectedFile = "";

        /// <summary>
        /// Extensions, dot included, compared exactly and case-sensitively with Path.GetExtension,
        /// so ".bmp" matches a.bmp but not a.BMP. Which extensions it holds also decides the icon
        /// kind in loadFiles.
        /// </summary>
        public List<string> filter = new List<string>();

        /// <summary>
        /// Default picker for bitmaps in the images folder supplied by ProjectManager.sManager.
        /// </summary>
        public LoadFile()
        {
            
            this.InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            this.StartPosition = FormStartPosition.CenterParent;

            this.directory = Utils.ProjectManager.sManager.GetImagesFolder();
            this.filter = new List<string> { ".bmp" };
            this.Text = "Select a File";
            this.groupControl1.Text = "Select a File";
        }

        /// <summary>
        /// The caller picks the folder, the extensions and the title shown on both the window and
        /// the group box; the filter list is stored as the same object the caller passed.
        /// </summary>
        public LoadFile(string directory, List<string> filter,string title)
        {
            this.InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            this.StartPosition = FormStartPosition.CenterParent;

            this.directory = directory;
            this.filter = filter;
            this.Text = title;
            this.groupControl1.Text = title;
            this.isCancel = false;
            this.isApply = false;
        }
        #endregion Constructors 

        #region Methods (16) 

        // Private Methods (15) 

        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            // No selection or more than one gets a warning and the dialog stays open; MultiSelect
            // is off, so in practice this catches the empty case.
            if (this.listViewDisplay.SelectedItems.Count != 1)
            {
                MessageBox.Show("Please select exactly one file", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //SET DA VARIABLE
            this.textSelectedFile = listViewDisplay.SelectedItems[0].Tag as string;
            // isApply is set before Close so it is already true when the caller reads it after the
            // dialog returns.
            this.isApply = true;
            closeSplashScreen();
            this.Close();
        }
        /// <summary>
        /// This closes every other open form whose Name is "htmldisplay" in any letter case, and
        /// skips this dialog by its handle. It walks a copy of the open forms, as closing one takes
        /// it out of the list.
        /// </summary>
        private void closeSplashScreen()
        {
            foreach (Form f in new System.Collections.ArrayList(Application.OpenForms))
            {
                if(f!=null && !f.IsDisposed && f.Handle != this.Handle)
                    if (f != null && f.Name.ToLower() == "htmldisplay")
                    {
                        f.Close();
                    }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Only isCancel changes; textSelectedFile and isApply keep their current values.
            this.isCancel = true;
            this.Close();
        }

        /// <summary>
        /// The image is keyed by the file name without extension, the same key loadFiles assigns to
        /// ImageKey. Files that fail to open or decode are skipped and get no thumbnail; the file is
        /// closed either way.
        /// </summary>
        public void addImageToImageList(string file)
        {
            try
            {
                using (FileStream fstream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    Image img = Image.FromStream(fstream);
                    imageList1.Images.Add(System.IO.Path.GetFileNameWithoutExtension(file), img);
                }
            }catch(Exception)
            {

            }
        }

        /// <summary>
        /// Every file gets the same CSV logo under its name without extension, the key loadFiles
        /// gives ImageKey; any exception from the add is ignored.
        /// </summary>
        public void addCSVIconToImageList(string file)
        {
            try
            {
                Image img = Resources.csv_logo;

                imageList1.Images.Add(System.IO.Path.GetFileNameWithoutExtension(file), img);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Same as the CSV case but with the XML logo.
        /// </summary>
        public void addXMLIconToImageList(string file)
        {
            try
            {
                Image img = Resources.xml_logo;

                imageList1.Images.Add(System.IO.Path.GetFileNameWithoutExtension(file), img);
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// One row per matching file with columns filename, modifieddate and fullfilename;
        /// loadFiles fills it and focusBasedOnFileName rebuilds the visible items from it, so
        /// filtering does not read the disk again.
        /// </summary>
        private DataTable ListFiles = new DataTable();
        private DataTable ImageFiles = new DataTable();

        /// <summary>
        /// Reloads from disk: resets both result flags, clears the images and the rows, scans
        /// directory, then replaces all list items. The icon kind follows the filter, not the file:
        /// with a filter of .bmp and .xml, every matching file, each .xml one included, goes
        /// through addImageToImageList, and a file that cannot be decoded gets no thumbnail.
        /// </summary>
        public void loadFiles()
        {
            this.isApply = false;
            this.isCancel = false;
            this.imageList1.Images.Clear();
            // The columns are added on the first call only; later calls reuse them and just clear
            // the rows.
            if (!this.ListFiles.Columns.Contains("filename"))
            {
                this.ListFiles.Columns.Add("filename");
                this.ListFiles.Columns.Add("modifieddate");
                this.ListFiles.Columns.Add("fullfilename");
            }
            this.ListFiles.Rows.Clear();

            string[] files = FileManager.GetFiles(directory);
            foreach (string file in files)
            {
                // Exact, case-sensitive match, so report.XML is left out under a filter of .xml.
                if (this.filter.Contains(System.IO.Path.GetExtension(file)))
                {
                    string onlyname = System.IO.Path.GetFileNameWithoutExtension(file);

                    if (filter.Contains(".bmp"))
                    {
                        addImageToImageList(file);
                    } 
                    else if( filter.Contains(".xml"))
                    {
                        addXMLIconToImageList(file);
                    } 
                    else if (filter.Contains(".csv"))
                    {
                        addCSVIconToImageList(file);
                    }
                    // Directory.GetLastWriteTime accepts a file path too; the date is stored as
                    // text in the current culture's format, so the date column sorts as text.
                    // Files such as map.bmp and map.xml under a filter holding both give two rows
                    // with the same filename and the same image key.
                    this.ListFiles.Rows.Add(new object[] { System.IO.Path.GetFileNameWithoutExtension(file), System.IO.Directory.GetLastWriteTime(file).ToString(),file });
                }
            }

            this.listViewDisplay.Items.Clear();
            foreach (DataRow row in this.ListFiles.Rows)
            {
                // The second argument is the image key, the same name the image list entry was
                // added under.
                ListViewItem itm = new ListViewItem(row["filename"].ToString(), row["filename"].ToString());
                itm.SubItems.Add(row["modifieddate"].ToString());
                // Tag carries the full path that btnApplyChanges_Click hands back in
                // textSelectedFile.
                itm.Tag = row["fullfilename"];
                itm.ImageKey = row["filename"].ToString();
                itm.ToolTipText = row["modifieddate"].ToString();
                this.listViewDisplay.Items.Add(itm);
            }
        }

        /// <summary>
        /// Reads the lastmodifieddate attribute of an XML file's root element; any failure to load,
        /// to parse or to find the attribute returns a fixed message instead of throwing.
        /// </summary>
        private string getLastModifiedDate(string file)
        {
            string lastmodifieddate = null;
            try
            {
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, external resources referenced by the document are not fetched
                // while it loads.
                xmldoc.XmlResolver = null;
                xmldoc.Load(file);

                XmlElement root = xmldoc.DocumentElement;

                lastmodifieddate = root.Attributes["lastmodifieddate"].Value;

                return lastmodifieddate;
            }
            catch (Exception)
            {
                return "Could not locate description";
            }
        }

        /// <summary>
        /// Double-click goes through the same one-item check as OK.
        /// </summary>
        private void listViewDisplay_DoubleClick(object sender, EventArgs e)
        {
            this.btnApplyChanges_Click(this, e);
        }

        /// <summary>
        /// Rebuilds the visible items from ListFiles, keeping rows whose name contains the text
        /// ignoring case; for example "ma" keeps map01 and Summary. An empty text keeps every row.
        /// Each kept item is created already selected, so when exactly one row matches it is ready
        /// for Enter or OK.
        /// </summary>
        private void focusBasedOnFileName(string text)
        {
            this.listViewDisplay.Items.Clear();
            foreach (DataRow row in this.ListFiles.Rows)
            {
                if ((row["filename"].ToString().ToLower().Contains(text.ToLower())
                    || text.ToLower() == null
                    || row["filename"].ToString().ToUpper().Contains(text)
                    || text.ToUpper() == null
                    ))
                {
                    ListViewItem itm = new ListViewItem(row["filename"].ToString(), row["filename"].ToString());
                    itm.Selected = true;
                    itm.SubItems.Add(row["modifieddate"].ToString());
                    itm.Tag = row["fullfilename"];
                    itm.ImageKey = row["filename"].ToString();
                    itm.ToolTipText = row["modifieddate"].ToString();
                    this.listViewDisplay.Items.Add(itm);
                }
            }
        }

        /// <summary>
        /// Runs on every edit, so the list is refiltered on each keystroke.
        /// </summary>
        private void textFileName_TextChanged(object sender, EventArgs e)
        {
            this.focusBasedOnFileName(this.textFileName.Text);
        }

        /// <summary>
        /// Enter in the filter box accepts the selection, which after narrowing to one match is
        /// that match.
        /// </summary>
        private void textFileName_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnApplyChanges_Click(this, e);
            }
        }

        private void listViewDisplay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                this.btnApplyChanges_Click(this, e);
            }
        }

        /// <summary>
        /// Only file-drop data is accepted; anything else shows the no-drop cursor.
        /// </summary>
        private void listViewDisplay_DragEnter(object sender, DragEventArgs e)
        {
            bool FileDrop = e.Data.GetDataPresent(DataFormats.FileDrop);
            if (FileDrop == true)
            {
                e.Effect = DragDropEffects.All;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Copies the dropped files into directory, then reloads the full list; loadFiles shows
        /// every row whatever is typed in the filter box.
        /// </summary>
        private void listViewDisplay_DragDrop(object sender, DragEventArgs e)
        {
            String[] str = (String[])e.Data.GetData(DataFormats.FileDrop, false);
            this.copyFilesToDirectory(str);
            this.loadFiles();
        }

        /// <summary>
        /// Each file keeps its own name and overwrites a file of that name already there; a file
        /// that fails to copy is skipped and the rest go on. Extensions are not checked, so copied
        /// files outside the filter stay hidden after the reload.
        /// </summary>
        private void copyFilesToDirectory(string[] files)
        {
            foreach (string file in files)
            {
                try
                {
                    string filename = directory + "\\" + Path.GetFileName(file);
                    File.Copy(file, filename,true);
                }
                catch (Exception)
                {
                }
            }
        }


        /// <summary>
        /// Returning to thumbnails also refilters, rebuilding the items from ListFiles with the
        /// current text.
        /// </summary>
        private void radioThumbNail_CheckedChanged(object sender, EventArgs e)
        {
            if (radioThumbNail.Checked)
            {
                this.listViewDisplay.View = View.LargeIcon;
                this.focusBasedOnFileName(this.textFileName.Text);
            }
        }

        /// <summary>
        /// Detail mode only changes the view; the items stay as they are.
        /// </summary>
        private void radioDetail_CheckedChanged(object sender, EventArgs e)
        {
            if (radioDetail.Checked)
            {
                this.listViewDisplay.View = View.Details;
            }
        }

        /// <summary>
        /// Clicking the sorted column flips its order, and clicking another column sorts that one
        /// ascending. After load the sorter is at column 0 with order None, so a first click on
        /// File Name gives Ascending and a second click gives Descending.
        /// </summary>
        private void listViewDisplay_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                // Reverse the current sort direction for this column.
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                {
                    lvwColumnSorter.Order = SortOrder.Descending;
                }
                else
                {
                    lvwColumnSorter.Order = SortOrder.Ascending;
                }
            }
            else
            {
                // Set the column number that is to be sorted; default to ascending.
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }

            // Perform the sort with these new sort options.
            this.listViewDisplay.Sort();
        }

        #endregion Methods 

        /// <summary>
        /// components holds imageList1 and toolTip1, so they are released here along with the form.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("123");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem(new string[] {
            "521521",
            "qweqwe"}, -1);
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.listViewDisplay = new System.Windows.Forms.ListView();
            this.fileName = new System.Windows.Forms.ColumnHeader();
            this.modifiedDate = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.btnApplyChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.textFileName = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.directorySearcher1 = new System.DirectoryServices.DirectorySearcher();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioDetail = new System.Windows.Forms.RadioButton();
            this.radioThumbNail = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.listViewDisplay);
            this.groupControl1.Location = new System.Drawing.Point(8, 30);
            this.groupControl1.LookAndFeel.SkinName = "Money Twins";
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(503, 358);
            this.groupControl1.TabIndex = 40;
            this.groupControl1.Text = "Files";
            // 
            // listViewDisplay
            // 
            this.listViewDisplay.AllowDrop = true;
            this.listViewDisplay.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileName,
            this.modifiedDate});
            this.listViewDisplay.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewDisplay.FullRowSelect = true;
            this.listViewDisplay.HideSelection = false;
            this.listViewDisplay.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.listViewDisplay.LargeImageList = this.imageList1;
            this.listViewDisplay.Location = new System.Drawing.Point(2, 22);
            this.listViewDisplay.MultiSelect = false;
            this.listViewDisplay.Name = "listViewDisplay";
            this.listViewDisplay.ShowItemToolTips = true;
            this.listViewDisplay.Size = new System.Drawing.Size(499, 334);
            this.listViewDisplay.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listViewDisplay.TabIndex = 0;
            this.listViewDisplay.UseCompatibleStateImageBehavior = false;
            this.listViewDisplay.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewDisplay_ColumnClick);
            this.listViewDisplay.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewDisplay_DragDrop);
            this.listViewDisplay.DragEnter += new System.Windows.Forms.DragEventHandler(this.listViewDisplay_DragEnter);
            this.listViewDisplay.DoubleClick += new System.EventHandler(this.listViewDisplay_DoubleClick);
            this.listViewDisplay.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewDisplay_KeyDown);
            // 
            // fileName
            // 
            this.fileName.Text = "File Name";
            this.fileName.Width = 167;
            // 
            // modifiedDate
            // 
            this.modifiedDate.Text = "Modified Date";
            this.modifiedDate.Width = 193;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(72, 72);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(8, 13);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(156, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Select the file you want to load";
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Location = new System.Drawing.Point(166, 434);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(79, 23);
            this.btnApplyChanges.TabIndex = 42;
            this.btnApplyChanges.Text = "OK";
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(297, 434);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // textFileName
            // 
            this.textFileName.Location = new System.Drawing.Point(12, 407);
            this.textFileName.Name = "textFileName";
            this.textFileName.Size = new System.Drawing.Size(494, 21);
            this.textFileName.TabIndex = 46;
            this.textFileName.TextChanged += new System.EventHandler(this.textFileName_TextChanged);
            this.textFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textFileName_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(10, 391);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(138, 13);
            this.label1.TabIndex = 45;
            this.label1.Text = "Type the name for your file";
            // 
            // directorySearcher1
            // 
            this.directorySearcher1.ClientTimeout = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerPageTimeLimit = System.TimeSpan.Parse("-00:00:01");
            this.directorySearcher1.ServerTimeLimit = System.TimeSpan.Parse("-00:00:01");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioDetail);
            this.panel1.Controls.Add(this.radioThumbNail);
            this.panel1.Location = new System.Drawing.Point(222, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(289, 26);
            this.panel1.TabIndex = 48;
            // 
            // radioDetail
            // 
            this.radioDetail.AutoSize = true;
            this.radioDetail.Location = new System.Drawing.Point(124, 6);
            this.radioDetail.Name = "radioDetail";
            this.radioDetail.Size = new System.Drawing.Size(81, 17);
            this.radioDetail.TabIndex = 1;
            this.radioDetail.TabStop = true;
            this.radioDetail.Text = "Detail Mode";
            this.radioDetail.UseVisualStyleBackColor = true;
            this.radioDetail.CheckedChanged += new System.EventHandler(this.radioDetail_CheckedChanged);
            // 
            // radioThumbNail
            // 
            this.radioThumbNail.AutoSize = true;
            this.radioThumbNail.Location = new System.Drawing.Point(3, 6);
            this.radioThumbNail.Name = "radioThumbNail";
            this.radioThumbNail.Size = new System.Drawing.Size(102, 17);
            this.radioThumbNail.TabIndex = 0;
            this.radioThumbNail.TabStop = true;
            this.radioThumbNail.Text = "Thumbnail Mode";
            this.radioThumbNail.UseVisualStyleBackColor = true;
            this.radioThumbNail.CheckedChanged += new System.EventHandler(this.radioThumbNail_CheckedChanged);
            // 
            // LoadFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(517, 462);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LoadFile";
            this.Text = "Select File";
            this.Load += new System.EventHandler(this.LoadFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }

    /// <summary>
    /// This class is an implementation of the 'IComparer' interface.
    /// </summary>
    public class ListViewColumnSorter : System.Collections.IComparer
    {
        /// <summary>
        /// Specifies the column to be sorted
        /// </summary>
        private int ColumnToSort;
        /// <summary>
        /// Specifies the order in which to sort (i.e. 'Ascending').
        /// </summary>
        private SortOrder OrderOfSort;
        /// <summary>
        /// Case insensitive comparer object
        /// </summary>
        private System.Collections.CaseInsensitiveComparer ObjectCompare;

        /// <summary>
        /// Class constructor.  Initializes various elements
        /// </summary>
        public ListViewColumnSorter()
        {
            // Initialize the column to '0'
            ColumnToSort = 0;

            // Initialize the sort order to 'none'
            OrderOfSort = SortOrder.None;

            // Initialize the CaseInsensitiveComparer object
            ObjectCompare = new System.Collections.CaseInsensitiveComparer();
        }

        /// <summary>
        /// This method is inherited from the IComparer interface.  It compares the two objects passed using a case insensitive comparison.
        /// </summary>
        /// <param name="x">First object to be compared</param>
        /// <param name="y">Second object to be compared</param>
        /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
        public int Compare(object x, object y)
        {
            // With order None every pair compares as equal. Both arguments are cast to
            // ListViewItem and read at ColumnToSort, so each item needs a subitem at that index;
            // dates are compared by their text, character by character, not as times.
            int compareResult;
            ListViewItem listviewX, listviewY;

            // Cast the objects to be compared to ListViewItem objects
            listviewX = (ListViewItem)x;
            listviewY = (ListViewItem)y;

            // Compare the two items
            compareResult = ObjectCompare.Compare(listviewX.SubItems[ColumnToSort].Text, listviewY.SubItems[ColumnToSort].Text);

            // Calculate correct return value based on object comparison
            if (OrderOfSort == SortOrder.Ascending)
            {
                // Ascending sort is selected, return normal result of compare operation
                return compareResult;
            }
            else if (OrderOfSort == SortOrder.Descending)
            {
                // Descending sort is selected, return negative result of compare operation
                return (-compareResult);
            }
            else
            {
                // Return '0' to indicate they are equal
                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
        /// </summary>
        public int SortColumn
        {
            // Any value is stored as given; listViewDisplay_ColumnClick passes the index of the
            // clicked column.
            set
            {
                ColumnToSort = value;
            }
            get
            {
                return ColumnToSort;
            }
        }

        /// <summary>
        /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
        /// </summary>
        public SortOrder Order
        {
            set
            {
                OrderOfSort = value;
            }
            get
            {
                return OrderOfSort;
            }
        }
    }
}
