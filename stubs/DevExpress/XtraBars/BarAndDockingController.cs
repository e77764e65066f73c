// Stand-in for DevExpress (DevExpress.XtraBars), which can't be had here: the members ScenarioBuilder uses, on WinForms.
using System.ComponentModel;
using DevExpress.LookAndFeel;

namespace DevExpress.XtraBars
{
    /// <summary>Look-and-feel settings shared by dock panels; WinForms draws with its own look, so they are only kept.</summary>
    public partial class BarAndDockingController : Component
    {
        public BarAndDockingController()
        {
        }

        public BarAndDockingController(IContainer container)
        {
            container.Add(this);
        }

        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
    }
}
