/*
 * Combines a mouse-button command's "button" and "action" attribute values into one action index
 * for the base container, so each pair of values maps to its own number.
 */
using System;

namespace ScenarioBuilder.DataTypes
{
    class MouseButtonCommand : CommandContainer
    {

        private CommandMember m_actionMember;
        private CommandMember m_buttonMember;


        public MouseButtonCommand()
            : base()
        { }


        /// <summary>
        /// GetActionIndex reads both members set here, so this must run before it.
        /// </summary>
        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_actionMember = GetAttributeMember("action");
            m_buttonMember = GetAttributeMember("button");
        }

        protected override int GetActionIndex()
        {
            // Get button value
            int button = m_buttonMember.GetIndexOfValue(m_buttonMember.GetValue());
            // Each index is the value's position in that member's list; button 2 with action 1
            // gives 2*4+1 = 9, and an unknown value on either side gives -1.
            int action = m_actionMember.GetIndexOfValue(m_actionMember.GetValue());

            // Value doesn't exist
            if (button < 0 || action < 0)
                return -1;

            // Index by button -- button has 'nav_types' discriminators
            return button * 4 + action;
        }

    }
}
