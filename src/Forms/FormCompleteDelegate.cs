/*
 * Callback signature carrying a form's DialogResult and a second boolean flag.
 */
using System.Windows.Forms;
namespace ScenarioBuilder.Forms
{
	public delegate void FormCompleteDelegate(DialogResult result, bool dontWantToSeeIt);
}
