/*
 * Command container whose fromXmlPrototype, after the base call, also keeps its "label" attribute
 * member in m_label.
 */
namespace ScenarioBuilder.DataTypes
{
    class LabelCommand:CommandContainer
    {
        public CommandMember m_label;

        public LabelCommand()
            : base()
        {

        }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_label = GetAttributeMember("label");
        }
    }
}
