using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Lets the user pick one of the variables the caller lists; OK closes with the choice in
    /// SelectedVariable.
    /// </summary>
    public partial class PickVariableForm : XtraForm
    {
        public PickVariableForm()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
        }

        /// <summary>
        /// The variable names offered, without the surrounding '%'.
        /// </summary>
        public List<string> Variables
        {
            set
            {
                listVariables.Items.Clear();
                listVariables.Items.AddRange(value.ToArray());
            }
        }

        /// <summary>
        /// The chosen name; null while none is selected.
        /// </summary>
        public object SelectedVariable
        {
            get { return listVariables.SelectedItem; }
        }

        private void listVariables_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = listVariables.SelectedItem != null;
        }

        private void listVariables_DoubleClick(object sender, EventArgs e)
        {
            if (listVariables.SelectedItem != null)
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
