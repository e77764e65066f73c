using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
    /// <summary>
    /// A character typed while recording.
    /// </summary>
    public class KeyPressEventArgsSb : KeyPressEventArgs
    {
        public KeyPressEventArgsSb(char keyChar)
            : base(keyChar)
        {
        }
    }
}
