/*
 * Declares a public command type that adds nothing to its CommandContainer base.
 */
namespace ScenarioBuilder.DataTypes
{
    public class CloseApplicationCommand : CommandContainer
    {
        public CloseApplicationCommand() : base()
        {
        }
    }
}
