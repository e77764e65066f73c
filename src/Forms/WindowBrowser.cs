using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// Lists the visible windows with a title. The window picked becomes the last window used
    /// (the "Set the last window" button copies it) and, when the browser was opened from a
    /// step's window property, fills its class name and window title.
    /// </summary>
    public partial class WindowBrowser : XtraForm
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll")]
        private static extern bool IsWindowVisible(IntPtr hWnd);

        private CommandMembersInChildNode m_windowNode;

        public WindowBrowser()
        {
            InitializeComponent();
            this.Icon = ScenarioBuilder.Properties.Resources.Builder7;
        }

        /// <summary>
        /// windowNode: the "window" element of a step, with its classname and windowsname members.
        /// </summary>
        public WindowBrowser(CommandMembersInChildNode windowNode)
            : this()
        {
            m_windowNode = windowNode;
        }

        private void WindowBrowser_Load(object sender, EventArgs e)
        {
            FillWindows();
        }

        /// <summary>
        /// One row per visible window that has a title: its title and its class.
        /// </summary>
        private void FillWindows()
        {
            listWindows.BeginUpdate();
            listWindows.Items.Clear();
            EnumWindows(delegate(IntPtr hWnd, IntPtr lParam)
            {
                StringBuilder title = new StringBuilder(512);
                StringBuilder className = new StringBuilder(256);
                if (IsWindowVisible(hWnd) && GetWindowText(hWnd, title, title.Capacity) > 0 && hWnd != Handle)
                {
                    GetClassName(hWnd, className, className.Capacity);
                    listWindows.Items.Add(new ListViewItem(new string[] { title.ToString(), className.ToString() }));
                }
                return true;
            }, IntPtr.Zero);
            listWindows.EndUpdate();
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            FillWindows();
        }

        private void listWindows_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnOk.Enabled = listWindows.SelectedItems.Count > 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (listWindows.SelectedItems.Count == 0)
            {
                return;
            }
            ListViewItem window = listWindows.SelectedItems[0];
            BaseWindowCommand.s_lastWindowsname = window.SubItems[0].Text;
            BaseWindowCommand.s_lastClassname = window.SubItems[1].Text;
            if (m_windowNode != null)
            {
                m_windowNode.Get("classname").SetValue(BaseWindowCommand.s_lastClassname, true);
                m_windowNode.Get("windowsname").SetValue(BaseWindowCommand.s_lastWindowsname, true);
                Singleton.s_singleton.GetPropertyGridControl().RedrawGrid();
            }
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
