namespace ScenarioBuilder.Forms
{
    partial class ComponentManager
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComponentManager));
            this.treeComponents = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn1 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn3 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn4 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.repositoryItemCheckEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.repositoryItemImageEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemImageEdit();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.btnExport = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnCopy = new DevExpress.XtraEditors.SimpleButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.radioButtonComp = new System.Windows.Forms.RadioButton();
            this.radioButtonScen = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.importButton = new DevExpress.XtraEditors.SimpleButton();
            this.buttonConvert = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.treeComponents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeComponents
            // 
            this.treeComponents.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.treeComponents.Appearance.FocusedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.FocusedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.FocusedRow.ForeColor = System.Drawing.Color.Black;
            this.treeComponents.Appearance.FocusedRow.Options.UseBackColor = true;
            this.treeComponents.Appearance.FocusedRow.Options.UseForeColor = true;
            this.treeComponents.Appearance.HideSelectionRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.HideSelectionRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.HideSelectionRow.ForeColor = System.Drawing.Color.Black;
            this.treeComponents.Appearance.HideSelectionRow.Options.UseBackColor = true;
            this.treeComponents.Appearance.HideSelectionRow.Options.UseForeColor = true;
            this.treeComponents.Appearance.Row.ForeColor = System.Drawing.Color.Black;
            this.treeComponents.Appearance.Row.Options.UseForeColor = true;
            this.treeComponents.Appearance.SelectedRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.SelectedRow.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(14)))));
            this.treeComponents.Appearance.SelectedRow.ForeColor = System.Drawing.Color.Black;
            this.treeComponents.Appearance.SelectedRow.Options.UseBackColor = true;
            this.treeComponents.Appearance.SelectedRow.Options.UseForeColor = true;
            this.treeComponents.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn1,
            this.treeListColumn3,
            this.treeListColumn4});
            this.treeComponents.CustomizationFormBounds = new System.Drawing.Rectangle(1064, 340, 216, 171);
            this.treeComponents.Location = new System.Drawing.Point(0, 39);
            this.treeComponents.LookAndFeel.SkinName = "Money Twins";
            this.treeComponents.Name = "treeComponents";
            this.treeComponents.OptionsBehavior.PopulateServiceColumns = true;
            this.treeComponents.OptionsView.ShowIndicator = false;
            this.treeComponents.OptionsView.ShowRoot = false;
            this.treeComponents.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemCheckEdit1,
            this.repositoryItemImageEdit1});
            this.treeComponents.Size = new System.Drawing.Size(532, 189);
            this.treeComponents.StateImageList = this.imageList1;
            this.treeComponents.TabIndex = 2;
            // 
            // treeListColumn1
            // 
            this.treeListColumn1.FieldName = "Select";
            this.treeListColumn1.Name = "treeListColumn1";
            this.treeListColumn1.Visible = true;
            this.treeListColumn1.VisibleIndex = 0;
            this.treeListColumn1.Width = 74;
            // 
            // treeListColumn3
            // 
            this.treeListColumn3.Caption = "Scenario/Component Name";
            this.treeListColumn3.FieldName = "Scenario/Component Name";
            this.treeListColumn3.Name = "treeListColumn3";
            this.treeListColumn3.OptionsColumn.AllowEdit = false;
            this.treeListColumn3.OptionsColumn.AllowFocus = false;
            this.treeListColumn3.OptionsColumn.ReadOnly = true;
            this.treeListColumn3.Visible = true;
            this.treeListColumn3.VisibleIndex = 1;
            this.treeListColumn3.Width = 154;
            // 
            // treeListColumn4
            // 
            this.treeListColumn4.Caption = "Description";
            this.treeListColumn4.FieldName = "Description";
            this.treeListColumn4.Name = "treeListColumn4";
            this.treeListColumn4.OptionsColumn.AllowEdit = false;
            this.treeListColumn4.OptionsColumn.AllowFocus = false;
            this.treeListColumn4.OptionsColumn.ReadOnly = true;
            this.treeListColumn4.Visible = true;
            this.treeListColumn4.VisibleIndex = 2;
            this.treeListColumn4.Width = 204;
            // 
            // repositoryItemCheckEdit1
            // 
            this.repositoryItemCheckEdit1.AutoHeight = false;
            this.repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            this.repositoryItemCheckEdit1.PictureChecked = ((System.Drawing.Image)(resources.GetObject("repositoryItemCheckEdit1.PictureChecked")));
            // 
            // repositoryItemImageEdit1
            // 
            this.repositoryItemImageEdit1.AutoHeight = false;
            this.repositoryItemImageEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)((DevExpress.XtraEditors.Controls.ButtonPredefines.Delete | DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)
                        | DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)))});
            this.repositoryItemImageEdit1.Name = "repositoryItemImageEdit1";
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // btnExport
            // 
            this.btnExport.Location = new System.Drawing.Point(12, 271);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(79, 23);
            this.btnExport.TabIndex = 43;
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(441, 271);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(79, 23);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Text = "Close";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(267, 271);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(79, 23);
            this.btnDelete.TabIndex = 45;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnCopy
            // 
            this.btnCopy.Location = new System.Drawing.Point(182, 271);
            this.btnCopy.Name = "btnCopy";
            this.btnCopy.Size = new System.Drawing.Size(79, 23);
            this.btnCopy.TabIndex = 46;
            this.btnCopy.Text = "Copy";
            this.btnCopy.Click += new System.EventHandler(this.btnCopy_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.radioButtonComp);
            this.panel1.Controls.Add(this.radioButtonScen);
            this.panel1.Location = new System.Drawing.Point(188, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(189, 30);
            this.panel1.TabIndex = 47;
            // 
            // radioButtonComp
            // 
            this.radioButtonComp.AutoSize = true;
            this.radioButtonComp.Location = new System.Drawing.Point(87, 7);
            this.radioButtonComp.Name = "radioButtonComp";
            this.radioButtonComp.Size = new System.Drawing.Size(85, 17);
            this.radioButtonComp.TabIndex = 1;
            this.radioButtonComp.TabStop = true;
            this.radioButtonComp.Text = "Components";
            this.radioButtonComp.UseVisualStyleBackColor = true;
            this.radioButtonComp.CheckedChanged += new System.EventHandler(this.radioButtonComp_CheckedChanged);
            // 
            // radioButtonScen
            // 
            this.radioButtonScen.AutoSize = true;
            this.radioButtonScen.Location = new System.Drawing.Point(8, 6);
            this.radioButtonScen.Name = "radioButtonScen";
            this.radioButtonScen.Size = new System.Drawing.Size(71, 17);
            this.radioButtonScen.TabIndex = 0;
            this.radioButtonScen.TabStop = true;
            this.radioButtonScen.Text = "Scenarios";
            this.radioButtonScen.UseVisualStyleBackColor = true;
            this.radioButtonScen.CheckedChanged += new System.EventHandler(this.radioButtonScen_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(2, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(178, 13);
            this.label1.TabIndex = 48;
            this.label1.Text = "Select your Scenarios/Components:";
            // 
            // importButton
            // 
            this.importButton.Location = new System.Drawing.Point(97, 271);
            this.importButton.Name = "importButton";
            this.importButton.Size = new System.Drawing.Size(79, 23);
            this.importButton.TabIndex = 49;
            this.importButton.Text = "Import";
            this.importButton.Click += new System.EventHandler(this.importButton_Click);
            // 
            // buttonConvert
            // 
            this.buttonConvert.Enabled = false;
            this.buttonConvert.Location = new System.Drawing.Point(352, 271);
            this.buttonConvert.Name = "buttonConvert";
            this.buttonConvert.Size = new System.Drawing.Size(79, 23);
            this.buttonConvert.TabIndex = 50;
            this.buttonConvert.Text = "Convert";
            this.buttonConvert.ToolTip = "Create Script from component";
            this.buttonConvert.Click += new System.EventHandler(this.buttonConvert_Click);
            // 
            // ComponentManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 306);
            this.Controls.Add(this.buttonConvert);
            this.Controls.Add(this.importButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnCopy);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnExport);
            this.Controls.Add(this.treeComponents);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.LookAndFeel.SkinName = "Money Twins";
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ComponentManager";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scenarios/Components Manager";
            this.Load += new System.EventHandler(this.ComponentManager_Load);
            ((System.ComponentModel.ISupportInitialize)(this.treeComponents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemImageEdit1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraTreeList.TreeList treeComponents;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn3;
        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn4;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageEdit repositoryItemImageEdit1;
        private DevExpress.XtraEditors.SimpleButton btnExport;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private System.Windows.Forms.ImageList imageList1;
        private DevExpress.XtraEditors.SimpleButton btnDelete;
        private DevExpress.XtraEditors.SimpleButton btnCopy;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.RadioButton radioButtonComp;
        private System.Windows.Forms.RadioButton radioButtonScen;
        private System.Windows.Forms.Label label1;
        private DevExpress.XtraEditors.SimpleButton importButton;
        private DevExpress.XtraEditors.SimpleButton buttonConvert;
    }
}
