namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Moves the mouse to the position in its "coords" element.
    /// </summary>
    class MoveMouseCommand : CommandContainer
    {
        public MoveMouseCommand()
            : base()
        {
        }
    }
}
