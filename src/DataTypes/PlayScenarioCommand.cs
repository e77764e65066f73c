/*
 * A command container holding one attribute member, "filename", whose value is read through
 * GetFileName and read or written through FileName.
 */
namespace ScenarioBuilder.DataTypes
{
    class PlayScenarioCommand : CommandContainer
    {
        private CommandMember m_filename;

        public PlayScenarioCommand()
            : base()
        {

        }

        /// <summary>
        /// This must run before GetFileName or FileName, as m_filename stays null until it is
        /// assigned here.
        /// </summary>
        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_filename = GetAttributeMember("filename");
        }

        public string GetFileName()
        {
            return m_filename.GetValue();
        }
        public string FileName
        {
            set { m_filename.SetValue(value, false); }
            get { return m_filename.GetValue(); }
        }
    }

}
