using System;
using System.IO;
using System.Windows.Forms;
using ScenarioBuilder.Forms.HTML;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// The help popup of a component step ("?" button): shows an HTML page next to the cursor and
    /// closes as soon as another window is activated. The page is drawn as formatted text, as
    /// the action help is.
    /// </summary>
    public class HTMLToolTip : Form
    {
        private System.Windows.Forms.RichTextBox htmlBox;
        private string m_html = "";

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
            // A page that is not installed leaves the popup empty, as the browser it replaces did.
            m_html = File.Exists(path) ? File.ReadAllText(path) : "";
        }

        /// <summary>
        /// The page is drawn once the box exists.
        /// </summary>
        private void HTMLToolTip_Load(object sender, EventArgs e)
        {
            HtmlDisplay.ShowHtml(this.htmlBox, m_html);
        }

        private void HTMLToolTip_Deactivate(object sender, EventArgs e)
        {
            this.Close();
        }

        private void InitializeComponent()
        {
            this.htmlBox = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // htmlBox
            // 
            this.htmlBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlBox.Name = "htmlBox";
            this.htmlBox.ReadOnly = true;
            this.htmlBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.htmlBox.BackColor = System.Drawing.Color.White;
            this.htmlBox.TabIndex = 0;
            // 
            // HTMLToolTip
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.htmlBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "HTMLToolTip";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Deactivate += new System.EventHandler(this.HTMLToolTip_Deactivate);
            this.Load += new System.EventHandler(this.HTMLToolTip_Load);
            this.ResumeLayout(false);
        }
    }
}
