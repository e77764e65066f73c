/*
 * Defines a command container that sorts at 30 and can be dropped only onto an "onfail" command
 * that does not already hold a throw-error.
 */
using System;

namespace ScenarioBuilder.DataTypes
{
    class ThrowError : CommandContainer
    {
        public ThrowError() : base()
        {
        }

        public override int SortIndex()
        {
            return 30;
        }

        public override bool CanBeDroppedOnto(BelmetoCommand target)
        {
            if (target.GetCommandType().CompareTo("onfail") == 0 
                && !target.HasAlreadyThrowError())
                return true;

            return false;
        }
    }
}
