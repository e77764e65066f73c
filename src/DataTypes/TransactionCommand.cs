namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Marks where a named, timed transaction begins ("begin" is "1") or ends ("end" is "1"). An
    /// end takes the name of the begin it closes when the scenario is saved.
    /// </summary>
    public class TransactionCommand : CommandContainer
    {
        public CommandMember m_begin;
        public CommandMember m_end;
        public CommandMember m_thename;

        public TransactionCommand()
            : base()
        {
        }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_begin = GetAttributeMember("begin");
            m_end = GetAttributeMember("end");
            m_thename = GetAttributeMember("name");
        }

        /// <summary>
        /// 0 shows a begin transaction and 1 an end transaction.
        /// </summary>
        protected override int GetActionIndex()
        {
            return m_end.GetValue() == "1" ? 1 : 0;
        }
    }
}
