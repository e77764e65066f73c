namespace ScenarioBuilder.Forms
{
    partial class Favorites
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
            this.labelFavoriteName = new DevExpress.XtraEditors.LabelControl();
            this.textFavoriteName = new DevExpress.XtraEditors.TextEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.textFavoriteName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFavoriteName
            // 
            this.labelFavoriteName.Location = new System.Drawing.Point(12, 15);
            this.labelFavoriteName.Name = "labelFavoriteName";
            this.labelFavoriteName.Size = new System.Drawing.Size(78, 13);
            this.labelFavoriteName.TabIndex = 0;
            this.labelFavoriteName.Text = "Favorite name:";
            // 
            // textFavoriteName
            // 
            this.textFavoriteName.Location = new System.Drawing.Point(100, 12);
            this.textFavoriteName.Name = "textFavoriteName";
            this.textFavoriteName.Size = new System.Drawing.Size(200, 20);
            this.textFavoriteName.TabIndex = 1;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(140, 46);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(225, 46);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // Favorites
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(314, 81);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.textFavoriteName);
            this.Controls.Add(this.labelFavoriteName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Favorites";
            this.ShowInTaskbar = false;
            this.Text = "Add to Favorites";
            this.Load += new System.EventHandler(this.Favorites_Load);
            ((System.ComponentModel.ISupportInitialize)(this.textFavoriteName.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelFavoriteName;
        private DevExpress.XtraEditors.TextEdit textFavoriteName;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
