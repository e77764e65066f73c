namespace ScenarioBuilder.DataTypes
{
    using System.Xml;

    /// <summary>
    /// Holds exactly two branches, "then" at index 0 and "else" at index 1. The tree shows the
    /// steps of the then-branch straight under the if (see BelmetoCommand.GetParent), so steps
    /// dropped on the if go into that branch.
    /// </summary>
    public class IfCommand : CommandContainer
    {
        InternalCommandContainer m_then;
        InternalCommandContainer m_else;

        public IfCommand()
        {
            // Both branches are created and added up front, like the default of a switch, so they
            // exist even when the if is made from its template alone or the XML has no then or else.
            m_then = CreateBranch("then", 1);
            m_else = CreateBranch("else", 2);
            base.Add(m_then);
            base.Add(m_else);
        }

        private InternalCommandContainer CreateBranch(string type, int sortIndex)
        {
            InternalCommandContainer branch = CommandFactory.CreateCommand(type) as InternalCommandContainer;
            branch.SetHasChildren();
            branch.SetParent(this);
            // A branch cannot be cut, so it stays under its if.
            branch.SetCanBeCut(false);
            branch.SetSortIndex(sortIndex);
            return branch;
        }

        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);
            foreach (XmlNode childNode in xmlNode)
            {
                XmlElement branchNode = childNode as XmlElement;
                if (branchNode != null)
                {
                    if (branchNode.Name.ToLower().CompareTo("then") == 0)
                    {
                        m_then.fromXmlNode(branchNode);
                    }
                    else if (branchNode.Name.ToLower().CompareTo("else") == 0)
                    {
                        m_else.fromXmlNode(branchNode);
                    }
                }
            }
        }

        /// <summary>
        /// A drop on the if lands in the then-branch; a drop after the else row, which the tree
        /// lists under the if, goes to the end of that branch.
        /// </summary>
        public override int DropHere(BelmetoCommand source, BelmetoCommand position)
        {
            if (position == m_else)
            {
                position = m_then.Count > 0 ? m_then[m_then.Count - 1] : null;
            }
            return m_then.DropHere(source, position);
        }
    }
}
