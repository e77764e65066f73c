using System.Collections.Generic;
using System.Linq;
using ScenarioBuilder.DataTypes;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// One grid property that fans edits out to the same member of every selected command. Its
    /// metadata is cloned from the first member.
    /// </summary>
    public class MultiSelectionCommandMember : CommandMember
    {
        private IEnumerable<CommandMember> commandMemberList;

        public MultiSelectionCommandMember(IEnumerable<CommandMember> commandMemberList)
            : base()
        {
            this.commandMemberList = commandMemberList;

            var firstCommandMember = commandMemberList.FirstOrDefault();
            if (firstCommandMember != null)
            {
                firstCommandMember.CloneForArray(this);
            }
        }

        public override void SetValue(string value, bool notify)
        {
            // Each member is set with notify so every command reacts. The wrapper's own value is
            // stored without notifying, to avoid a second round of notifications.
            foreach (var commandMember in commandMemberList)
            {
                commandMember.SetValue(value, true);
            }
            base.SetValue(value, false);
        }

        /// <summary>
        /// Shows the first member's value even when the selected commands differ. Returns empty
        /// when the list is empty.
        /// </summary>
        public override string GetValue()
        {
            var commandMemeber = commandMemberList.FirstOrDefault();
            if (commandMemeber != null)
            {
                return commandMemeber.GetValue();
            }
            return "";
        }
    }
}
