/*
 * Extends CommandContainer with the m_label member, looked up by the "label" attribute after the
 * base prototype loading has run.
 */
namespace ScenarioBuilder.DataTypes
{
    class SkipToCommand:CommandContainer
    {
        public CommandMember m_label;

        public SkipToCommand()
        {
        }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();
            m_label = this.GetAttributeMember("label");

        }
    }
}
