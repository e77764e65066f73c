/*
 * A container command that adds nothing to CommandContainer's child handling.
 */
namespace ScenarioBuilder.DataTypes
{
    class WaitCommand : CommandContainer
    {
        public WaitCommand()
            : base()
        {
        }
    }
}
