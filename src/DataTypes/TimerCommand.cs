/*
 * Maps a timer command's "action" attribute to an action index for the base container: suspend
 * gives 0, resume gives 1, anything else -1.
 */
using System;

namespace ScenarioBuilder.DataTypes
{
    class TimerCommand : CommandContainer
    {
        private CommandMember m_action;

        public TimerCommand()
            : base()
        { }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_action = GetAttributeMember("action");
        }


        protected override int GetActionIndex()
        {
            // Get value
            string value = m_action.GetValue();

            // Matching ignores case, so "Suspend" and "SUSPEND" both give 0.
            if (value.ToLower().CompareTo("suspend") == 0)
                return 0;

            if (value.ToLower().CompareTo("resume") == 0)
                return 1;

            // Unknown value
            return -1;
        }
    }
}
