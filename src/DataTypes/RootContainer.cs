/*
 * Holds a single block as the tree's top node; SetBlock drops the previous children and clears the
 * undo history before adopting the new block.
 */
using System.Windows.Forms;

using ScenarioBuilder.Utils;


namespace ScenarioBuilder.DataTypes
{
    class RootContainer : BelmetoCommand
    {
        public void SetBlock(BlockCommandContainer block)
        {
            this.Clear();
            DoUndoList.Current.Clear();

            m_block = block;
            m_block.SetParent(this);

            base.Add(block);
        }

        public BlockCommandContainer GetBlock()
        {
            return m_block;
        }

        private BlockCommandContainer m_block;
    }
}
