/*
 * A command container whose cut permission and sort order are plain settable fields. It writes
 * itself to XML as an empty element named after its command type, and it falls back to that type
 * string for its icon and display name when it has no image names.
 */
using System;
using System.Xml;

namespace ScenarioBuilder.DataTypes
{
    class InternalCommandContainer : CommandContainer
    {
        private bool m_canBeCopied = true;
        private bool m_canBeCut = true;
        public void SetCanBeCut(bool val) { m_canBeCut = val; }

        private int m_sortIndex = 1;

        public InternalCommandContainer()
        {
        }

        public override bool CanBeCopied()
        {
            return m_canBeCopied;
        }

        public override bool CanBeCut() 
        { 
            return m_canBeCut; 
        }

        /// <summary>
        /// Builds only an element named by GetCommandType, with no attributes or children added
        /// here.
        /// </summary>
        public override XmlElement CreateSubNodeForToXml(XmlDocument xmldoc)
        {
            XmlElement commandSubNode = xmldoc.CreateElement(this.GetCommandType());
            return commandSubNode;
        }

        public override String GetIconName()
        {
            // With no image names, the raw type string serves as the icon name; otherwise the base
            // class decides.
            if (m_imageNames.Count == 0)
            {
                return m_type;
            }
            return base.GetIconName();
        }

        public override String GetDisplayName()
        {
            // Same fallback as GetIconName: the type string is the display name when no image
            // names exist.
            if (m_imageNames.Count == 0)
            {
                return m_type;
            }
            return base.GetDisplayName();
        }

        public void SetSortIndex(int sortIndex) { m_sortIndex = sortIndex; }
        public override int SortIndex() { return m_sortIndex; }
    }
}
