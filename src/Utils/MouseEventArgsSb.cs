using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// A mouse event seen by the recorder hook: the button, the screen position and whether the
    /// button went down or up.
    /// </summary>
    public class MouseEventArgsSb : MouseEventArgs
    {
        public MouseEventArgsSb(MouseButtons button, int clicks, int x, int y, MouseButtonAction action)
            : base(button, clicks, x, y, 0)
        {
            Action = action;
        }

        public MouseButtonAction Action { get; private set; }
    }
}
