/*
 * Declares a command type that adds no behaviour to its CommandContainer base.
 */
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.DataTypes
{
    class CallDllCommand : CommandContainer
    {
        #region Methods

        public CallDllCommand()
            : base()
        {
        }

        #endregion
    }
}
