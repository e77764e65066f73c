using System.Windows.Forms;

namespace ScenarioBuilder.Utils
{
	/// <summary>
	/// Setting Handled to true stops further processing of the message.
	/// </summary>
	public delegate void MessageEventHandler(object Sender, ref Message msg, ref bool Handled);
}
