using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// A key going down or up, as the recorder hook reports it: the key code, with the left-hand
    /// key codes for Ctrl, Shift and Alt.
    /// </summary>
    public class KeyEventArgsSb : KeyEventArgs
    {
        public KeyEventArgsSb(Keys keyData)
            : base(keyData)
        {
        }
    }
}
