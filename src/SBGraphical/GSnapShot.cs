using System.Windows.Forms;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// A floating tool window of the graphical view, placed by its opener. Every diagram keeps
    /// one from its last rebuild (frmSnapShot); SBGSubTabForm is the one showing a nested diagram.
    /// </summary>
    public class GSnapShot : Form
    {
        public GSnapShot()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // GSnapShot
            // 
            this.ClientSize = new System.Drawing.Size(420, 340);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "GSnapShot";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.ResumeLayout(false);
        }
    }
}
