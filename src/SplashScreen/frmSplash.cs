using System.Windows.Forms;

namespace SplashScreen
{
    /// <summary>
    /// The start-up splash: a borderless window in the middle of the screen with the program's
    /// name and version, shown while the main window is being built.
    /// </summary>
    public partial class frmSplash : Form
    {
        public frmSplash()
        {
            InitializeComponent();

            labelProduct.Text = Application.ProductName;
            labelVersion.Text = "Version " + Application.ProductVersion;
            pictureBoxLogo.Image = ScenarioBuilder.Properties.Resources.Builder7.ToBitmap();
        }
    }
}
