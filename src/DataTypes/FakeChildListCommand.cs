namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// The list of children the scenario tree shows under a node: a copy of the original's
    /// children, so the tree never holds the command's own list. The then-branch of an if is
    /// shown directly under the if, followed by the if's else (which reports the then-branch as
    /// its parent); an empty then-branch shows as one FillerCommand row.
    /// </summary>
    public class FakeChildListCommand : BelmetoCommand
    {
        private BelmetoCommand m_original;

        public FakeChildListCommand(BelmetoCommand original)
        {
            m_original = original;
        }

        public void CloneFromOriginal()
        {
            Clear();
            foreach (BelmetoCommand child in m_original)
            {
                Add(child);
            }
            IfCommand ifCommand = m_original.GetParent() as IfCommand;
            if (ifCommand != null && ifCommand[0] == m_original)
            {
                if (Count == 0)
                {
                    Add(new FillerCommand(m_original));
                }
                for (int i = 1; i < ifCommand.Count; i++)
                {
                    Add(ifCommand[i]);
                }
            }
        }
    }
}
