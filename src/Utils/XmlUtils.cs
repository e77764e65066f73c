using System;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
namespace ScenarioBuilder.Utils
{
    internal static class XmlUtils
    {
        /// <summary>
        /// Shared nesting depth that callers set before calling AddIndentationtoXml; each level
        /// adds one tab.
        /// </summary>
        public static int s_indentValue = 0;
        /// <summary>
        /// A Method to Add Indentation to a Xml doc
        /// </summary>
        public static void AddIndentationtoXml(XmlDocument xmldoc, XmlElement parentNode)
        {
            // Appends a text node of a newline plus one tab per level. For example, depth 2 gives
            // "\r\n\t\t".
            string strTabSpace = "\r\n";
            for (int i = 0; i < s_indentValue; i++)
            {
                strTabSpace += "\t";
            }
            XmlText adding = xmldoc.CreateTextNode(strTabSpace);
            parentNode.AppendChild(adding);
        }
        /// <summary>
        /// A Method to Get Atrribute Value from an Xml Node
        /// </summary>
        public static bool getAttributeValue(this XmlNode node, string AttributeName, ref string value)
        {
            if (node.Attributes.Count > 0)
            {
                for (int j = 0; j < node.Attributes.Count; j++)
                {
                    if (node.Attributes[j].Name.ToLower() == AttributeName.ToLower())
                    {
                        value = node.Attributes[j].Value;
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// A Method to Create a Command node
        /// </summary>
        public static XmlElement createCommand(XmlDocument xmldoc, String type)
        {
            XmlElement parentNode = xmldoc.CreateElement("", "Command", "");
            setAttributeValue(xmldoc, parentNode, "type", type);

            return parentNode;
        }
        /// <summary>
        /// A Method to Set Atrribute Value of an Xml Node
        /// </summary>
        public static void setAttributeValue(XmlDocument xmldoc, XmlNode node, string AttributeName, string AttributeValue)
        {
            XmlAttribute xmlAttribute = xmldoc.CreateAttribute(AttributeName);
            xmlAttribute.Value = AttributeValue;
            node.Attributes.Append(xmlAttribute);

        }
        /// <summary>
        /// A Method to Get Integer Atrribute Value of an Xml node
        /// </summary>
        public static bool getIntAttributeValue(this XmlNode node, string AttributeName, ref int ivalue)
        {
            if (node.Attributes.Count > 0)
            {
                for (int j = 0; j < node.Attributes.Count; j++)
                {
                    if (node.Attributes[j].Name.ToLower() == AttributeName.ToLower())
                        return int.TryParse(node.Attributes[j].Value, out ivalue);
                }
            }

            return false;
        }
        /// <summary>
        /// A Method to get a type of command node
        /// </summary>
        public static string getCommandType(XmlNode node)
        {
            // An empty string is returned when the node has no type attribute.
            string strValue = "";
            getAttributeValue(node, "type", ref strValue);
            return strValue;
        }
        /// <summary>
        /// A Method to Get the Child Value of a Node if Exists
        /// </summary>
        public static bool getChildValue(XmlNode node, string ChildName, ref string value)
        {
            if (node.HasChildNodes)
            {
                for (int j = 0; j < node.ChildNodes.Count; j++)
                {
                    if (node.ChildNodes[j].Name.ToLower() == ChildName.ToLower())
                    {
                        value = node.ChildNodes[j].InnerText;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
