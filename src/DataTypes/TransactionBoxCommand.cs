/*
 * Declares a container command subtype that adds nothing to its base.
 */
namespace ScenarioBuilder.DataTypes
{
    class TransactionBoxCommand : CommandContainer
    {
        public TransactionBoxCommand()
            : base()
        { }
    }
}
