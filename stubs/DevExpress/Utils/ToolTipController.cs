// Stand-in for DevExpress (DevExpress.Utils), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>The object a tool tip is shown for and its text.</summary>
    public partial class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        public object Object { get; set; }

        public string Text { get; set; }
    }

    /// <summary>Asks the handler which object is under the mouse and what tip it has.</summary>
    public partial class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point controlMousePosition)
        {
            SelectedControl = control;
            ControlMousePosition = controlMousePosition;
        }

        public Control SelectedControl { get; }

        public Point ControlMousePosition { get; }

        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>
    /// Shows tool tips over its client controls: when the mouse rests on a client, GetActiveObjectInfo
    /// is raised and the text of the info the handler returns is shown; a new object under the mouse
    /// gives a new tip.
    /// </summary>
    public partial class ToolTipController : Component
    {
        private readonly ToolTip m_toolTip = new ToolTip();
        private readonly Timer m_timer = new Timer();
        private Control m_control;
        private Point m_position;
        private object m_shownObject;

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public ToolTipController()
        {
            m_timer.Interval = 500;
            m_timer.Tick += Timer_Tick;
        }

        public ToolTipController(IContainer container) : this()
        {
            container.Add(this);
        }

        /// <summary>Starts showing tips over the given control.</summary>
        public void AddClientControl(Control control)
        {
            control.MouseMove += Client_MouseMove;
            control.MouseLeave += Client_MouseLeave;
            control.MouseDown += Client_MouseLeave;
        }

        private void Client_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_control == sender && m_position == e.Location)
            {
                return;
            }
            m_control = (Control)sender;
            m_position = e.Location;
            m_timer.Stop();
            m_timer.Start();
            if (m_shownObject != null)
            {
                // The tip stays while the mouse is still over the same object.
                ToolTipControlInfo info = QueryInfo();
                if (info == null || !Equals(info.Object, m_shownObject))
                {
                    HideHint();
                }
            }
        }

        private void Client_MouseLeave(object sender, EventArgs e)
        {
            m_timer.Stop();
            HideHint();
        }

        private void Timer_Tick(object sender, EventArgs e)
        {
            m_timer.Stop();
            if (m_control == null || m_control.IsDisposed || m_shownObject != null)
            {
                return;
            }
            ToolTipControlInfo info = QueryInfo();
            if (info != null && !string.IsNullOrEmpty(info.Text))
            {
                m_shownObject = info.Object ?? info;
                m_toolTip.Show(info.Text, m_control, m_position.X + 12, m_position.Y + 18);
            }
        }

        private ToolTipControlInfo QueryInfo()
        {
            ToolTipControllerGetActiveObjectInfoEventArgs e = new ToolTipControllerGetActiveObjectInfoEventArgs(m_control, m_position);
            GetActiveObjectInfo?.Invoke(this, e);
            return e.Info;
        }

        /// <summary>Hides the tip that is shown.</summary>
        private void HideHint()
        {
            if (m_shownObject != null && m_control != null && !m_control.IsDisposed)
            {
                m_toolTip.Hide(m_control);
            }
            m_shownObject = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer.Dispose();
                m_toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
