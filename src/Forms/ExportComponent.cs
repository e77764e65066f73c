/*
 * A dialog for editing a component's name and description that records which of its three buttons
 * closed it. Apply and Open Scenario Editor both reject an empty name with a message and keep the
 * form open; otherwise each sets its own flag and closes. Cancel sets its flag and closes without
 * checks. The text fields and flags are public, so they can be read after the form closes.
 */
using System;
using System.Windows.Forms;

namespace ScenarioBuilder.Forms
{
    public partial class ExportComponent : DevExpress.XtraEditors.XtraForm
    {
        public DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelBlockName;
        public System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton btnApplyChanges;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelBlockDescription;
        public DevExpress.XtraEditors.MemoEdit textBlockDescription;
        public DevExpress.XtraEditors.TextEdit textBlockName;
        public DevExpress.XtraEditors.GroupControl groupReview;
        private DevExpress.XtraEditors.SimpleButton btnViewInSE;
        /// <summary>
        /// At most one of these flags becomes true. Closing through the title bar or Alt+F4 sets
        /// none, so all three false means no button closed the form.
        /// </summary>
        public bool isApply = false;
        public bool isOpenSE = false;
        public bool isCancel = false;

        public ExportComponent()
        {
            InitializeComponent();
        }

        private void btnApplyChanges_Click(object sender, EventArgs e)
        {
            // Only a zero-length name is rejected, so a name made of spaces passes. The early
            // return leaves the form open so the name can be corrected.
            if (this.textBlockName.Text.Length == 0)
            {
                MessageBox.Show("Please provide a name for the block");
                return;
            }
                
            this.isApply = true;
            this.Close();

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.isCancel = true;
            this.Close();
        }

        private void btnViewInSE_Click(object sender, EventArgs e)
        {
            // This is the same name check as Apply, so Open Scenario Editor also cannot close the
            // form with an empty name.
            if (this.textBlockName.Text.Length == 0)
            {
                MessageBox.Show("Please provide a name for the block");
                return;
            }

            this.isOpenSE = true;
            this.Close();
        }
    }
}
