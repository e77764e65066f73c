/*
 * Command that binds its "encrypted" and "expression" attribute members once the prototype loads,
 * and, when encrypted is "1", replaces each user edit of the expression with its encrypted form.
 * fromXmlPrototype must run before fromXmlNode or NotifyPropertiesChanged, because both
 * dereference the bound members. The last encrypted text is remembered so that an expression
 * already encrypted is not encrypted a second time.
 */
using System;
using System.Xml;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.DataTypes
{
    class SetVariableCommand : CommandContainer
    {
        private string m_lastencryptedexpression = "";

        #region Members

        private CommandMember m_encrypted;
        public CommandMember m_expression;

        #endregion

        #region Methods

        public SetVariableCommand()
        {
        }

        public override void fromXmlPrototype()
        {
            base.fromXmlPrototype();

            m_encrypted = GetAttributeMember("encrypted");
            m_expression = GetAttributeMember("expression");
        }

        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);

            if ( m_encrypted.GetValue().CompareTo("1")==0 )
            {
                // Text loaded from XML is already in encrypted form, so it becomes the baseline
                // instead of being encrypted again.
                m_lastencryptedexpression = m_expression.GetValue();
            }
        }

        public override void NotifyPropertiesChanged(DataTypes.CommandMember property)
        {
            // Changes made while loading are ignored, as is any change to a command that is not
            // marked encrypted.
            if ( !m_bIsLoading && m_encrypted.GetValue().CompareTo("1")==0 )
            {
                if ( m_expression.GetValue()!=m_lastencryptedexpression )
                {
                    string encryptedExpression = BelmetoUtils.Encrypt(m_expression.GetValue(), "<ENCRYPTION_KEY>");
                    m_expression.SetValue( encryptedExpression, false );
                    m_lastencryptedexpression = encryptedExpression;
                }
            }

            base.NotifyPropertiesChanged(property);
        }

        #endregion
    }
}
