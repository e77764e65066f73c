/*
 * Declares a mouse-move command subtype that adds nothing to its base.
 */
namespace ScenarioBuilder.DataTypes
{
    class MouseMoveClickCommand : MoveMouseCommand
    {
        public MouseMoveClickCommand() : base() { }
    }
}
