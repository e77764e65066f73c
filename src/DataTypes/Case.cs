/*
 * Defines an internal command that may only be dropped onto a target whose command type string
 * equals "switch"; every other target is refused.
 */
using System;

namespace ScenarioBuilder.DataTypes
{
    class Case : InternalCommandContainer
    {
        public Case() : base()
        {
 
        }

        public override bool CanBeDroppedOnto( DataTypes.BelmetoCommand target )
        {
            if (target.GetCommandType().CompareTo("switch") == 0)
                return true;

            return false;
        }

    }
}
