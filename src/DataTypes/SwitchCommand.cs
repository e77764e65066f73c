/*
 * Models a switch command whose children are case commands followed by one built-in default
 * container. The constructor creates that default once and keeps it in a field. fromXmlNode builds
 * a new case child for each case tag, loads any default tag into the kept default, then appends
 * the default after the cases. Drag and drop accepts only case commands as a source.
 */
namespace ScenarioBuilder.DataTypes
{
    using ScenarioBuilder.Utils;
    using System;
    using System.Windows.Forms;
    using System.Xml;

    class SwitchCommand : CommandContainer
    {
        InternalCommandContainer m_default;

        public SwitchCommand()
        {
            // This one default object lives as long as the command; fromXmlNode reloads it rather
            // than replacing it.
            m_default = CommandFactory.CreateCommand("default") as InternalCommandContainer;
            m_default.SetHasChildren();
            m_default.SetParent(this);
            m_default.SetCanBeCut(false);
            m_default.SetSortIndex(2); // Default moves to the last in the list
        }

        public override bool CanAcceptDropFrom(BelmetoCommand source)
        {
            // If we have a case command as a source, then we can accept dropping from it
            if (source.GetCommandType().CompareTo("case") == 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);
            {
                foreach (XmlNode childNode in xmlNode)
                {
                    XmlElement commandNode = childNode as XmlElement;
                    if (commandNode != null)
                    {
                        // Tag names are lowercased before comparing, so Case or CASE match too;
                        // elements with other names are skipped.
                        if (commandNode.Name.ToLower().CompareTo("case") == 0)
                        {
                            string value = "";
                            XmlUtils.getAttributeValue(commandNode, "value", ref value);
                            BelmetoCommand newCase = CommandFactory.CreateCommand("case");
                            newCase.fromXmlNode(commandNode);
                            newCase.SetParent(this);
                            Add(newCase);
                        }
                        else if (commandNode.Name.ToLower().CompareTo("default") == 0)
                        {
                            // Every default tag loads into the one kept default object, so no
                            // second default child is ever created.
                            m_default.fromXmlNode(commandNode);
                        }
                    }
                }
                // Appended after the loop, so the default follows all cases even when the XML has
                // no default tag.
                base.Add(m_default);
            }
        }
    }
}
