using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Builds the condition of an If step: each comparison picked from a variable, an operator and
    /// a value is added to the condition text, joined by AND or OR; the text can also be edited
    /// by hand. OK returns it in ExpressionText.
    /// </summary>
    public partial class IfExpressionForm : XtraForm
    {
        public IfExpressionForm()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
        }

        public string ExpressionText
        {
            get { return memoExpression.Text.Trim(); }
            set { memoExpression.Text = value; }
        }

        /// <summary>
        /// The variables the scenario's steps set (and the columns of its CSV files).
        /// </summary>
        public List<string> VariableList
        {
            set { AddVariables(value); }
        }

        /// <summary>
        /// The variables the scenario's other properties use.
        /// </summary>
        public List<string> ScenarioVariables
        {
            set { AddVariables(value); }
        }

        /// <summary>
        /// Offers each name once, as %name%, on both sides of a comparison.
        /// </summary>
        private void AddVariables(List<string> names)
        {
            foreach (string name in names)
            {
                string variable = "%" + name + "%";
                if (name.Trim().Length > 0 && !comboVariable.Properties.Items.Contains(variable))
                {
                    comboVariable.Properties.Items.Add(variable);
                    comboValue.Properties.Items.Add(variable);
                }
            }
        }

        /// <summary>
        /// Appends "variable operator value" to the condition, after the chosen AND/OR when the
        /// condition already holds something.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            if (comboVariable.Text.Trim().Length == 0)
            {
                MessageBox.Show("Please choose or type a variable to compare.", "Condition", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string comparison = comboVariable.Text.Trim() + " " + comboOperator.Text + " " + comboValue.Text.Trim();
            string expression = ExpressionText;
            ExpressionText = expression.Length == 0 ? comparison : expression + " " + comboJoin.Text + " " + comparison;
        }
    }
}
