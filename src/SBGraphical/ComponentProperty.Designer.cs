namespace ScenarioBuilder.SBGraphical
{
    partial class ComponentProperty
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentProperty));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.picComponentImage = new System.Windows.Forms.PictureBox();
            this.btnImageSelection = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelBlockDescription = new DevExpress.XtraEditors.LabelControl();
            this.labelBlockName = new DevExpress.XtraEditors.LabelControl();
            this.textBlockName = new DevExpress.XtraEditors.TextEdit();
            this.textBlockDescription = new DevExpress.XtraEditors.MemoEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.btnApplyChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picComponentImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockDescription.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.picComponentImage);
            this.groupControl1.Controls.Add(this.btnImageSelection);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Controls.Add(this.labelBlockDescription);
            this.groupControl1.Controls.Add(this.labelBlockName);
            this.groupControl1.Controls.Add(this.textBlockName);
            this.groupControl1.Controls.Add(this.textBlockDescription);
            this.groupControl1.Location = new System.Drawing.Point(12, 23);
            this.groupControl1.LookAndFeel.SkinName = "Money Twins";
            this.groupControl1.LookAndFeel.UseDefaultLookAndFeel = true;
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(298, 174);
            this.groupControl1.TabIndex = 40;
            this.groupControl1.Text = "Component Property";
            // 
            // picComponentImage
            // 
            this.picComponentImage.Location = new System.Drawing.Point(192, 59);
            this.picComponentImage.Name = "picComponentImage";
            this.picComponentImage.Size = new System.Drawing.Size(65, 32);
            this.picComponentImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.picComponentImage.TabIndex = 46;
            this.picComponentImage.TabStop = false;
            // 
            // btnImageSelection
            // 
            this.btnImageSelection.Location = new System.Drawing.Point(263, 61);
            this.btnImageSelection.Name = "btnImageSelection";
            this.btnImageSelection.Size = new System.Drawing.Size(24, 23);
            this.btnImageSelection.TabIndex = 45;
            this.btnImageSelection.Text = "...";
            this.btnImageSelection.Click += new System.EventHandler(this.btnImageSelection_Click);
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(5, 71);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(88, 13);
            this.labelControl1.TabIndex = 43;
            this.labelControl1.Text = "Component Image";
            // 
            // labelBlockDescription
            // 
            this.labelBlockDescription.Location = new System.Drawing.Point(5, 100);
            this.labelBlockDescription.Name = "labelBlockDescription";
            this.labelBlockDescription.Size = new System.Drawing.Size(111, 13);
            this.labelBlockDescription.TabIndex = 41;
            this.labelBlockDescription.Text = "Component Description";
            // 
            // labelBlockName
            // 
            this.labelBlockName.Location = new System.Drawing.Point(5, 40);
            this.labelBlockName.Name = "labelBlockName";
            this.labelBlockName.Size = new System.Drawing.Size(85, 13);
            this.labelBlockName.TabIndex = 37;
            this.labelBlockName.Text = "Component Name";
            // 
            // textBlockName
            // 
            this.textBlockName.Location = new System.Drawing.Point(122, 33);
            this.textBlockName.Name = "textBlockName";
            this.textBlockName.Size = new System.Drawing.Size(165, 20);
            this.textBlockName.TabIndex = 34;
            // 
            // textBlockDescription
            // 
            this.textBlockDescription.Location = new System.Drawing.Point(122, 98);
            this.textBlockDescription.Name = "textBlockDescription";
            this.textBlockDescription.Size = new System.Drawing.Size(165, 71);
            this.textBlockDescription.TabIndex = 42;
            this.textBlockDescription.TabStop = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 6);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(303, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Use this form to modify properties of the specified component";
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Location = new System.Drawing.Point(76, 203);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(79, 23);
            this.btnApplyChanges.TabIndex = 42;
            this.btnApplyChanges.Text = "OK";
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(179, 203);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // ComponentProperty
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(315, 232);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Money Twins";
            this.LookAndFeel.UseDefaultLookAndFeel = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComponentProperty";
            this.Text = "Component Property";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picComponentImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockDescription.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.LabelControl labelBlockName;
        public System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton btnApplyChanges;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl labelBlockDescription;
        public DevExpress.XtraEditors.MemoEdit textBlockDescription;
        public DevExpress.XtraEditors.TextEdit textBlockName;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.SimpleButton btnImageSelection;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.PictureBox picComponentImage;
    }
}
