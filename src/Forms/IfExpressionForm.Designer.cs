namespace ScenarioBuilder.Forms
{
    partial class IfExpressionForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelComparison = new DevExpress.XtraEditors.LabelControl();
            this.comboVariable = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboOperator = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboValue = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboJoin = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.labelExpression = new DevExpress.XtraEditors.LabelControl();
            this.memoExpression = new DevExpress.XtraEditors.MemoEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.comboVariable.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboOperator.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboJoin.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoExpression.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelComparison
            // 
            this.labelComparison.Location = new System.Drawing.Point(12, 12);
            this.labelComparison.Name = "labelComparison";
            this.labelComparison.Size = new System.Drawing.Size(200, 13);
            this.labelComparison.TabIndex = 0;
            this.labelComparison.Text = "Comparison (variable, operator, value):";
            // 
            // comboVariable
            // 
            this.comboVariable.Location = new System.Drawing.Point(12, 31);
            this.comboVariable.Name = "comboVariable";
            this.comboVariable.Properties.Sorted = true;
            this.comboVariable.Size = new System.Drawing.Size(140, 20);
            this.comboVariable.TabIndex = 1;
            // 
            // comboOperator
            // 
            this.comboOperator.EditValue = "==";
            this.comboOperator.Location = new System.Drawing.Point(158, 31);
            this.comboOperator.Name = "comboOperator";
            this.comboOperator.Properties.Items.AddRange(new object[] {
            "==",
            "!=",
            ">",
            ">=",
            "<",
            "<="});
            this.comboOperator.Size = new System.Drawing.Size(50, 20);
            this.comboOperator.TabIndex = 2;
            // 
            // comboValue
            // 
            this.comboValue.Location = new System.Drawing.Point(214, 31);
            this.comboValue.Name = "comboValue";
            this.comboValue.Properties.Sorted = true;
            this.comboValue.Size = new System.Drawing.Size(140, 20);
            this.comboValue.TabIndex = 3;
            // 
            // comboJoin
            // 
            this.comboJoin.EditValue = "AND";
            this.comboJoin.Location = new System.Drawing.Point(214, 57);
            this.comboJoin.Name = "comboJoin";
            this.comboJoin.Properties.Items.AddRange(new object[] {
            "AND",
            "OR"});
            this.comboJoin.Size = new System.Drawing.Size(59, 20);
            this.comboJoin.TabIndex = 4;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(279, 56);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // labelExpression
            // 
            this.labelExpression.Location = new System.Drawing.Point(12, 88);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new System.Drawing.Size(50, 13);
            this.labelExpression.TabIndex = 6;
            this.labelExpression.Text = "Condition:";
            // 
            // memoExpression
            // 
            this.memoExpression.Location = new System.Drawing.Point(12, 107);
            this.memoExpression.Name = "memoExpression";
            this.memoExpression.Size = new System.Drawing.Size(342, 60);
            this.memoExpression.TabIndex = 7;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(198, 177);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(279, 177);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = "Cancel";
            // 
            // IfExpressionForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(366, 212);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.memoExpression);
            this.Controls.Add(this.labelExpression);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.comboJoin);
            this.Controls.Add(this.comboValue);
            this.Controls.Add(this.comboOperator);
            this.Controls.Add(this.comboVariable);
            this.Controls.Add(this.labelComparison);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IfExpressionForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "If Condition";
            ((System.ComponentModel.ISupportInitialize)(this.comboVariable.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboOperator.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboJoin.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoExpression.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelComparison;
        private DevExpress.XtraEditors.ComboBoxEdit comboVariable;
        private DevExpress.XtraEditors.ComboBoxEdit comboOperator;
        private DevExpress.XtraEditors.ComboBoxEdit comboValue;
        private DevExpress.XtraEditors.ComboBoxEdit comboJoin;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.LabelControl labelExpression;
        private DevExpress.XtraEditors.MemoEdit memoExpression;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
