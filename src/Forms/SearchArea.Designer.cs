namespace ScenarioBuilder.Forms
{
    partial class SearchArea
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Timer timer1;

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
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // SearchArea
            // 
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(16, 16);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "SearchArea";
            this.Opacity = 0.2;
            this.ShowInTaskbar = false;
            this.Text = "SearchArea";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SearchArea_FormClosing);
            this.Load += new System.EventHandler(this.SearchArea_Load);
            this.Shown += new System.EventHandler(this.SearchArea_Shown);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.SearchArea_Paint);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.SearchArea_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.SearchArea_MouseUp);
            this.ResumeLayout(false);
        }
    }
}
