using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Asks the name of the zip file the chosen scenarios and components are exported into.
    /// </summary>
    public partial class GroupZipFiles : XtraForm
    {
        public GroupZipFiles()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
        }

        /// <summary>
        /// The name typed, without a folder; the proposed name when the dialog was closed
        /// without confirming.
        /// </summary>
        public string getGroupZipName
        {
            get { return textZipName.Text.Trim(); }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (!SBEManager.isValidString(getGroupZipName))
            {
                MessageBox.Show("Please give the zip file a name made of letters, digits, spaces, '.', '-' or '_'.", "Export", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
