namespace ScenarioBuilder.Forms
{
    partial class GroupZipFiles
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
            this.labelZipName = new DevExpress.XtraEditors.LabelControl();
            this.textZipName = new DevExpress.XtraEditors.TextEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textZipName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelZipName
            // 
            this.labelZipName.Location = new System.Drawing.Point(12, 15);
            this.labelZipName.Name = "labelZipName";
            this.labelZipName.Size = new System.Drawing.Size(80, 13);
            this.labelZipName.TabIndex = 0;
            this.labelZipName.Text = "Zip file name:";
            // 
            // textZipName
            // 
            this.textZipName.EditValue = "Export";
            this.textZipName.Location = new System.Drawing.Point(100, 12);
            this.textZipName.Name = "textZipName";
            this.textZipName.Size = new System.Drawing.Size(200, 20);
            this.textZipName.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(225, 46);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // GroupZipFiles
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(314, 81);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.textZipName);
            this.Controls.Add(this.labelZipName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GroupZipFiles";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Export to Zip File";
            ((System.ComponentModel.ISupportInitialize)(this.textZipName.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelZipName;
        private DevExpress.XtraEditors.TextEdit textZipName;
        private DevExpress.XtraEditors.SimpleButton btnOk;
    }
}
