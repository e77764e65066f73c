/*
 * Declares an editor button subtype whose constructor adds no behavior of its own.
 */
using DevExpress.XtraEditors.Controls;

namespace ScenarioBuilder.Utils
{
    class CustomButton : EditorButton
    {
        public CustomButton()
        {
        }
    }
}
