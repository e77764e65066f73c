using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Forms
{
    /// <summary>
    /// The main form's layouts named by the control that shows the scenario: the tree list is the
    /// editor layout.
    /// </summary>
    public static class LayoutView
    {
        public const ScenarioLayoutView TreeList = ScenarioLayoutView.Editor;
    }
}
