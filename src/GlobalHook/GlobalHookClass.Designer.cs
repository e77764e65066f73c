namespace GlobalHook
{
    partial class GlobalHookClass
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
            this.toolStripRecorder = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRecord = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPause = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonStop = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonCapture = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPlayAll = new System.Windows.Forms.ToolStripButton();
            this.toolStripDropDownButtonAddStep = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemTypeVariable = new System.Windows.Forms.ToolStripMenuItem();
            this.panelRecordingArea = new System.Windows.Forms.Panel();
            this.labelRecordingArea = new System.Windows.Forms.Label();
            this.statusStripRecorder = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabelState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelLastStep = new System.Windows.Forms.ToolStripStatusLabel();
            this.timerClick = new System.Windows.Forms.Timer(this.components);
            this.toolStripRecorder.SuspendLayout();
            this.panelRecordingArea.SuspendLayout();
            this.statusStripRecorder.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripRecorder
            // 
            this.toolStripRecorder.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripRecorder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRecord,
            this.toolStripButtonPause,
            this.toolStripButtonStop,
            this.toolStripSeparator1,
            this.toolStripButtonCapture,
            this.toolStripButtonPlayAll,
            this.toolStripDropDownButtonAddStep});
            this.toolStripRecorder.Location = new System.Drawing.Point(0, 0);
            this.toolStripRecorder.Name = "toolStripRecorder";
            this.toolStripRecorder.Size = new System.Drawing.Size(484, 25);
            this.toolStripRecorder.TabIndex = 0;
            // 
            // toolStripButtonRecord
            // 
            this.toolStripButtonRecord.ImageKey = "recorder.png";
            this.toolStripButtonRecord.Name = "toolStripButtonRecord";
            this.toolStripButtonRecord.Size = new System.Drawing.Size(64, 22);
            this.toolStripButtonRecord.Text = "Record";
            this.toolStripButtonRecord.Click += new System.EventHandler(this.toolStripButtonRecord_Click);
            // 
            // toolStripButtonPause
            // 
            this.toolStripButtonPause.ImageKey = "pause.png";
            this.toolStripButtonPause.Name = "toolStripButtonPause";
            this.toolStripButtonPause.Size = new System.Drawing.Size(58, 22);
            this.toolStripButtonPause.Text = "Pause";
            this.toolStripButtonPause.Click += new System.EventHandler(this.toolStripButtonPause_Click);
            // 
            // toolStripButtonStop
            // 
            this.toolStripButtonStop.ImageKey = "stop.png";
            this.toolStripButtonStop.Name = "toolStripButtonStop";
            this.toolStripButtonStop.Size = new System.Drawing.Size(51, 22);
            this.toolStripButtonStop.Text = "Stop";
            this.toolStripButtonStop.Click += new System.EventHandler(this.toolStripButtonStop_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonCapture
            // 
            this.toolStripButtonCapture.ImageKey = "camera.png";
            this.toolStripButtonCapture.Name = "toolStripButtonCapture";
            this.toolStripButtonCapture.Size = new System.Drawing.Size(100, 22);
            this.toolStripButtonCapture.Text = "Capture Image";
            this.toolStripButtonCapture.Click += new System.EventHandler(this.toolStripButtonCapture_Click);
            // 
            // toolStripButtonPlayAll
            // 
            this.toolStripButtonPlayAll.ImageKey = "play.png";
            this.toolStripButtonPlayAll.Name = "toolStripButtonPlayAll";
            this.toolStripButtonPlayAll.Size = new System.Drawing.Size(66, 22);
            this.toolStripButtonPlayAll.Text = "Play All";
            this.toolStripButtonPlayAll.Click += new System.EventHandler(this.toolStripButtonPlayAll_Click);
            // 
            // toolStripDropDownButtonAddStep
            // 
            this.toolStripDropDownButtonAddStep.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTypeVariable});
            this.toolStripDropDownButtonAddStep.ImageKey = "new.png";
            this.toolStripDropDownButtonAddStep.Name = "toolStripDropDownButtonAddStep";
            this.toolStripDropDownButtonAddStep.Size = new System.Drawing.Size(82, 22);
            this.toolStripDropDownButtonAddStep.Text = "Add Step";
            // 
            // toolStripMenuItemTypeVariable
            // 
            this.toolStripMenuItemTypeVariable.Name = "toolStripMenuItemTypeVariable";
            this.toolStripMenuItemTypeVariable.Size = new System.Drawing.Size(152, 22);
            this.toolStripMenuItemTypeVariable.Text = "Type Variable";
            this.toolStripMenuItemTypeVariable.Click += new System.EventHandler(this.toolStripMenuItemTypeVariable_Click);
            // 
            // panelRecordingArea
            // 
            this.panelRecordingArea.BackColor = System.Drawing.SystemColors.Window;
            this.panelRecordingArea.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelRecordingArea.Controls.Add(this.labelRecordingArea);
            this.panelRecordingArea.Cursor = System.Windows.Forms.Cursors.Cross;
            this.panelRecordingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelRecordingArea.Location = new System.Drawing.Point(0, 25);
            this.panelRecordingArea.Name = "panelRecordingArea";
            this.panelRecordingArea.Size = new System.Drawing.Size(484, 173);
            this.panelRecordingArea.TabIndex = 1;
            // 
            // labelRecordingArea
            // 
            this.labelRecordingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelRecordingArea.ForeColor = System.Drawing.SystemColors.GrayText;
            this.labelRecordingArea.Location = new System.Drawing.Point(0, 0);
            this.labelRecordingArea.Name = "labelRecordingArea";
            this.labelRecordingArea.Size = new System.Drawing.Size(480, 169);
            this.labelRecordingArea.TabIndex = 0;
            this.labelRecordingArea.Text = "Recording area: the clicks and keys made here become steps of the scenario.";
            this.labelRecordingArea.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusStripRecorder
            // 
            this.statusStripRecorder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelState,
            this.toolStripStatusLabelLastStep});
            this.statusStripRecorder.Location = new System.Drawing.Point(0, 198);
            this.statusStripRecorder.Name = "statusStripRecorder";
            this.statusStripRecorder.Size = new System.Drawing.Size(484, 22);
            this.statusStripRecorder.SizingGrip = false;
            this.statusStripRecorder.TabIndex = 2;
            // 
            // toolStripStatusLabelState
            // 
            this.toolStripStatusLabelState.Name = "toolStripStatusLabelState";
            this.toolStripStatusLabelState.Size = new System.Drawing.Size(80, 17);
            // 
            // toolStripStatusLabelLastStep
            // 
            this.toolStripStatusLabelLastStep.Name = "toolStripStatusLabelLastStep";
            this.toolStripStatusLabelLastStep.Size = new System.Drawing.Size(389, 17);
            this.toolStripStatusLabelLastStep.Spring = true;
            this.toolStripStatusLabelLastStep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerClick
            // 
            this.timerClick.Tick += new System.EventHandler(this.timerClick_Tick);
            // 
            // GlobalHookClass
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 220);
            this.Controls.Add(this.panelRecordingArea);
            this.Controls.Add(this.statusStripRecorder);
            this.Controls.Add(this.toolStripRecorder);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GlobalHookClass";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Scenario Recorder";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.GlobalHookClass_FormClosed);
            this.Load += new System.EventHandler(this.GlobalHookClass_Load);
            this.toolStripRecorder.ResumeLayout(false);
            this.toolStripRecorder.PerformLayout();
            this.panelRecordingArea.ResumeLayout(false);
            this.statusStripRecorder.ResumeLayout(false);
            this.statusStripRecorder.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip toolStripRecorder;
        private System.Windows.Forms.ToolStripButton toolStripButtonRecord;
        private System.Windows.Forms.ToolStripButton toolStripButtonPause;
        private System.Windows.Forms.ToolStripButton toolStripButtonStop;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonCapture;
        private System.Windows.Forms.ToolStripButton toolStripButtonPlayAll;
        private System.Windows.Forms.ToolStripDropDownButton toolStripDropDownButtonAddStep;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemTypeVariable;
        private System.Windows.Forms.Panel panelRecordingArea;
        private System.Windows.Forms.Label labelRecordingArea;
        private System.Windows.Forms.StatusStrip statusStripRecorder;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelState;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabelLastStep;
        private System.Windows.Forms.Timer timerClick;
    }
}
