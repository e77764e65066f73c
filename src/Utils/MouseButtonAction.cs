/*
 * Four mouse button actions; None is 0, followed by press, down and up.
 */
using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
	public enum MouseButtonAction
	{
		
		None,
		
		MouseKeyPress,
		
		MouseKeyDown,
		
		MouseKeyUp
	}
}
