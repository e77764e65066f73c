using System.Collections.Generic;
using System.Xml;

namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// The members a command keeps in one child element of its XML node (for example the
    /// "window", "searcharea" or "image" element). BelmetoCommand writes and reads the element
    /// through m_commandMembers; an ArrayOfCommandMembersInChildNode clones one of these for each
    /// element of the array.
    /// </summary>
    public class CommandMembersInChildNode : CommandMemberBase
    {
        public List<CommandMember> m_commandMembers = new List<CommandMember>();

        public CommandMembersInChildNode(string name)
        {
            SetName(name);
        }

        /// <summary>
        /// The member with this name. Like BelmetoCommand.GetAttributeMember, a name the template
        /// does not define throws KeyNotFoundException.
        /// </summary>
        public CommandMember Get(string name)
        {
            foreach (CommandMember commandMember in m_commandMembers)
            {
                if (commandMember.GetName() == name)
                {
                    return commandMember;
                }
            }
            throw new KeyNotFoundException(name);
        }

        /// <summary>
        /// The member with this name stored the given way (attribute or text of the element), or
        /// null.
        /// </summary>
        public CommandMember GetIfExists(string name, CommandMemberIsFrom isFrom)
        {
            foreach (CommandMember commandMember in m_commandMembers)
            {
                if (commandMember.GetName() == name && commandMember.m_isFrom == isFrom)
                {
                    return commandMember;
                }
            }
            return null;
        }

        /// <summary>
        /// A member with the same name and origin replaces the one loaded before, so reading a
        /// prototype twice (BelmetoCommand does for a new child) keeps one member per name.
        /// </summary>
        public void AddCommandMember(CommandMember commandMember)
        {
            commandMember.SetParent(this);
            commandMember.m_childNode = GetName();
            if (m_parentCommand == null)
            {
                m_parentCommand = commandMember.m_parentCommand;
            }
            CommandMember existing = GetIfExists(commandMember.GetName(), commandMember.m_isFrom);
            if (existing != null)
            {
                m_commandMembers[m_commandMembers.IndexOf(existing)] = commandMember;
                return;
            }
            m_commandMembers.Add(commandMember);
        }

        /// <summary>
        /// A new element for an array: the template fields and a clone of every member, with the
        /// values the prototype holds.
        /// </summary>
        public CommandMembersInChildNode CloneForArray()
        {
            CommandMembersInChildNode clone = new CommandMembersInChildNode(m_name);
            clone.m_displayName = m_displayName;
            clone.m_editor = m_editor;
            clone.m_help = m_help;
            clone.m_hide = m_hide;
            clone.m_selected = m_selected;
            clone.m_quickadd = m_quickadd;
            clone.m_readonly = m_readonly;
            clone.m_parentCommand = m_parentCommand;
            foreach (CommandMember commandMember in m_commandMembers)
            {
                clone.AddCommandMember(commandMember.CloneForArray());
            }
            return clone;
        }

        /// <summary>
        /// Reads the &lt;child&gt; element of a template: its own attributes (editor, display
        /// name, help, hide) and the &lt;commandmember&gt; elements inside it, which are stored as
        /// attributes of the child element unless they say otherwise.
        /// </summary>
        public override void fromXmlPrototype(XmlDocument xmldoc, XmlElement node)
        {
            base.fromXmlPrototype(xmldoc, node);
            foreach (XmlNode xmlnode in node)
            {
                XmlElement element = xmlnode as XmlElement;
                if (element != null && element.Name.ToLower() == "commandmember")
                {
                    CommandMember commandMember = new CommandMember();
                    commandMember.SetParentCommand(GetParentCommand());
                    commandMember.m_isFrom = CommandMemberIsFrom.ATTRIBUTEINCHILDNODE;
                    commandMember.fromXmlPrototype(xmldoc, element);
                    AddCommandMember(commandMember);
                }
            }
        }

        /// <summary>
        /// Adds one row for the child element whose nested rows are its visible members. The row
        /// takes its editor from the element (window browser, search area, colour, ...); an
        /// element of an array without an editor of its own gets the delete-child button, and
        /// its members offer it too.
        /// </summary>
        public void BuildCustomDataForGrid(CustomClass parentCustomClass)
        {
            bool inArray = GetParent() is ArrayOfCommandMembersInChildNode;
            CustomClass customClass = new CustomClass();
            foreach (CommandMember commandMember in m_commandMembers)
            {
                if (!commandMember.IsHidden())
                {
                    CustomProperty memberProperty = new CustomProperty(commandMember.IsReadOnly, true, commandMember, customClass);
                    memberProperty.HasDeleteChildEditor = inArray;
                    customClass.Add(memberProperty);
                }
            }
            CustomProperty prop = new CustomProperty(m_name, customClass, parentCustomClass, this);
            if (inArray && prop.GetEditor().Length == 0)
            {
                prop.SetEditor("deletechild");
            }
            parentCustomClass.Add(prop);
        }
    }
}
