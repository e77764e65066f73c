/*
 * A command that may be dropped onto any target, since CanBeDroppedOnto always returns true.
 */
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace ScenarioBuilder.DataTypes
{        
    class ResumeCommand : BelmetoCommand
    {
        public ResumeCommand() 
        { }

        public override bool CanBeDroppedOnto(BelmetoCommand target)
        {
            return true;
        }
    }
}
