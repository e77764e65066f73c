namespace ScenarioBuilder.Forms
{
    partial class RetakeBitmapForm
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
            this.components = new System.ComponentModel.Container();
            this.labelStep = new DevExpress.XtraEditors.LabelControl();
            this.pictureImage = new System.Windows.Forms.PictureBox();
            this.btnRetake = new DevExpress.XtraEditors.SimpleButton();
            this.btnContinue = new DevExpress.XtraEditors.SimpleButton();
            this.toolTipBalloon = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureImage)).BeginInit();
            this.SuspendLayout();
            // 
            // labelStep
            // 
            this.labelStep.Location = new System.Drawing.Point(10, 8);
            this.labelStep.Name = "labelStep";
            this.labelStep.Size = new System.Drawing.Size(250, 13);
            this.labelStep.TabIndex = 0;
            // 
            // pictureImage
            // 
            this.pictureImage.BackColor = System.Drawing.Color.LightGray;
            this.pictureImage.Location = new System.Drawing.Point(10, 28);
            this.pictureImage.Name = "pictureImage";
            this.pictureImage.Size = new System.Drawing.Size(250, 70);
            this.pictureImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureImage.TabIndex = 1;
            this.pictureImage.TabStop = false;
            // 
            // btnRetake
            // 
            this.btnRetake.Location = new System.Drawing.Point(74, 106);
            this.btnRetake.Name = "btnRetake";
            this.btnRetake.Size = new System.Drawing.Size(90, 23);
            this.btnRetake.TabIndex = 2;
            this.btnRetake.Text = "Retake Image";
            this.btnRetake.Click += new System.EventHandler(this.btnRetake_Click);
            // 
            // btnContinue
            // 
            this.btnContinue.Location = new System.Drawing.Point(170, 106);
            this.btnContinue.Name = "btnContinue";
            this.btnContinue.Size = new System.Drawing.Size(90, 23);
            this.btnContinue.TabIndex = 3;
            this.btnContinue.Text = "Continue";
            this.btnContinue.Click += new System.EventHandler(this.btnContinue_Click);
            // 
            // toolTipBalloon
            // 
            this.toolTipBalloon.IsBalloon = true;
            this.toolTipBalloon.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Warning;
            this.toolTipBalloon.ToolTipTitle = "Image not found";
            // 
            // RetakeBitmapForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(270, 138);
            this.Controls.Add(this.btnContinue);
            this.Controls.Add(this.btnRetake);
            this.Controls.Add(this.pictureImage);
            this.Controls.Add(this.labelStep);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "RetakeBitmapForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Image Retake";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.pictureImage)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelStep;
        private System.Windows.Forms.PictureBox pictureImage;
        private DevExpress.XtraEditors.SimpleButton btnRetake;
        private DevExpress.XtraEditors.SimpleButton btnContinue;
        private System.Windows.Forms.ToolTip toolTipBalloon;
    }
}
