/*
 * Lets the user set a component's name, description and image, and reports the outcome through
 * public fields that the caller reads after the form closes. OK checks the name in three steps
 * and, only when all pass, sets isApply and closes; Cancel sets isCancel and closes. The image
 * button loads a picture into the preview and keeps only its file name in textBlockImage.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    public partial class ComponentProperty : DevExpress.XtraEditors.XtraForm
    {
        public bool isApply;
        public bool isOpenSE;
        public bool isCancel;
        public string textBlockImage = "";
        public ComponentProperty()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Returns false when any item caption in the main form's second navigator group matches
        /// name ignoring case, so "Login" clashes with "login"; an exception during the lookup,
        /// such as a missing group, counts as valid.
        /// </summary>
        private bool checkNameValid(string name)
        {
            try
            {
                DevExpress.XtraNavBar.NavBarGroup group = ScenarioBuilder.Utils.Singleton.s_singleton.GetMainForm().accordionNavigator.Groups[1];
                foreach (DevExpress.XtraNavBar.NavBarItemLink link in group.ItemLinks)
                {
                    if (link.Item.Caption.ToLower() == name.ToLower())
                        return false;
                }
            }
            catch { return true; }
            return true;
        }
        /// <summary>
        /// The checks run in order: characters, then emptiness, then uniqueness; a failure shows a
        /// message and leaves the form open with isApply false.
        /// </summary>
        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            string txt = textBlockName.Text;
            if(ScenarioBuilder.Utils.SBEManager.isValidString(txt))
            {
                // An empty name reaches this check only if isValidString accepts it.
                if (textBlockName.Text.Length == 0)
                {
                    MessageBox.Show("Please provide a name for the component");
                    return;
                }

                if (!checkNameValid(textBlockName.Text))
                {
                    MessageBox.Show("This component name has already been used.\n Please provide a different name");
                    return;
                }
                else
                {
                    isApply = true;
                    this.Close();
                }
            }
            else
            {
                MessageBox.Show("Your Component name has invalid characters. \n\n Please change the name of your Component");
            }
            
        }
        /// <summary>
        /// Closing the window by other means leaves both isApply and isCancel false.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            isCancel = true;
            this.Close();
          
        }
        /// <summary>
        /// Any failure, from the folder lookup to a file that is not a readable image, is
        /// swallowed, leaving the preview and textBlockImage unchanged.
        /// </summary>
        private void btnImageSelection_Click(object sender, EventArgs e)
        {
            try
            {
                openFileDialog1.Filter = "Images (*.PNG;*.BMP;*.JPG;*.GIF)|*.PNG;*.BMP;*.JPG;*.GIF|" + "All files (*.*)|*.*";
                openFileDialog1.Multiselect = false;
                openFileDialog1.Title = "Select an image for the component";
                openFileDialog1.InitialDirectory = Utils.ProjectManager.sManager.getComponentImageFolder();

                DialogResult res = openFileDialog1.ShowDialog();
                if (res == DialogResult.OK)
                {
                    // The file is read through a stream opened for reading only; the picture box
                    // gets a copy, as GDI+ reads an image's stream again when it draws. The name is
                    // taken once the image has loaded.
                    using (System.IO.FileStream fs = new System.IO.FileStream(openFileDialog1.FileName, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    using (System.Drawing.Bitmap loaded = new System.Drawing.Bitmap(fs))
                    {
                        picComponentImage.Image = new System.Drawing.Bitmap(loaded);
                    }
                    // Only the bare name is kept: C:\imgs\run.png gives run.png.
                    textBlockImage = System.IO.Path.GetFileName(openFileDialog1.FileName);
                }
            }
            catch { }
        }


    }
}
