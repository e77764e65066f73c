/*
 * Dialog that lets the user pick one or more projects, other than the working one, to copy
 * components to. Results go back through public fields: once the form has closed, the caller reads
 * isApply or isCancel and, on apply, the chosen names in projectNames.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

using ScenarioBuilder.Utils;


namespace ScenarioBuilder.Forms
{
    public partial class ChooseProject : XtraForm
    {
        public bool isApply = false;
        public bool isOpenSE = false;
        public bool isCancel = false;
 
        /// <summary>
        /// Stays null until the Load handler runs, and is filled only when OK is accepted.
        /// </summary>
        public List<string> projectNames = null;

        public ChooseProject()
        {
            InitializeComponent();
            this.Icon = global::ScenarioBuilder.Properties.Resources.Builder7;
        }

        private void ChooseProject_Load(object sender, EventArgs e)
        {

            projectNames = new List<string>();
           
            listProjects.Items.Clear();

            // Fill Projects
            foreach (string project in ProjectManager.sManager.GetExistingProjects())
            {
                // The working project is left out, so it can never be chosen as a target.
                if (project != ProjectManager.sManager.GetWorkingProject())
                    listProjects.Items.Add(project);
            }

        }

        private void btnCancel_Click(object sender, EventArgs e)
        {

            isCancel = true;
            this.Close();

        }

        private void btnApplyChanges_Click(object sender, EventArgs e)
        {

            // An empty selection keeps the dialog open with no flag set.
            if (listProjects.SelectedItems.Count == 0)
            {
                MessageBox.Show("You have to specifiy at least one project", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            foreach (string project in listProjects.SelectedItems)
            {
                projectNames.Add(project);
            }
            isApply = true;
            this.Close();

        }

    }
}
