namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Plays the component (block) named by its "block" member.
    /// </summary>
    public class ExecuteCommand : CommandContainer
    {
        public CommandMember m_block;

        public ExecuteCommand()
            : base()
        {
        }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_block = GetAttributeMember("block");
        }

        public override string GetExecuteBlockName()
        {
            return m_block.GetValue();
        }
    }
}
