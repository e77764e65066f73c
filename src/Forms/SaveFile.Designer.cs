namespace ScenarioBuilder.Forms
{
    partial class SaveFile
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("123");
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("521521");
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.listView1 = new System.Windows.Forms.ListView();
            this.fileName = new System.Windows.Forms.ColumnHeader();
            this.modifiedDate = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.btnApplyChanges = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.textFileName = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioDetail = new System.Windows.Forms.RadioButton();
            this.radioThumbNail = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.listView1);
            this.groupControl1.Location = new System.Drawing.Point(4, 40);
            this.groupControl1.LookAndFeel.SkinName = "Money Twins";
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(298, 258);
            this.groupControl1.TabIndex = 40;
            this.groupControl1.Text = "Files";
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileName,
            this.modifiedDate});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2});
            this.listView1.LargeImageList = this.imageList1;
            this.listView1.Location = new System.Drawing.Point(2, 22);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(294, 234);
            this.listView1.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView1_ColumnClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            this.listView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listView1_KeyDown);
            // 
            // fileName
            // 
            this.fileName.Text = "File Name";
            this.fileName.Width = 133;
            // 
            // modifiedDate
            // 
            this.modifiedDate.Text = "Modified Date";
            this.modifiedDate.Width = 146;
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(72, 72);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(1, 301);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Type the name for your file";
            // 
            // btnApplyChanges
            // 
            this.btnApplyChanges.Location = new System.Drawing.Point(60, 344);
            this.btnApplyChanges.Name = "btnApplyChanges";
            this.btnApplyChanges.Size = new System.Drawing.Size(79, 23);
            this.btnApplyChanges.TabIndex = 42;
            this.btnApplyChanges.Text = "OK";
            this.btnApplyChanges.Click += new System.EventHandler(this.btnApplyChanges_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(161, 344);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 43;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // textFileName
            // 
            this.textFileName.Location = new System.Drawing.Point(4, 317);
            this.textFileName.Name = "textFileName";
            this.textFileName.Size = new System.Drawing.Size(290, 21);
            this.textFileName.TabIndex = 44;
            this.textFileName.KeyDown += new System.Windows.Forms.KeyEventHandler(this.textFileName_KeyDown);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioDetail);
            this.panel1.Controls.Add(this.radioThumbNail);
            this.panel1.Location = new System.Drawing.Point(93, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(207, 26);
            this.panel1.TabIndex = 49;
            // 
            // radioDetail
            // 
            this.radioDetail.AutoSize = true;
            this.radioDetail.Location = new System.Drawing.Point(124, 6);
            this.radioDetail.Name = "radioDetail";
            this.radioDetail.Size = new System.Drawing.Size(81, 17);
            this.radioDetail.TabIndex = 1;
            this.radioDetail.TabStop = true;
            this.radioDetail.Text = "Detail Mode";
            this.radioDetail.UseVisualStyleBackColor = true;
            this.radioDetail.CheckedChanged += new System.EventHandler(this.radioDetail_CheckedChanged);
            // 
            // radioThumbNail
            // 
            this.radioThumbNail.AutoSize = true;
            this.radioThumbNail.Location = new System.Drawing.Point(3, 6);
            this.radioThumbNail.Name = "radioThumbNail";
            this.radioThumbNail.Size = new System.Drawing.Size(102, 17);
            this.radioThumbNail.TabIndex = 0;
            this.radioThumbNail.TabStop = true;
            this.radioThumbNail.Text = "Thumbnail Mode";
            this.radioThumbNail.UseVisualStyleBackColor = true;
            this.radioThumbNail.CheckedChanged += new System.EventHandler(this.radioThumbNail_CheckedChanged);
            // 
            // SaveFile
            // 
            this.AcceptButton = this.btnApplyChanges;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(306, 372);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.textFileName);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnApplyChanges);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.groupControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SaveFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Save File";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.SaveFile_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

        public DevExpress.XtraEditors.GroupControl groupControl1;
        public System.Windows.Forms.Label label3;
        private DevExpress.XtraEditors.SimpleButton btnApplyChanges;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.TextBox textFileName;
        private System.Windows.Forms.ColumnHeader fileName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioDetail;
        private System.Windows.Forms.RadioButton radioThumbNail;
        private System.Windows.Forms.ColumnHeader modifiedDate;
    }
}
