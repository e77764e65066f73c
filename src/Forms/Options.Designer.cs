namespace ScenarioBuilder.Forms
{
    partial class Options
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
            this.groupGeneral = new DevExpress.XtraEditors.GroupControl();
            this.labelProjectFolder = new DevExpress.XtraEditors.LabelControl();
            this.textProjectFolder = new DevExpress.XtraEditors.TextEdit();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.labelLogLevel = new DevExpress.XtraEditors.LabelControl();
            this.comboLogLevel = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelServer = new DevExpress.XtraEditors.LabelControl();
            this.textServer = new DevExpress.XtraEditors.TextEdit();
            this.groupHotkeys = new DevExpress.XtraEditors.GroupControl();
            this.listHotkeys = new DevExpress.XtraEditors.ListBoxControl();
            this.labelKeys = new DevExpress.XtraEditors.LabelControl();
            this.comboKey1 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboKey2 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.comboKey3 = new DevExpress.XtraEditors.ComboBoxEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupGeneral)).BeginInit();
            this.groupGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textProjectFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLogLevel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.textServer.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotkeys)).BeginInit();
            this.groupHotkeys.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listHotkeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey2.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey3.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // groupGeneral
            // 
            this.groupGeneral.Controls.Add(this.labelProjectFolder);
            this.groupGeneral.Controls.Add(this.textProjectFolder);
            this.groupGeneral.Controls.Add(this.btnBrowse);
            this.groupGeneral.Controls.Add(this.labelLogLevel);
            this.groupGeneral.Controls.Add(this.comboLogLevel);
            this.groupGeneral.Controls.Add(this.labelServer);
            this.groupGeneral.Controls.Add(this.textServer);
            this.groupGeneral.Location = new System.Drawing.Point(12, 12);
            this.groupGeneral.Name = "groupGeneral";
            this.groupGeneral.Size = new System.Drawing.Size(400, 112);
            this.groupGeneral.TabIndex = 0;
            this.groupGeneral.Text = "General";
            // 
            // labelProjectFolder
            // 
            this.labelProjectFolder.Location = new System.Drawing.Point(10, 29);
            this.labelProjectFolder.Name = "labelProjectFolder";
            this.labelProjectFolder.Size = new System.Drawing.Size(80, 13);
            this.labelProjectFolder.TabIndex = 0;
            this.labelProjectFolder.Text = "Projects folder:";
            // 
            // textProjectFolder
            // 
            this.textProjectFolder.Location = new System.Drawing.Point(100, 26);
            this.textProjectFolder.Name = "textProjectFolder";
            this.textProjectFolder.Size = new System.Drawing.Size(252, 20);
            this.textProjectFolder.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(358, 25);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(32, 22);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "...";
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // labelLogLevel
            // 
            this.labelLogLevel.Location = new System.Drawing.Point(10, 55);
            this.labelLogLevel.Name = "labelLogLevel";
            this.labelLogLevel.Size = new System.Drawing.Size(80, 13);
            this.labelLogLevel.TabIndex = 3;
            this.labelLogLevel.Text = "Player log level:";
            // 
            // comboLogLevel
            // 
            this.comboLogLevel.Location = new System.Drawing.Point(100, 52);
            this.comboLogLevel.Name = "comboLogLevel";
            this.comboLogLevel.Size = new System.Drawing.Size(120, 20);
            this.comboLogLevel.TabIndex = 4;
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(10, 81);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(80, 13);
            this.labelServer.TabIndex = 5;
            this.labelServer.Text = "Server:";
            // 
            // textServer
            // 
            this.textServer.Location = new System.Drawing.Point(100, 78);
            this.textServer.Name = "textServer";
            this.textServer.Size = new System.Drawing.Size(290, 20);
            this.textServer.TabIndex = 6;
            // 
            // groupHotkeys
            // 
            this.groupHotkeys.Controls.Add(this.listHotkeys);
            this.groupHotkeys.Controls.Add(this.labelKeys);
            this.groupHotkeys.Controls.Add(this.comboKey1);
            this.groupHotkeys.Controls.Add(this.comboKey2);
            this.groupHotkeys.Controls.Add(this.comboKey3);
            this.groupHotkeys.Location = new System.Drawing.Point(12, 132);
            this.groupHotkeys.Name = "groupHotkeys";
            this.groupHotkeys.Size = new System.Drawing.Size(400, 150);
            this.groupHotkeys.TabIndex = 1;
            this.groupHotkeys.Text = "Hot keys";
            // 
            // listHotkeys
            // 
            this.listHotkeys.Location = new System.Drawing.Point(10, 26);
            this.listHotkeys.Name = "listHotkeys";
            this.listHotkeys.Size = new System.Drawing.Size(180, 114);
            this.listHotkeys.TabIndex = 0;
            this.listHotkeys.SelectedIndexChanged += new System.EventHandler(this.listHotkeys_SelectedIndexChanged);
            // 
            // labelKeys
            // 
            this.labelKeys.Location = new System.Drawing.Point(200, 29);
            this.labelKeys.Name = "labelKeys";
            this.labelKeys.Size = new System.Drawing.Size(100, 13);
            this.labelKeys.TabIndex = 1;
            this.labelKeys.Text = "Key combination:";
            // 
            // comboKey1
            // 
            this.comboKey1.Location = new System.Drawing.Point(200, 48);
            this.comboKey1.Name = "comboKey1";
            this.comboKey1.Size = new System.Drawing.Size(190, 20);
            this.comboKey1.TabIndex = 2;
            this.comboKey1.TextChanged += new System.EventHandler(this.comboKey_TextChanged);
            // 
            // comboKey2
            // 
            this.comboKey2.Location = new System.Drawing.Point(200, 74);
            this.comboKey2.Name = "comboKey2";
            this.comboKey2.Size = new System.Drawing.Size(190, 20);
            this.comboKey2.TabIndex = 3;
            this.comboKey2.TextChanged += new System.EventHandler(this.comboKey_TextChanged);
            // 
            // comboKey3
            // 
            this.comboKey3.Location = new System.Drawing.Point(200, 100);
            this.comboKey3.Name = "comboKey3";
            this.comboKey3.Size = new System.Drawing.Size(190, 20);
            this.comboKey3.TabIndex = 4;
            this.comboKey3.TextChanged += new System.EventHandler(this.comboKey_TextChanged);
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(256, 292);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 292);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            // 
            // Options
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 327);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.groupHotkeys);
            this.Controls.Add(this.groupGeneral);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Options";
            this.ShowInTaskbar = false;
            this.Text = "Options";
            ((System.ComponentModel.ISupportInitialize)(this.groupGeneral)).EndInit();
            this.groupGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textProjectFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboLogLevel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.textServer.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupHotkeys)).EndInit();
            this.groupHotkeys.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listHotkeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey2.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboKey3.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupGeneral;
        private DevExpress.XtraEditors.LabelControl labelProjectFolder;
        private DevExpress.XtraEditors.TextEdit textProjectFolder;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraEditors.LabelControl labelLogLevel;
        private DevExpress.XtraEditors.ComboBoxEdit comboLogLevel;
        private DevExpress.XtraEditors.LabelControl labelServer;
        private DevExpress.XtraEditors.TextEdit textServer;
        private DevExpress.XtraEditors.GroupControl groupHotkeys;
        private DevExpress.XtraEditors.ListBoxControl listHotkeys;
        private DevExpress.XtraEditors.LabelControl labelKeys;
        private DevExpress.XtraEditors.ComboBoxEdit comboKey1;
        private DevExpress.XtraEditors.ComboBoxEdit comboKey2;
        private DevExpress.XtraEditors.ComboBoxEdit comboKey3;
        private DevExpress.XtraEditors.SimpleButton btnOk;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
    }
}
