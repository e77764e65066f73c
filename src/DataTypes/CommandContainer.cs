/*
 * Keeps a command's children in a list ordered by each child's sort index, where -1 marks a child
 * that may sit anywhere. AddChild places children added by code or loaded from XML after the last
 * child with an equal or lower index. AddChildAtPosition slides a requested position until its
 * neighbours bracket the child, then records an AddCommand for undo. DropHere removes a command
 * from its old parent, inserts it here and links the last two undo entries. Children are written
 * and read as nested XML elements, indented through the shared counter in XmlUtils.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows.Forms;

using ScenarioBuilder.Utils;


namespace ScenarioBuilder.DataTypes
{
    public class CommandContainer : BelmetoCommand
    {

        public CommandContainer()
            : base()
        {

        }


        /// <summary>
        /// Scans from the end for the last child whose sort index is not greater than the new
        /// child's, so equal indexes keep insertion order; unordered children count as -1 and so
        /// stop the scan. Example: with indexes [1,2,2,5] a child of 2 lands at index 3, and a
        /// child of 0 finds no match and goes to index 0.
        /// </summary>
        protected int AddChild(BelmetoCommand child)
        {
            child.SetParent(this);

            if (child.SortIndex() == -1)
            {
                int index = this.Count;
                InsertItem(index, child);
                return index;
            }

            for (int i = this.Count - 1; i >= 0; --i)
            {
                BelmetoCommand elem = this[i];
                if (child.SortIndex() >= elem.SortIndex())
                {
                    InsertItem(i + 1, child);
                    return i + 1;
                }
            }
            InsertItem(0, child);
            return 0;
        }




        /// <summary>
        /// Returns the sort index of the nearest child at or before position whose index is not -1,
        /// or -1 when the walk runs off the start.
        /// </summary>
        private int GetSortIndexAtPrevPosition(int position)
        {
            while (position >= 0 && position < this.Count && this[position].SortIndex() == -1)
            {
                --position;
            }
            if (position < 0)
                return -1;
            if (position >= this.Count)
                return 1000000;

            return this[position].SortIndex();
        }

        /// <summary>
        /// Walks forwards past FillerCommand and unordered elements, as the walk backwards does, so
        /// a comment does not push a step past it; past the end gives 1000000, which no real sort
        /// index is expected to exceed.
        /// </summary>
        private int GetSortIndexAtNextPosition(int position)
        {
            while (position >= 0 && position < this.Count && (this[position] is FillerCommand || this[position].SortIndex() == -1))
            {
                ++position;
            }
            if (position < 0)
                return -1;
            if (position >= this.Count)
                return 1000000;

            return this[position].SortIndex();
        }



        /// <summary>
        /// Tells which way position must move: -1 when the element sorts before the ordered child
        /// on its left, 1 when it sorts after the one on its right, 0 when it fits. Example: with
        /// indexes [1,3,5], element 4 gives 1 at position 0, 1 at position 1 and 0 at position 2,
        /// where it is inserted.
        /// </summary>
        private int CanInsertElementAtPosition(BelmetoCommand element, int position)
        {
            if (element.SortIndex() == -1) // we can insert it anywhere
                return 0;

            int sortIndexAtPrevPosition = GetSortIndexAtPrevPosition(position - 1);
            int sortIndexAtNextPosition = GetSortIndexAtNextPosition(position);

            if (element.SortIndex() < sortIndexAtPrevPosition)
                return -1;
            if (element.SortIndex() > sortIndexAtNextPosition)
                return 1;

            return 0;
        }


        public int AddChildAtPosition(BelmetoCommand child, int position)
        {
            // At or past the end the requested position is ignored: AddChild picks the sorted
            // place, and that index is stored for undo.
            if (position >= this.Count)
            {
                int nodeInd = AddChild(child);

                AddCommand undoCmd = new AddCommand();
                undoCmd.m_command = child;
                undoCmd.m_parentCommand = this;
                undoCmd.m_nodeIndex = nodeInd;

                DoUndoList.Current.AddToUndoList(undoCmd);

                return nodeInd;
            }

            {
                int shift;
                while ((shift = CanInsertElementAtPosition(child, position)) != 0)
                {
                    position += shift;
                }
            }


            InsertItem(position, child);

            AddCommand undoCmdX = new AddCommand();
            undoCmdX.m_command = child;
            undoCmdX.m_parentCommand = this;
            undoCmdX.m_nodeIndex = position;

            DoUndoList.Current.AddToUndoList(undoCmdX);

            child.SetParent(this);
            return position;
        }


        public override void RemoveChild(BelmetoCommand childToBeRemoved)
        {
            this.Remove(childToBeRemoved);
        }

        public override void toXmlNode(XmlDocument xmldoc, XmlElement node)
        {
            base.toXmlNode(xmldoc, node);

            foreach (BelmetoCommand command in ChildrenForXml())
            {
                // The shared indent counter is raised for each child and lowered after its subtree
                // is written, so deeper children indent further; the last call indents the closing
                // tag.
                ++XmlUtils.s_indentValue;
                XmlUtils.AddIndentationtoXml(xmldoc, node);

                XmlElement subNode = command.CreateSubNodeForToXml(xmldoc);
                node.AppendChild(subNode);
                command.toXmlNode(xmldoc, subNode);

                --XmlUtils.s_indentValue;
            }

            XmlUtils.AddIndentationtoXml(xmldoc, node);
        }


        /// <summary>
        /// The commands written as child elements; a scenario adds its components after its
        /// steps.
        /// </summary>
        protected virtual IEnumerable<BelmetoCommand> ChildrenForXml()
        {
            return this;
        }

        public override int DropHere(BelmetoCommand source, BelmetoCommand position)
        {
            // Dropping a command onto itself, or this container into itself, is refused with -1.
            if ((source == position) || (this == source))
                return -1;

            bool wasRemoved = false;
            // The removal happens before the target's index is taken, so dest counts the children
            // without source.
            if (source.GetParent() != null)
            {
                wasRemoved = true;
                source.RemoveFromParent();
            }

            int dest = 0;
            if (position != null)
            {
                // Places the source just after the target; with the base lookup, a target not
                // found gives -1 and so position 0.
                dest = SmartIndexOf(position) + 1;
            }

            int index = AddChildAtPosition(source, dest);


            // Only after a removal, marks the newest undo entry, the insert, and the one before it
            // as linked to each other.
            if (wasRemoved && DoUndoList.Current.Count() >= 2)
            {
                int lastIndex = DoUndoList.Current.Count() - 1;
                DoUndoList.Current.At(lastIndex).b_linkedWithPrev = true;
                --lastIndex;
                DoUndoList.Current.At(lastIndex).b_linkedWithNext = true;
            }
            return index;
        }


        protected virtual int SmartIndexOf(BelmetoCommand position)
        {
            return base.IndexOf(position);
        }

        public override bool CanAcceptDropFrom(BelmetoCommand source)
        {
            if (!CanHaveChildren())
            {
                return false;
            }

            if (!source.CanBeDroppedOnto(this))
            {
                return false;
            }

            return true;
        }


        public override void fromXmlNode(XmlElement xmlNode)
        {
            base.fromXmlNode(xmlNode);

            // Text and comment nodes, such as indentation whitespace, are skipped; element names
            // match case-insensitively and other names are ignored. Children go through AddChild,
            // so they land in sort order whatever the file order, and no undo entries are made.
            foreach (XmlNode node in xmlNode)
            {
                XmlElement xmlCmd = node as XmlElement;
                if (xmlCmd != null)
                {
                    if (xmlCmd.Name.ToLower().CompareTo("command") == 0)
                    {
                        string type = XmlUtils.getCommandType(xmlCmd);

                        BelmetoCommand childCommand = CommandFactory.CreateCommand(type);
                        childCommand.fromXmlNode(xmlCmd);
                        AddChild(childCommand);
                    }
                    else if (xmlCmd.Name.ToLower().CompareTo("onfail") == 0)
                    {
                        BelmetoCommand onfail = CommandFactory.CreateCommand("onfail");
                        onfail.fromXmlNode(xmlCmd);
                        AddChild(onfail);
                    }
                }
            }
        }

    }
}
