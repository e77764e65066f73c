/*
 * Presents several selected commands as one command in the property grid, so a value edited there
 * reaches all of them. BuildCustomDataForGrid first checks that the selection is non-empty and of
 * a single command type. It then walks the first command's loaded members by index and wraps the
 * member at that index from every selected command in a MultiSelectionCommandMember. Edits then
 * flow through those wrappers into each command.
 */
using System.Collections.Generic;
using System.Linq;
using ScenarioBuilder.DataTypes;
using DevExpress.XtraTreeList;

namespace ScenarioBuilder.DataTypes
{
    public class MultiSelectionCommand : BelmetoCommand
    {
        private IList<BelmetoCommand> commandList;

        public MultiSelectionCommand(IList<BelmetoCommand> commandList)
            : base()
        {
            this.commandList = commandList;
        }


        public override object BuildCustomDataForGrid()
        {
            var customClass = new CustomClass();

            // A mixed or empty selection gives an empty grid object, so no field can be
            // mass-edited.
            if (!IsCommandListContainSimilarItems())
            {
                return customClass;
            }
            var firstCommand = commandList.First();
            // The same index i is used for every selected command, relying on commands of one type
            // loading their members in the same order.
            for (int i = 0; i < firstCommand.m_commandMembersObjectSortedByLoad.Count; i++)
            {
                var commandMember = firstCommand.m_commandMembersObjectSortedByLoad[i] as CommandMember;
                if (commandMember != null && DoesSupportMassUpdate(commandMember))
                {
                    AddCommandMemberBaseToCustomClass(customClass, CreateMultiSelectionCommandMember(i));
                }
            }            
            return customClass;
        }

        private CommandMember CreateMultiSelectionCommandMember(int i)
        {
            var commandMembers = new List<CommandMember>();
            foreach (var command in commandList)
            {
                // Entries that are not CommandMember instances are skipped, so a wrapper can hold
                // fewer members than there are commands.
                var commandMember = command.m_commandMembersObjectSortedByLoad[i] as CommandMember;
                if (commandMember != null)
                {
                    commandMembers.Add(commandMember);
                }
            }
            var multiselectionCommandMember = new MultiSelectionCommandMember(commandMembers);
            multiselectionCommandMember.SetParentCommand(this);
            return multiselectionCommandMember;
        }

        /// <summary>
        /// The selected commands recorded their changes as the member passed the value on to
        /// them, so the selection itself records nothing more.
        /// </summary>
        public override void NotifyPropertiesChanged(CommandMember property)
        {
        }
        private bool DoesSupportMassUpdate(CommandMember commandMember)
        {
            return true;
        }
        /// <summary>
        /// Each command's CommandType string is compared with the first one's. For example, types
        /// A, A, B return false at the third command.
        /// </summary>
        private bool IsCommandListContainSimilarItems()
        {
            if (!commandList.Any())
            {
                return false;
            }
            string theFirstCommandType = null;
            foreach (var command in commandList)
            {
                if (theFirstCommandType == null)
                {
                    theFirstCommandType = command.CommandType;
                }
                else if (theFirstCommandType != command.CommandType)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
