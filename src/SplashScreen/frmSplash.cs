using System.Windows.Forms;

namespace SplashScreen
{
    /// <summary>
    /// The start-up splash window. mainForm only declares a field of this type (m_splash); nothing
    /// creates or shows one.
    /// </summary>
    public class frmSplash : Form
    {
    }
}
