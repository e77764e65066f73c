namespace ScenarioBuilder.Forms
{
    partial class ScenarioResourcesForm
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
            this.tabPageLayout = new System.Windows.Forms.TabPage();
            this.treeListLayout = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn7 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn8 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnLayoutName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabPageImages = new System.Windows.Forms.TabPage();
            this.imageResourceView = new ScenarioBuilder.UI.ImageResourceControl();
            this.tabPageCsvFiles = new System.Windows.Forms.TabPage();
            this.treeListCsvFiles = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumnParent = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabPageUserVars = new System.Windows.Forms.TabPage();
            this.listViewVariables = new DevExpress.XtraTreeList.TreeList();
            this.columnHeaderName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnHeaderValue = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.columnHeaderDefinedIn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tabControlX = new System.Windows.Forms.TabControl();
            this.tabPageLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListLayout)).BeginInit();
            this.tabPageImages.SuspendLayout();
            this.tabPageCsvFiles.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeListCsvFiles)).BeginInit();
            this.tabPageUserVars.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).BeginInit();
            this.tabControlX.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabPageLayout
            // 
            this.tabPageLayout.Controls.Add(this.treeListLayout);
            this.tabPageLayout.Location = new System.Drawing.Point(4, 22);
            this.tabPageLayout.Name = "tabPageLayout";
            this.tabPageLayout.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageLayout.Size = new System.Drawing.Size(632, 397);
            this.tabPageLayout.TabIndex = 4;
            this.tabPageLayout.Text = "Layout";
            this.tabPageLayout.UseVisualStyleBackColor = true;
            // 
            // treeListLayout
            // 
            this.treeListLayout.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn7,
            this.treeListColumn8,
            this.treeListColumnLayoutName});
            this.treeListLayout.CustomizationFormBounds = new System.Drawing.Rectangle(470, 410, 216, 178);
            this.treeListLayout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListLayout.Location = new System.Drawing.Point(3, 3);
            this.treeListLayout.Name = "treeListLayout";
            this.treeListLayout.Size = new System.Drawing.Size(626, 391);
            this.treeListLayout.TabIndex = 2;
            // 
            // treeListColumn7
            // 
            this.treeListColumn7.Caption = "Entity";
            this.treeListColumn7.FieldName = "Name";
            this.treeListColumn7.Name = "treeListColumn7";
            this.treeListColumn7.OptionsColumn.AllowEdit = false;
            this.treeListColumn7.Width = 84;
            // 
            // treeListColumn8
            // 
            this.treeListColumn8.FieldName = "Value";
            this.treeListColumn8.Name = "treeListColumn8";
            this.treeListColumn8.Width = 110;
            // 
            // treeListColumnLayoutName
            // 
            this.treeListColumnLayoutName.Caption = "Name";
            this.treeListColumnLayoutName.FieldName = "Name";
            this.treeListColumnLayoutName.Name = "treeListColumnLayoutName";
            this.treeListColumnLayoutName.OptionsColumn.AllowEdit = false;
            this.treeListColumnLayoutName.Visible = true;
            this.treeListColumnLayoutName.VisibleIndex = 0;
            this.treeListColumnLayoutName.Width = 472;
            // 
            // tabPageImages
            // 
            this.tabPageImages.Controls.Add(this.imageResourceView);
            this.tabPageImages.Location = new System.Drawing.Point(4, 22);
            this.tabPageImages.Name = "tabPageImages";
            this.tabPageImages.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageImages.Size = new System.Drawing.Size(632, 397);
            this.tabPageImages.TabIndex = 2;
            this.tabPageImages.Text = "Images";
            this.tabPageImages.UseVisualStyleBackColor = true;
            // 
            // imageResourceView
            // 
            this.imageResourceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageResourceView.Location = new System.Drawing.Point(3, 3);
            this.imageResourceView.Name = "imageResourceView";
            this.imageResourceView.Size = new System.Drawing.Size(626, 391);
            this.imageResourceView.TabIndex = 0;
            // 
            // tabPageCsvFiles
            // 
            this.tabPageCsvFiles.Controls.Add(this.treeListCsvFiles);
            this.tabPageCsvFiles.Location = new System.Drawing.Point(4, 22);
            this.tabPageCsvFiles.Name = "tabPageCsvFiles";
            this.tabPageCsvFiles.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCsvFiles.Size = new System.Drawing.Size(632, 397);
            this.tabPageCsvFiles.TabIndex = 1;
            this.tabPageCsvFiles.Text = "CSV files";
            this.tabPageCsvFiles.UseVisualStyleBackColor = true;
            // 
            // treeListCsvFiles
            // 
            this.treeListCsvFiles.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumnName,
            this.treeListColumnParent});
            this.treeListCsvFiles.CustomizationFormBounds = new System.Drawing.Rectangle(470, 410, 216, 178);
            this.treeListCsvFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeListCsvFiles.Location = new System.Drawing.Point(3, 3);
            this.treeListCsvFiles.Name = "treeListCsvFiles";
            this.treeListCsvFiles.Size = new System.Drawing.Size(626, 391);
            this.treeListCsvFiles.TabIndex = 1;
            // 
            // treeListColumnName
            // 
            this.treeListColumnName.FieldName = "Name";
            this.treeListColumnName.Name = "treeListColumnName";
            this.treeListColumnName.Visible = true;
            this.treeListColumnName.VisibleIndex = 0;
            this.treeListColumnName.Width = 384;
            // 
            // treeListColumnParent
            // 
            this.treeListColumnParent.Caption = "Assigned To";
            this.treeListColumnParent.FieldName = "AboutParent";
            this.treeListColumnParent.Name = "treeListColumnParent";
            this.treeListColumnParent.OptionsColumn.AllowEdit = false;
            this.treeListColumnParent.Visible = true;
            this.treeListColumnParent.VisibleIndex = 1;
            this.treeListColumnParent.Width = 123;
            // 
            // tabPageUserVars
            // 
            this.tabPageUserVars.Controls.Add(this.listViewVariables);
            this.tabPageUserVars.Location = new System.Drawing.Point(4, 22);
            this.tabPageUserVars.Name = "tabPageUserVars";
            this.tabPageUserVars.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageUserVars.Size = new System.Drawing.Size(632, 397);
            this.tabPageUserVars.TabIndex = 0;
            this.tabPageUserVars.Text = "Variables";
            this.tabPageUserVars.UseVisualStyleBackColor = true;
            // 
            // listViewVariables
            // 
            this.listViewVariables.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.columnHeaderName,
            this.columnHeaderValue,
            this.columnHeaderDefinedIn});
            this.listViewVariables.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listViewVariables.Location = new System.Drawing.Point(3, 3);
            this.listViewVariables.Name = "listViewVariables";
            this.listViewVariables.Size = new System.Drawing.Size(626, 391);
            this.listViewVariables.TabIndex = 0;
            // 
            // columnHeaderName
            // 
            this.columnHeaderName.FieldName = "Name";
            this.columnHeaderName.Name = "columnHeaderName";
            this.columnHeaderName.OptionsColumn.AllowEdit = false;
            this.columnHeaderName.Visible = true;
            this.columnHeaderName.VisibleIndex = 0;
            this.columnHeaderName.Width = 84;
            // 
            // columnHeaderValue
            // 
            this.columnHeaderValue.FieldName = "Value";
            this.columnHeaderValue.Name = "columnHeaderValue";
            this.columnHeaderValue.Visible = true;
            this.columnHeaderValue.VisibleIndex = 1;
            this.columnHeaderValue.Width = 110;
            // 
            // columnHeaderDefinedIn
            // 
            this.columnHeaderDefinedIn.Caption = "Defined In";
            this.columnHeaderDefinedIn.FieldName = "AboutParent";
            this.columnHeaderDefinedIn.Name = "columnHeaderDefinedIn";
            this.columnHeaderDefinedIn.OptionsColumn.AllowEdit = false;
            this.columnHeaderDefinedIn.Visible = true;
            this.columnHeaderDefinedIn.VisibleIndex = 2;
            this.columnHeaderDefinedIn.Width = 423;
            // 
            // tabControlX
            // 
            this.tabControlX.Controls.Add(this.tabPageImages);
            this.tabControlX.Controls.Add(this.tabPageLayout);
            this.tabControlX.Controls.Add(this.tabPageUserVars);
            this.tabControlX.Controls.Add(this.tabPageCsvFiles);
            this.tabControlX.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlX.Location = new System.Drawing.Point(0, 0);
            this.tabControlX.Name = "tabControlX";
            this.tabControlX.SelectedIndex = 0;
            this.tabControlX.Size = new System.Drawing.Size(640, 423);
            this.tabControlX.TabIndex = 0;
            // 
            // ScenarioResourcesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(640, 423);
            this.Controls.Add(this.tabControlX);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScenarioResourcesForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scenario Resources";
            this.tabPageLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListLayout)).EndInit();
            this.tabPageImages.ResumeLayout(false);
            this.tabPageCsvFiles.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeListCsvFiles)).EndInit();
            this.tabPageUserVars.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listViewVariables)).EndInit();
            this.tabControlX.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabPage tabPageLayout;
        private System.Windows.Forms.TabPage tabPageImages;
        private System.Windows.Forms.TabPage tabPageCsvFiles;
        private System.Windows.Forms.TabPage tabPageUserVars;
        private DevExpress.XtraTreeList.TreeList listViewVariables;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnHeaderName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnHeaderValue;
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnHeaderDefinedIn;
        private System.Windows.Forms.TabControl tabControlX;
        private DevExpress.XtraTreeList.TreeList treeListCsvFiles;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnParent;
        private DevExpress.XtraTreeList.TreeList treeListLayout;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn7;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn8;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumnLayoutName;
        private UI.ImageResourceControl imageResourceView;

    }
}
