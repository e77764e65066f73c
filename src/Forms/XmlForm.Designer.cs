namespace ScenarioBuilder.Forms
{
    partial class XmlForm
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
            this.treeList1 = new ScenarioBuilder.UI.TreeListNavigator();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn2 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.textBox1 = new DevExpress.XtraEditors.MemoEdit();
            this.labelErrorDetails = new DevExpress.XtraEditors.LabelControl();
            this.buttonViewScreenshot = new DevExpress.XtraEditors.SimpleButton();
            this.buttonSetReferenceTime = new DevExpress.XtraEditors.SimpleButton();
            this.btnShowStepsExecTime = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // treeList1
            // 
            this.treeList1.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn2,
            this.treeListColumn3,
            this.treeListColumn4});
            this.treeList1.Dock = System.Windows.Forms.DockStyle.Top;
            this.treeList1.Location = new System.Drawing.Point(0, 0);
            this.treeList1.Name = "treeList1";
            this.treeList1.OptionsBehavior.Editable = false;
            this.treeList1.Size = new System.Drawing.Size(672, 356);
            this.treeList1.TabIndex = 0;
            this.treeList1.CustomDrawNodeCell += new DevExpress.XtraTreeList.CustomDrawNodeCellEventHandler(this.treeList1_CustomDrawNodeCell);
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.Caption = "Type";
            this.treeListColumn1.FieldName = "Type";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            // 
            // treeListColumn2
            // 
            this.treeListColumn2.Caption = "Name";
            this.treeListColumn2.FieldName = "Name";
            this.treeListColumn2.Name = "treeListColumn2";
            this.treeListColumn2.Visible = true;
            this.treeListColumn2.VisibleIndex = 1;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "Status";
            this.treeListColumn3.FieldName = "Status";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 2;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.AppearanceCell.Options.UseTextOptions = true;
            this.treeListColumn4.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.treeListColumn4.Caption = "TimeElapsed (seconds)";
            this.treeListColumn4.FieldName = "TimeElapsed";
            this.treeListColumn4.Format.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 3;
            // 
            // textBox1
            // 
            this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox1.Location = new System.Drawing.Point(12, 390);
            this.textBox1.Name = "textBox1";
            this.textBox1.Properties.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(648, 78);
            this.textBox1.TabIndex = 1;
            this.textBox1.Visible = false;
            // 
            // labelErrorDetails
            // 
            this.labelErrorDetails.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelErrorDetails.Appearance.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelErrorDetails.Appearance.Options.UseFont = true;
            this.labelErrorDetails.Location = new System.Drawing.Point(12, 368);
            this.labelErrorDetails.Name = "labelErrorDetails";
            this.labelErrorDetails.Size = new System.Drawing.Size(81, 15);
            this.labelErrorDetails.TabIndex = 2;
            this.labelErrorDetails.Text = "Error Details";
            this.labelErrorDetails.Visible = false;
            // 
            // buttonViewScreenshot
            // 
            this.buttonViewScreenshot.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonViewScreenshot.Location = new System.Drawing.Point(175, 483);
            this.buttonViewScreenshot.Name = "buttonViewScreenshot";
            this.buttonViewScreenshot.Size = new System.Drawing.Size(151, 23);
            this.buttonViewScreenshot.TabIndex = 5;
            this.buttonViewScreenshot.Text = "View Failure Screenshot";
            this.buttonViewScreenshot.Visible = false;
            this.buttonViewScreenshot.Click += new System.EventHandler(this.buttonViewScreenshot_Click);
            // 
            // buttonSetReferenceTime
            // 
            this.buttonSetReferenceTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.buttonSetReferenceTime.Location = new System.Drawing.Point(342, 483);
            this.buttonSetReferenceTime.Name = "buttonSetReferenceTime";
            this.buttonSetReferenceTime.Size = new System.Drawing.Size(151, 23);
            this.buttonSetReferenceTime.TabIndex = 6;
            this.buttonSetReferenceTime.Text = "Set Reference Time";
            this.buttonSetReferenceTime.Visible = false;
            this.buttonSetReferenceTime.Click += new System.EventHandler(this.buttonSetReferenceTime_Click_1);
            // 
            // btnShowStepsExecTime
            // 
            this.btnShowStepsExecTime.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnShowStepsExecTime.Location = new System.Drawing.Point(509, 483);
            this.btnShowStepsExecTime.Name = "btnShowStepsExecTime";
            this.btnShowStepsExecTime.Size = new System.Drawing.Size(151, 23);
            this.btnShowStepsExecTime.TabIndex = 8;
            this.btnShowStepsExecTime.Text = "Show Steps Exec. Time";
            this.btnShowStepsExecTime.Visible = false;
            this.btnShowStepsExecTime.Click += new System.EventHandler(this.btnShowStepsExecTime_Click);
            // 
            // XmlForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(672, 518);
            this.Controls.Add(this.btnShowStepsExecTime);
            this.Controls.Add(this.buttonSetReferenceTime);
            this.Controls.Add(this.buttonViewScreenshot);
            this.Controls.Add(this.labelErrorDetails);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.treeList1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.Name = "XmlForm";
            this.Text = "ScenarioBuilder Execution Report";
            this.Shown += new System.EventHandler(this.XmlForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.treeList1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textBox1.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn2;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraEditors.MemoEdit textBox1;
        private DevExpress.XtraEditors.LabelControl labelErrorDetails;
        private ScenarioBuilder.UI.TreeListNavigator treeList1;
        private DevExpress.XtraEditors.SimpleButton buttonViewScreenshot;
        private DevExpress.XtraEditors.SimpleButton buttonSetReferenceTime;
        private DevExpress.XtraEditors.SimpleButton btnShowStepsExecTime;
    }
}
