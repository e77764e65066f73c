/*
 * Declares a command container subtype that adds nothing to its base class.
 */
using ScenarioBuilder.Utils;
using System.Drawing.Design;
using DevExpress.XtraEditors;

namespace ScenarioBuilder.DataTypes
{
    class LoopCommand : CommandContainer
    {
        public LoopCommand()
        {
        }
    }
}
