using System.Xml;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// A component of a scenario: a named list of steps shown on its own tab, which Execute steps
    /// play by its name. It is written as a "commandcontainer" element, the head that
    /// BriefComponentInfo reads from a component file.
    /// </summary>
    public class BlockCommandContainer : CommandContainer
    {
        public BlockCommandContainer()
            : base()
        {
        }

        /// <summary>
        /// The value of the "name" member, or "" for a block whose template has none.
        /// </summary>
        public string GetBlockName()
        {
            return GetItemName();
        }

        /// <summary>
        /// A component's new name goes on its tab (and its diagram's).
        /// </summary>
        public override void NotifyPropertiesChanged(CommandMember property)
        {
            base.NotifyPropertiesChanged(property);
            if (property.GetName() == "name" && GetCommandType() == "block")
            {
                Singleton.s_singleton.GetScenarioTabControl().SetNameOfBlockInTab(this);
            }
        }

        public override XmlElement CreateSubNodeForToXml(XmlDocument xmldoc)
        {
            XmlElement element = xmldoc.CreateElement("commandcontainer");
            element.SetAttribute("type", GetCommandType());
            return element;
        }
    }
}
