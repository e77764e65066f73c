/*
 * Callback signature taking whether an edit was cancelled and the resulting text.
 */
using System.Windows.Forms;

namespace ScenarioBuilder.Forms
{
	public delegate void EditCompletedDelegate(bool wasCancelled, string text);
}
