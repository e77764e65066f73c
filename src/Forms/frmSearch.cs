/*
 * A find-and-replace dialog that forwards each request to the main form from
 * Singleton.s_singleton, passing the texts, the two match options and the dialog itself. Find Next
 * runs from its button or the Enter key, but an empty search text is first rejected with a
 * warning. Replace stays disabled until the replace box gets non-empty text or EnableReplace is
 * called, and DisableReplace turns it off again. Escape or Cancel closes the dialog.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    public partial class frmSearch : DevExpress.XtraEditors.XtraForm
    {
        public frmSearch()
        {
            InitializeComponent();
            
            // Set the form icon
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
            // The designer sets KeyPreview, so Enter and Escape still reach this handler when a
            // text box or check box has focus.
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(frmSearch_KeyUp);
            // The designer leaves the Replace button enabled by default, so it is switched off
            // here until replace text is typed or the host enables it.
            this.btnReplace.Enabled = false;
        }

        public void EnableReplace() 
        {
            this.btnReplace.Enabled = true;
        }


        public void DisableReplace() 
        {
            this.btnReplace.Enabled = false;
        }

        private void frmSearch_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) 
            {
                this.Close();
                return;
            }

            if (e.KeyCode == Keys.Enter) 
            {
                findNext();
            }
        }

        private void findNext()
        {
            // The check is against the empty string only, so a search for spaces is still sent on.
            if (this.txtFind.Text == "")
            {
                TopMostMessageBox.Show("Please specify something to search", "Nothing Specified", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The search text goes as typed; without Match Case the search ignores case.
            Singleton.s_singleton.GetMainForm().Search(
                    this.txtFind.Text,
                    this.chkMatchCase.Checked,
                    this.chkMatchWholeWord.Checked,
                    this
                    );
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            findNext();
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            // Unlike Find Next, Replace makes no empty check; both texts are sent as they stand,
            // with the options and this dialog.
            Singleton.s_singleton.GetMainForm().Replace(
                this.txtFind.Text, 
                this.txtReplace.Text, 
                this.chkMatchCase.Checked,
                this.chkMatchWholeWord.Checked,
                this
                );
        }

        private void textEdit2_EditValueChanged(object sender, EventArgs e)
        {
            // Typing enables Replace, but clearing the box again leaves it enabled; only
            // DisableReplace turns it back off.
            if (this.txtReplace.Text != "") 
            {
                this.btnReplace.Enabled = true;
            }
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
