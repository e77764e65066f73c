namespace ScenarioBuilder.Forms {
    partial class Contrast {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Contrast));
            this.contPictBox = new System.Windows.Forms.PictureBox();
            this.contrastTextBox = new System.Windows.Forms.TextBox();
            this.contrastLabel = new System.Windows.Forms.Label();
            this.contrastTrackBar = new System.Windows.Forms.TrackBar();
            this.percentLabel = new System.Windows.Forms.Label();
            this.contHelpPictureBox = new System.Windows.Forms.PictureBox();
            this.contrastToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.pictLabel = new System.Windows.Forms.Label();
            this.contFileNameLabel = new System.Windows.Forms.Label();
            this.updateButton = new System.Windows.Forms.Button();
            this.noteLabel = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.contPictBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contHelpPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // contPictBox
            // 
            this.contPictBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.contPictBox.BackColor = System.Drawing.SystemColors.Window;
            this.contPictBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.contPictBox.Location = new System.Drawing.Point(12, 5);
            this.contPictBox.Name = "contPictBox";
            this.contPictBox.Size = new System.Drawing.Size(366, 239);
            this.contPictBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.contPictBox.TabIndex = 0;
            this.contPictBox.TabStop = false;
            // 
            // contrastTextBox
            // 
            this.contrastTextBox.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.contrastTextBox.HideSelection = false;
            this.contrastTextBox.Location = new System.Drawing.Point(170, 342);
            this.contrastTextBox.Name = "contrastTextBox";
            this.contrastTextBox.Size = new System.Drawing.Size(29, 21);
            this.contrastTextBox.TabIndex = 2;
            this.contrastTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.contrastTextBox.TextChanged += new System.EventHandler(this.contrastTextBox_TextChanged);
            this.contrastTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.contrastTextBox_KeyDown);
            // 
            // contrastLabel
            // 
            this.contrastLabel.AutoSize = true;
            this.contrastLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contrastLabel.Location = new System.Drawing.Point(70, 345);
            this.contrastLabel.Name = "contrastLabel";
            this.contrastLabel.Size = new System.Drawing.Size(103, 13);
            this.contrastLabel.TabIndex = 4;
            this.contrastLabel.Text = "Contrast Tolerance:";
            // 
            // contrastTrackBar
            // 
            this.contrastTrackBar.LargeChange = 10;
            this.contrastTrackBar.Location = new System.Drawing.Point(12, 258);
            this.contrastTrackBar.Maximum = 100;
            this.contrastTrackBar.Minimum = 1;
            this.contrastTrackBar.Name = "contrastTrackBar";
            this.contrastTrackBar.Size = new System.Drawing.Size(366, 45);
            this.contrastTrackBar.TabIndex = 6;
            this.contrastTrackBar.TickStyle = System.Windows.Forms.TickStyle.None;
            this.contrastTrackBar.Value = 67;
            this.contrastTrackBar.Scroll += new System.EventHandler(this.contrastTrackBar_Scroll);
            // 
            // percentLabel
            // 
            this.percentLabel.AutoSize = true;
            this.percentLabel.Location = new System.Drawing.Point(204, 346);
            this.percentLabel.Name = "percentLabel";
            this.percentLabel.Size = new System.Drawing.Size(18, 13);
            this.percentLabel.TabIndex = 7;
            this.percentLabel.Text = "%";
            // 
            // contHelpPictureBox
            // 
            this.contHelpPictureBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.contHelpPictureBox.Image = ((System.Drawing.Image)(resources.GetObject("contHelpPictureBox.Image")));
            this.contHelpPictureBox.Location = new System.Drawing.Point(339, 380);
            this.contHelpPictureBox.Name = "contHelpPictureBox";
            this.contHelpPictureBox.Size = new System.Drawing.Size(39, 39);
            this.contHelpPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.contHelpPictureBox.TabIndex = 8;
            this.contHelpPictureBox.TabStop = false;
            this.contrastToolTip.SetToolTip(this.contHelpPictureBox, "Slide the track bar left or right to decide which level of contrast fits for your image. \r\nThen click update when you are satisfied with the contrast value.");
            // 
            // contrastToolTip
            // 
            this.contrastToolTip.IsBalloon = true;
            this.contrastToolTip.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.contrastToolTip.ToolTipTitle = "Contrast Display";
            // 
            // pictLabel
            // 
            this.pictLabel.AutoSize = true;
            this.pictLabel.Location = new System.Drawing.Point(70, 302);
            this.pictLabel.Name = "pictLabel";
            this.pictLabel.Size = new System.Drawing.Size(100, 13);
            this.pictLabel.TabIndex = 9;
            this.pictLabel.Text = "Current Image File:";
            // 
            // contFileNameLabel
            // 
            this.contFileNameLabel.AutoSize = true;
            this.contFileNameLabel.Location = new System.Drawing.Point(173, 302);
            this.contFileNameLabel.Name = "contFileNameLabel";
            this.contFileNameLabel.Size = new System.Drawing.Size(0, 13);
            this.contFileNameLabel.TabIndex = 10;
            // 
            // updateButton
            // 
            this.updateButton.Location = new System.Drawing.Point(225, 339);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(75, 23);
            this.updateButton.TabIndex = 11;
            this.updateButton.Text = "Update";
            this.updateButton.UseVisualStyleBackColor = true;
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // noteLabel
            // 
            this.noteLabel.AutoSize = true;
            this.noteLabel.Location = new System.Drawing.Point(70, 378);
            this.noteLabel.Name = "noteLabel";
            this.noteLabel.Size = new System.Drawing.Size(192, 26);
            this.noteLabel.TabIndex = 12;
            this.noteLabel.Text = "Press Enter to see the Contrast Levels\r\n(Default Value 67%)";
            // 
            // Contrast
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(390, 431);
            this.Controls.Add(this.noteLabel);
            this.Controls.Add(this.updateButton);
            this.Controls.Add(this.contFileNameLabel);
            this.Controls.Add(this.pictLabel);
            this.Controls.Add(this.contHelpPictureBox);
            this.Controls.Add(this.percentLabel);
            this.Controls.Add(this.contrastTrackBar);
            this.Controls.Add(this.contrastLabel);
            this.Controls.Add(this.contrastTextBox);
            this.Controls.Add(this.contPictBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "Contrast";
            this.Text = "B&W Contrast Display";
            this.Load += new System.EventHandler(this.Contrast_Load);
            ((System.ComponentModel.ISupportInitialize)(this.contPictBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contrastTrackBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contHelpPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox contPictBox;
        private System.Windows.Forms.TextBox contrastTextBox;
        private System.Windows.Forms.Label contrastLabel;
        private System.Windows.Forms.TrackBar contrastTrackBar;
        private System.Windows.Forms.Label percentLabel;
        private System.Windows.Forms.PictureBox contHelpPictureBox;
        private System.Windows.Forms.ToolTip contrastToolTip;
        private System.Windows.Forms.Label pictLabel;
        private System.Windows.Forms.Label contFileNameLabel;
        private System.Windows.Forms.Button updateButton;
        private System.Windows.Forms.Label noteLabel;
    }
}
