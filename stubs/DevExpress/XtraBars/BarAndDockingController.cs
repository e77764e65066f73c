// Stand-in for DevExpress (DevExpress.XtraBars), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.ComponentModel;

namespace DevExpress.XtraBars
{
    /// <summary>The controller a dock manager names for its look and feel; WinForms draws with its own look, so it holds no settings.</summary>
    public partial class BarAndDockingController : Component
    {
        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
        }
    }
}
