using System;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.SBGraphical
{
    /// <summary>
    /// The floating window that a step's child button opens: it holds the SBGSubTabControl
    /// showing the steps inside that step.
    /// </summary>
    public class SBGSubTabForm : GSnapShot
    {
        protected override void OnLoad(EventArgs e)
        {
            // Owned by the main window, so it stays in front of it and closes with it.
            this.Owner = Singleton.s_singleton.GetMainForm();
            base.OnLoad(e);
        }
    }
}
