/*
 * Keeps a linear history of reversible edits to a command tree and replays it backward or forward.
 * Each entry knows how to apply and revert itself: an insertion, a removal, or a swap between two
 * XML property snapshots. DoUndoList holds the entries in order, and a cursor counts how many are
 * currently applied. While an undo or redo runs the list is frozen, so edits that the replay
 * itself triggers are not recorded again. Entries flagged as linked are replayed together as one
 * step, and a shared Current list is created on first use.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.UI;

namespace ScenarioBuilder.Utils
{
    #region Undo/Redo

    public abstract class DoUndoBase
    {
        /// <summary>
        /// Redo applies the change, or applies it again, and Undo reverts it; DoUndoList calls each
        /// only while it is frozen.
        /// </summary>
        abstract public void Redo();  
        abstract public void Undo();
        /// <summary>
        /// For a group A, B, C undone and redone as one step, A and B need b_linkedWithNext (read
        /// by Redo) and C and B need b_linkedWithPrev (read by Undo).
        /// </summary>
        public bool b_linkedWithNext = false;
        public bool b_linkedWithPrev = false;
    }

    public class AddCommand : DoUndoBase
    {
        public CommandContainer m_parentCommand;
        public BelmetoCommand m_command;
        public int m_nodeIndex = -1;

        /// <summary>
        /// Reinserts the command under its parent at m_nodeIndex, then selects it in the selected
        /// scenario tree, if there is one, so the user sees the restored node.
        /// </summary>
        public override void Redo()
        {
            m_parentCommand.AddChildAtPosition(m_command, m_nodeIndex);

            ScenarioTreeList stl = Singleton.s_singleton.GetSelectedScenarioTreeList();
            if (stl != null)
            {
                stl.selectCommand(m_command);
            }
        }

        /// <summary>
        /// Detaches the command again; the parent and index kept in the fields let Redo put it back
        /// in the same place.
        /// </summary>
        public override void Undo()
        {
            m_command.RemoveFromParent();
        }
    }

    /// <summary>
    /// Mirror of AddCommand: Redo detaches the command, and Undo reinserts it at its old parent and
    /// index and selects it.
    /// </summary>
    public class RemoveCommand : DoUndoBase
    {
        public CommandContainer m_parentCommand;
        public BelmetoCommand m_command;
        public int m_nodeIndex = -1;

        public override void Redo()
        {
            m_command.RemoveFromParent();
        }

        public override void Undo()
        {
            m_parentCommand.AddChildAtPosition(m_command, m_nodeIndex);

            ScenarioTreeList stl = Singleton.s_singleton.GetSelectedScenarioTreeList();
            if (stl != null)
            {
                stl.selectCommand(m_command);
            }
        }
    }

    public class ChangeProperties : DoUndoBase
    {
        /// <summary>
        /// Snapshots of the command's properties taken before and after the edit; Undo restores the
        /// first and Redo the second.
        /// </summary>
        public XmlDocument m_beforeDocument;
        public XmlDocument m_afterDocument;
        public BelmetoCommand m_command;

        public override void Redo()
        {
            m_command.SetSnapshot(m_afterDocument);
            // Uses the NoUndo notification so that restoring a snapshot does not record a fresh
            // ChangeProperties entry.
            m_command.NotifyPropertiesChangedNoUndo();

            ScenarioTreeList stl = Singleton.s_singleton.GetSelectedScenarioTreeList();
            if (stl != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode anode = stl.FocusedNode;
                // Clearing the focused node and setting it back runs the tree's focus-change
                // handling again for the same node, so anything bound to it picks up the restored
                // values.
                stl.FocusedNode = null;
                stl.FocusedNode = anode;
            }
        }

        public override void Undo()
        {
            m_command.SetSnapshot(m_beforeDocument);
            m_command.NotifyPropertiesChangedNoUndo();

            ScenarioTreeList stl = Singleton.s_singleton.GetSelectedScenarioTreeList();
            if (stl != null)
            {
                DevExpress.XtraTreeList.Nodes.TreeListNode anode = stl.FocusedNode;
                stl.FocusedNode = null;
                stl.FocusedNode = anode;
            }
        }
    }

    /// <summary>
    /// A history whose cursor m_undoListPos sits between 0 and the entry count; entries below it
    /// are applied, and entries from it onward can be redone.
    /// </summary>
    public class DoUndoList
    {
        private string blockName;
        private List<DoUndoBase> undoList = new List<DoUndoBase>();
        /// <summary>
        /// Current is the list that edits are recorded into; it is created with an empty block name
        /// on first read if nothing was assigned.
        /// </summary>
        static public DoUndoList currentDoUndoList = null;
        public static DoUndoList Current
        {
            get
            {
                if (currentDoUndoList == null)
                    currentDoUndoList = new DoUndoList("");
                return currentDoUndoList;
            }
            set
            {
                currentDoUndoList = value;
            }
        }

        private int m_undoListPos = 0;
        /// <summary>
        /// Set while an undo or redo is replaying, so AddToUndoList ignores entries produced by the
        /// replay.
        /// </summary>
        private bool frozen = false;

        /// <summary>
        /// Cleared by every recorded edit; undo, redo and Clear leave it unchanged, and only the
        /// setter sets it back to true.
        /// </summary>
        private bool isSaved = true;
        public bool IsSaved { get { return isSaved;} set { isSaved = value;} }
        
        /// <summary>
        /// Constructor
        /// </summary>
        public DoUndoList(string blockName)
        {
            this.blockName = blockName;
        }

        public void AddToUndoList(DoUndoBase cmd)
        {
            if (frozen)
                return;
            IsSaved = false;
            // Drops any undone entries past the cursor: with 5 entries and the cursor at 3 after
            // two undos, adding removes entries 3 and 4, appends the new one, and leaves the
            // cursor at 4.
            while (undoList.Count > m_undoListPos)
                undoList.RemoveAt(undoList.Count - 1);
            undoList.Add(cmd);
            m_undoListPos = undoList.Count;
        }

        public void Redo()
        {
            try
            {
                frozen = true;
                if (m_undoListPos < undoList.Count)
                {
                   // The flag is read before the entry runs, and the cursor is advanced only after
                   // it succeeds; a linked entry then recurses to redo the next one in the same
                   // step.
                   bool linkedWithNext = undoList[m_undoListPos].b_linkedWithNext;
                   undoList[m_undoListPos].Redo();
                   m_undoListPos++;
                   if (linkedWithNext)
                       Redo();
                }
            }
            finally
            {
                frozen = false;
            }
        }

        public void Undo()
        {
            try
            {
                frozen = true;
                if (m_undoListPos > 0)
                {
                    // The cursor is moved first, so that it indexes the last applied entry
                    // (position - 1) before that entry is reverted.
                    m_undoListPos--;
                    bool linkedWithPrev = undoList[m_undoListPos].b_linkedWithPrev;
                    undoList[m_undoListPos].Undo();
                    if (linkedWithPrev)
                        Undo();
                }
                frozen = false;
            }
            catch (Exception e)
            {
                // The entry that failed still counts as applied.
                m_undoListPos++;
                frozen = false;
                TopMostMessageBox.Show(e.Message, "Error");
            }
        }

        /// <summary>
        /// An undo is possible only while at least one entry is applied, and a redo only while
        /// undone entries remain past the cursor.
        /// </summary>
        public bool IsUndoButtonActive()
        {
            return m_undoListPos > 0;
        }

        public bool IsRedoButtonActive()
        {
            return undoList.Count > m_undoListPos;
        }

        /// <summary>
        /// Empties the history and rewinds the cursor, so both buttons turn inactive.
        /// </summary>
        public void Clear()
        {
            undoList.Clear();
            m_undoListPos = 0;
        }

        public int Count()
        {
            return undoList.Count;
        }

        /// <summary>
        /// Positions run over every stored entry, including undone ones past the cursor.
        /// </summary>
        public DoUndoBase At(int pos)
        {
            return undoList[pos];
        }
    }

    #endregion Undo/Redo
}
