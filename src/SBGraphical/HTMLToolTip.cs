using System;
using System.IO;
using System.Windows.Forms;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// The help popup of a component step ("?" button): shows an HTML page next to the cursor and
    /// closes as soon as another window is activated.
    /// </summary>
    public class HTMLToolTip : Form
    {
        private System.Windows.Forms.WebBrowser webBrowser;

        public HTMLToolTip()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the page; the name is taken relative to the install folder, with or without a
        /// leading separator.
        /// </summary>
        public void LoadHTML(string file)
        {
            string path = Path.Combine(FileManager.s_initialCurrentPath,
                file.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
            this.webBrowser.Url = new Uri(path);
        }

        private void HTMLToolTip_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.TabIndex = 0;
            // 
            // HTMLToolTip
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.webBrowser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "HTMLToolTip";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.HTMLToolTip_Deactivate);
            this.ResumeLayout(false);
        }
    }
}
