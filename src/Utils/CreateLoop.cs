/*
 * Folds runs of consecutive identical commands directly under the scenario tree's first root node
 * into loop commands. applyLoop walks that level and uses compareCommand to test each command
 * against the one before it: same command type, same "key" child member values in any order, and
 * same "action" attribute. When a run ends, createLoop makes the run's first command the body of a
 * new loop counting the whole run and removes the other copies, while applyLoop shifts its index
 * to match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraTreeList;
using System.Windows.Forms;

using DevExpress.XtraTreeList.Nodes;

using ScenarioBuilder.UI;
using ScenarioBuilder.DataTypes;

namespace ScenarioBuilder.Utils
{
    class CreateLoop
    {
        private ScenarioTreeList treelist;
        public CreateLoop(ScenarioTreeList treelist)
        {
            this.treelist = treelist;
        }
        private List<BelmetoCommand> getCommandList(ScenarioTreeList treelist)
        {
            List<BelmetoCommand> commandlist = new List<BelmetoCommand>();
            BelmetoCommand command;
            foreach (TreeListNode node in treelist.Nodes[0].Nodes)
            {
                command = treelist.GetDataRecordByNode(node) as BelmetoCommand;
                commandlist.Add(command);
            }
            return commandlist;
        }
        /// <summary>
        /// Gives false for any null. Any exception, such as a missing "key" child or "action"
        /// attribute, also gives false. The &amp;&amp; chain compares keys and action only when the
        /// types match.
        /// </summary>
        private bool compareCommand(BelmetoCommand command1, BelmetoCommand command2)
        {
            if (command1 == null || command2 == null)
                return false;
            try
            {
                string commandType1 = command1.CommandType;
                List<CommandMember> keyMembers1 = command1.m_childNodesMap["key"].m_commandMembers;
                IEnumerable<string> keys1 = GetKeys(keyMembers1);
                string action1 = command1.GetAttributeMember("action").GetValue();

                string commandType2 = command2.CommandType;
                List<CommandMember> keyMembers2 = command2.m_childNodesMap["key"].m_commandMembers;
                IEnumerable<string> keys2 = GetKeys(keyMembers2);
                string action2 = command2.GetAttributeMember("action").GetValue();

                return (commandType1 == commandType2) && AreEqualKeys(keys1, keys2) && (action1 == action2);
            }
            catch
            {
                return false;
            }
           
        }
        /// <summary>
        /// Order is ignored, and each key of the first takes its own match in the second, so
        /// {a,a} and {a,b} differ.
        /// </summary>
        private bool AreEqualKeys(IEnumerable<string> keys1, IEnumerable<string> keys2)
        {
            if (keys1.Count() != keys2.Count())
                return false;
            List<string> unmatched = keys2.ToList();
            foreach (string s in keys1)
            {
                if (!unmatched.Remove(s))
                    return false;
            }
            return true;
        }
        private IEnumerable<string> GetKeys(List<CommandMember> keyMembers)
        {
            foreach (CommandMember m in keyMembers)
            {
                yield return m.GetValue();
            }
        }
        private void createLoop(BelmetoCommand command, int count)
        {
            //create a loop node
            BelmetoCommand loop = CommandFactory.CreateCommand("loop");
            // count holds only the repeats, so the loop runs count + 1 times to cover the command
            // itself; e.g. three identical commands give count 2 and iterations "3".
            loop.GetAttributeMemberIfExists("iterations").SetValue((count + 1).ToString(), false);
            //add to m_commandList 
            Singleton.s_singleton.GetMainForm().AddANewCommand(loop);
            //get previous
            BelmetoCommand sibling = command.GetPreviousSibling();
            // The sibling is read before either DropHere moves anything. This call places the loop
            // in command's parent relative to that sibling, and the next moves command into the
            // loop.
            treelist.DropHere(command.GetParent(), loop, sibling);
            treelist.DropHere(loop, command, loop);
        }

        private void createLoop(List<BelmetoCommand> commands)
        {
            // The first repeat's previous sibling is the run's first command, which becomes the
            // loop body; the repeats themselves are then removed.
            createLoop(commands[0].GetPreviousSibling(), commands.Count);
            removeCommands(commands);
        }
        private void removeCommands(List<BelmetoCommand> removedCommands)
        {
            foreach (BelmetoCommand command in removedCommands)
            {
                command.RemoveFromParent();
            }
        }
        public void applyLoop()
        {
            try
            {
                // The main form stays disabled while the tree is rebuilt; both the normal end and
                // the catch re-enable it.
                Singleton.s_singleton.GetMainForm().Enabled = false;
                BelmetoCommand previousCommand = null;
                List<BelmetoCommand> continuousIdenticalCommand = new List<BelmetoCommand>();
                for (int i = 0; i >= 0 && i < treelist.Nodes[0].Nodes.Count; i++)
                {

                    TreeListNode node = treelist.Nodes[0].Nodes[i];
                    BelmetoCommand command = treelist.GetDataRecordByNode(node) as BelmetoCommand;

                    // previousCommand is the last command seen, so a run's first command never
                    // enters the list, only the repeats after it.
                    if (this.compareCommand(command, previousCommand))
                    {
                        continuousIdenticalCommand.Add(command);
                    }
                    else if (continuousIdenticalCommand.Count > 0)
                    {
                        // createLoop removes the repeats from this level, so i moves back by their
                        // count to follow the current command. E.g. A A A B: at B (i=3) two
                        // repeats go, i becomes 1, and the next pass reads index 2, after B.
                        i -= continuousIdenticalCommand.Count;
                        this.createLoop(continuousIdenticalCommand);
                        continuousIdenticalCommand = new List<BelmetoCommand>();
                        previousCommand = null;
                    }

                    previousCommand = command;


                }
                // A run that reaches the end of the level is folded here, since no differing
                // command follows to trigger it.
                if (continuousIdenticalCommand.Count > 0)
                {
                    this.createLoop(continuousIdenticalCommand);
                }
                Singleton.s_singleton.GetMainForm().BringToFront();
                Singleton.s_singleton.GetMainForm().WindowState = FormWindowState.Maximized;
                Singleton.s_singleton.GetMainForm().Enabled = true;
            }
            catch (Exception e)
            {
                Singleton.s_singleton.GetMainForm().Enabled = true;
                TopMostMessageBox.Show(e.Message, "Error");
            }
        }
    }
}
