/*
 * Wraps the same field of several commands so one grid edit sets them all. At construction the
 * first member's settings are copied onto the wrapper. Reads come from the first member. SetValue
 * forwards the value to each member and then chains the resulting undo entries together.
 */
using System.Collections.Generic;
using System.Linq;
using ScenarioBuilder.DataTypes;
using DevExpress.XtraTreeList;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.DataTypes
{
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
            // Counted before the writes, because this count of differing members decides how many
            // of the newest undo entries are chained below.
            int changed = commandMemberList.Count(commandMember => commandMember.GetValue() != value);
            foreach (var commandMember in commandMemberList)
            {
                commandMember.SetValue(value, true);
            }
            // The changes the commands recorded are linked, so one undo takes the whole edit back.
            DoUndoList undoList = DoUndoList.Current;
            // With 10 entries and changed = 3, i runs through 8 and 9 and links entries 7–8 and
            // 8–9, so the last three entries form one chain. With changed at 0 or 1, nothing is
            // linked.
            for (int i = undoList.Count() - changed + 1; i < undoList.Count(); i++)
            {
                undoList.At(i - 1).b_linkedWithNext = true;
                undoList.At(i).b_linkedWithPrev = true;
            }
            // Notify is false, so the wrapper stores the value without reporting a change of its
            // own.
            base.SetValue(value, false);
        }

        public override string GetValue()
        {
            var commandMember = commandMemberList.FirstOrDefault();
            if (commandMember != null)
            {
                return commandMember.GetValue();
            }
            // An empty wrapper shows an empty value.
            return "";
        }
    }
}
