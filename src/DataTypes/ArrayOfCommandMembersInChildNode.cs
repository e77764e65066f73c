/*
 * Holds a repeatable group of command members. A template built from the array's name is used for
 * each new element: AddNew clones it into the public list and sets this array as the element's
 * parent. BuildCustomDataForGrid folds every element into one nested grid property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ScenarioBuilder.DataTypes
{
    public class ArrayOfCommandMembersInChildNode : CommandMemberBase
    {
        /// <summary>
        /// Template that new elements are cloned from; it is never added to the list itself.
        /// </summary>
        private CommandMembersInChildNode m_prototype;
        public List<CommandMembersInChildNode> m_commandMembersInChildNode = new List<CommandMembersInChildNode>();

        /////////////////////////////////////////////////////////////////////////////////////////////
        public ArrayOfCommandMembersInChildNode(string name)
        {
            SetName(name);
            m_prototype = new CommandMembersInChildNode(name);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        public CommandMembersInChildNode AddNew()
        {
            // Save the element to the list
            CommandMembersInChildNode cmdList = m_prototype.CloneForArray();
            // The parent link lets the element refer back to this array.
            cmdList.SetParent(this);
            m_commandMembersInChildNode.Add(cmdList);
            return cmdList;
        }
        /////////////////////////////////////////////////////////////////////////////////////////////
        public void BuildCustomDataForGrid(CustomClass parentCustomClass)
        {
            // One shared container, so all elements appear under a single nested property in the
            // grid.
            CustomClass customClass = new CustomClass();
            foreach (CommandMembersInChildNode commandMembers in m_commandMembersInChildNode)
            {
                commandMembers.BuildCustomDataForGrid(customClass);
            }

            CustomProperty prop = new CustomProperty(m_name, customClass, null, this);
            // Marks the property so the grid offers its child-creation editor.
            prop.SetEditor("createchild");
            parentCustomClass.Add(prop);
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        /// Return the prototype (the items to build the array from)
        public CommandMembersInChildNode GetPrototype()
        {
            // Returns the stored template itself, not a copy.
            return m_prototype;
        }

        /////////////////////////////////////////////////////////////////////////////////////////////
        public void RemoveChildNode(CommandMembersInChildNode childNode)
        {
            // Removes the first matching entry and does nothing if the node is not in the list.
            m_commandMembersInChildNode.Remove(childNode);
        }

    } //class ArrayOfCommandMembersInChildNode 
} //namespace ScenarioBuilder.DataTypes
