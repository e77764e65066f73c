namespace ScenarioBuilder.Forms.HTML
{
    partial class HtmlDisplay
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
            this.richTextHelp = new System.Windows.Forms.RichTextBox();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.checkDoNotShow = new DevExpress.XtraEditors.CheckEdit();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.panelBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkDoNotShow.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // richTextHelp
            // 
            this.richTextHelp.BackColor = System.Drawing.Color.White;
            this.richTextHelp.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextHelp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextHelp.Location = new System.Drawing.Point(0, 0);
            this.richTextHelp.Name = "richTextHelp";
            this.richTextHelp.ReadOnly = true;
            this.richTextHelp.Size = new System.Drawing.Size(434, 321);
            this.richTextHelp.TabIndex = 0;
            this.richTextHelp.Text = "";
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.checkDoNotShow);
            this.panelBottom.Controls.Add(this.btnClose);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 321);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(434, 36);
            this.panelBottom.TabIndex = 1;
            // 
            // checkDoNotShow
            // 
            this.checkDoNotShow.Location = new System.Drawing.Point(8, 8);
            this.checkDoNotShow.Name = "checkDoNotShow";
            this.checkDoNotShow.Properties.Caption = "Do not show this help again";
            this.checkDoNotShow.Size = new System.Drawing.Size(220, 19);
            this.checkDoNotShow.TabIndex = 0;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(350, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "Close";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // HtmlDisplay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(434, 357);
            this.Controls.Add(this.richTextHelp);
            this.Controls.Add(this.panelBottom);
            this.Name = "HtmlDisplay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Help";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HtmlDisplay_FormClosing);
            this.Load += new System.EventHandler(this.HtmlDisplay_Load);
            this.panelBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkDoNotShow.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.RichTextBox richTextHelp;
        private System.Windows.Forms.Panel panelBottom;
        private DevExpress.XtraEditors.CheckEdit checkDoNotShow;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
