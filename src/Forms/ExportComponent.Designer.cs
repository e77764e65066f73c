namespace ScenarioBuilder.Forms
{
    partial class ExportComponent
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportComponent));
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.labelBlockDescription = new DevExpress.XtraEditors.LabelControl();
            this.labelBlockName = new DevExpress.XtraEditors.LabelControl();
            this.textBlockName = new DevExpress.XtraEditors.TextEdit();
            this.textBlockDescription = new DevExpress.XtraEditors.MemoEdit();
            this.label3 = new System.Windows.Forms.Label();
            this.btnApplyChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.groupReview = new DevExpress.XtraEditors.GroupControl();
            this.btnViewInSE = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockDescription.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupReview)).BeginInit();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.labelBlockDescription);
            this.groupControl1.Controls.Add(this.labelBlockName);
            this.groupControl1.Controls.Add(this.textBlockName);
            this.groupControl1.Controls.Add(this.textBlockDescription);
            this.groupControl1.Location = new System.Drawing.Point(12, 23);
            this.groupControl1.LookAndFeel.SkinName = "Money Twins";
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(298, 141);
            this.groupControl1.TabIndex = 40;
            this.groupControl1.Text = "Component Property";
            // 
            // labelBlockDescription
            // 
            this.labelBlockDescription.Location = new System.Drawing.Point(5, 61);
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
            this.textBlockDescription.Location = new System.Drawing.Point(122, 59);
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
            this.btnApplyChanges.Location = new System.Drawing.Point(227, 170);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(79, 23);
            this.btnApplyChanges.TabIndex = 42;
            this.btnApplyChanges.Text = "Apply changes";
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(10, 170);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // groupReview
            // 
            this.groupReview.Location = new System.Drawing.Point(10, 199);
            this.groupReview.LookAndFeel.SkinName = "Money Twins";
            this.groupReview.Name = "groupReview";
            this.groupReview.Size = new System.Drawing.Size(300, 385);
            this.groupReview.TabIndex = 44;
            this.groupReview.Text = "Component Snapshot";
            // 
            // btnViewInSE
            // 
            this.btnViewInSE.Location = new System.Drawing.Point(102, 170);
            this.btnViewInSE.Name = "btnViewInSE";
            this.btnViewInSE.Size = new System.Drawing.Size(112, 23);
            this.btnViewInSE.TabIndex = 45;
            this.btnViewInSE.Text = "Open Scenario Editor";
            this.btnViewInSE.Click += new System.EventHandler(this.btnViewInSE_Click);
            // 
            // ExportComponent
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 596);
            this.Controls.Add(this.btnViewInSE);
            this.Controls.Add(this.groupReview);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ExportComponent";
            this.Text = "Component Property";
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBlockDescription.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupReview)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
