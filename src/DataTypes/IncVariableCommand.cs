namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Adds a number to a variable; like SetVariableCommand it defines the variable for the steps
    /// after it.
    /// </summary>
    class IncVariableCommand : CommandContainer
    {
        public IncVariableCommand()
            : base()
        {
        }
    }
}
