/*
 * Runs a save dialog that lists the files of one directory whose extension is in a filter and lets
 * the user pick or type a name. It confirms any overwrite and hands back the result through the
 * public fields isApply, isCancel and textSelectedFile. The constructors do not fill the list, so
 * the caller runs loadFiles before showing the form. The Load handler installs the column sorter,
 * which column clicks then drive.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Microsoft.Win32;
using ScenarioBuilder.Utils;
using ScenarioBuilder.Properties;
using System.IO;

namespace ScenarioBuilder.Forms
{
    public partial class SaveFile : XtraForm
    {
        /// <summary>
        /// isApply and isCancel are set by the OK and Cancel paths and reset by loadFiles; both
        /// stay false if the form is closed any other way.
        /// </summary>
        public bool isApply;
        public bool isOpenSE;
        public bool isCancel;
        private ListViewColumnSorter lvwColumnSorter;
        /// <summary>
        /// First filter entry, added to a typed name whose extension is not in the filter.
        /// </summary>
        public string priorityFilter;
        public string directory;
        public string textSelectedFile = "";
        /// <summary>
        /// Compared with Path.GetExtension values, which keep the dot; List.Contains is
        /// case-sensitive, so ".BMP" does not match ".bmp".
        /// </summary>
        public List<string> filter = new List<string>();

        /// <summary>
        /// Defaults to the current project's images folder and bitmaps only.
        /// </summary>
        public SaveFile()
        {
            InitializeComponent();
            this.Icon = Resources.Builder7;

            this.StartPosition = FormStartPosition.CenterParent;
            this.directory = ProjectManager.sManager.GetImagesFolder();
            this.filter = new List<string>() { ".bmp" };

            if (filter.Count > 0)
                priorityFilter = filter[0];

            this.Text = "Save File";
            groupControl1.Text = "Save File";
        }

        /// <summary>
        /// Keeps the caller's list itself; with an empty list priorityFilter stays null, and adding
        /// null to a string adds nothing.
        /// </summary>
        public SaveFile(string directory, List<string> filter, string title)
        {
            InitializeComponent();
            this.Icon = Resources.Builder7;

            this.StartPosition = FormStartPosition.CenterParent;
            this.directory = directory;
            this.filter = filter;
            this.Text = title;

            if (filter.Count > 0)
                priorityFilter = filter[0];

            this.Text = title;
            groupControl1.Text = title;
        }

        /// <summary>
        /// Compares only the file-name part without regard to case, so "Shot.BMP" on disk matches a
        /// typed "shot.bmp".
        /// </summary>
        private bool isFileDuplicated(string file)
        {
            foreach (string fileName in FileManager.GetFiles(this.directory))
                if (Path.GetFileName(fileName).ToLower() == file.ToLower())
                    return true;

            return false;
        }

        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            if (!SBEManager.isValidString(textFileName.Text))
            {
                MessageBox.Show("The file name you typed has invalid characters", "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // With filter {".bmp"}: "login" becomes "login.bmp", "login.bmp" is kept, and
            // "login.png" becomes "login.png.bmp".
            if (!filter.Contains(Path.GetExtension(textFileName.Text)))
                textFileName.Text = textFileName.Text + priorityFilter;
            
            if (isFileDuplicated(textFileName.Text))
            {
                // Answering No leaves the dialog open with the typed name, and nothing is returned
                // yet.
                if (MessageBox.Show("The specified file has already existed."
                        + " \n Do you wish to overwrite it?", "Attention",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question)
                        == System.Windows.Forms.DialogResult.Yes)
                {
                    this.textSelectedFile = textFileName.Text;
                    this.isApply = true;
                    this.Close();
                }
            }
            else
            {
                this.textSelectedFile = textFileName.Text;
                this.isApply = true;
                this.Close();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.isCancel = true;
            this.Close();
        }

        /// <summary>
        /// A file that cannot be opened or decoded is skipped silently and its list item shows no
        /// image. The file is opened for reading only and closed either way.
        /// </summary>
        public void addImageToImageList(string file)
        {
            try
            {
                using (FileStream fileStream = new FileStream(file, FileMode.Open, FileAccess.Read))
                {
                    Image image = Image.FromStream(fileStream);
                    // The key is the file name without its extension, matching the ImageKey that
                    // loadFiles gives the list item.
                    imageList1.Images.Add(Path.GetFileNameWithoutExtension(file), image);
                }
            }
            catch { }
        }

        public void addXMLIconToImageList(string file) 
        {
            try
            {
                // Every XML file gets the same bundled icon under its own key.
                Image image = Resources.xml_logo;
                imageList1.Images.Add(Path.GetFileNameWithoutExtension(file), image);
            }
            catch { }
        }

        public void loadFiles()
        {
            this.isApply = false;
            this.isCancel = false;

            listView1.Items.Clear();
            imageList1.Images.Clear();

            foreach (string file in FileManager.GetFiles(this.directory))
                if (filter.Contains(Path.GetExtension(file)))
                {
                    string fileKey = Path.GetFileNameWithoutExtension(file);
                    // The icon source depends on what the filter contains, not on this file's
                    // extension, and ".bmp" is checked first.
                    if (filter.Contains(".bmp"))
                        this.addImageToImageList(file);
                    else if (filter.Contains(".xml"))
                        this.addXMLIconToImageList(file);

                    // The item shows the name without its extension, so picking "shot" puts "shot"
                    // in the text box; OK then makes it "shot.bmp" and asks whether to overwrite.
                    ListViewItem item = new ListViewItem(Path.GetFileNameWithoutExtension(file),
                            Path.GetFileNameWithoutExtension(file));
                    item.ImageKey = fileKey;
                    item.SubItems.Add(Directory.GetLastWriteTime(file).ToString());
                    // Tag keeps the full path; the dialog itself returns only the name typed in
                    // the text box.
                    item.Tag = file;
                    listView1.Items.Add(item);
                }
        }

        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
                this.textFileName.Text = listView1.SelectedItems[0].Text;
        }

        private void textFileName_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter here takes the same path as the OK button, including the overwrite prompt.
            if (e.KeyCode == Keys.Return)
                this.btnApplyChanges_Click(this, e);
        }

        private void listView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                this.btnApplyChanges_Click(this, e);
        }

        private void radioThumbNail_CheckedChanged(object sender, EventArgs e)
        {
            if (radioThumbNail.Checked)
                this.listView1.View = View.LargeIcon;
        }

        private void radioDetail_CheckedChanged(object sender, EventArgs e)
        {
            if (radioDetail.Checked)
                this.listView1.View = View.Details;
        }

        private void SaveFile_Load(object sender, EventArgs e)
        {
            // Column clicks read lvwColumnSorter, which exists only once this handler has run.
            lvwColumnSorter = new ListViewColumnSorter();
            listView1.ListViewItemSorter = lvwColumnSorter;

            radioDetail.Checked = true;
            listView1.View = View.Details;
        }

        private void listView1_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // A click on the current sort column flips its direction; a click on another column
            // sorts by that column in ascending order.
            if (e.Column == lvwColumnSorter.SortColumn)
            {
                if (lvwColumnSorter.Order == SortOrder.Ascending)
                    lvwColumnSorter.Order = SortOrder.Descending;
                else
                    lvwColumnSorter.Order = SortOrder.Ascending;
            }
            else
            {
                lvwColumnSorter.SortColumn = e.Column;
                lvwColumnSorter.Order = SortOrder.Ascending;
            }
            this.listView1.Sort();
        }
    }
}
