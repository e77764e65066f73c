namespace ScenarioBuilder.Forms
{
    partial class Screenshot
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
            this.timerCapture = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timerCapture
            // 
            this.timerCapture.Interval = 500;
            this.timerCapture.Tick += new System.EventHandler(this.timerCapture_Tick);
            // 
            // Screenshot
            // 
            this.ClientSize = new System.Drawing.Size(160, 160);
            this.ControlBox = false;
            this.Cursor = System.Windows.Forms.Cursors.Cross;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.KeyPreview = true;
            this.Name = "Screenshot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Screenshot";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Screenshot_FormClosed);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Screenshot_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Screenshot_KeyDown);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Screenshot_MouseDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Screenshot_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Screenshot_MouseUp);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Timer timerCapture;
    }
}
