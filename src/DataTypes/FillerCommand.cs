namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// A blank row with no template: it stands for the empty then-branch of an if in the tree,
    /// shows no text, and a step dropped on it lands in the branch it is parented to.
    /// </summary>
    public class FillerCommand : BelmetoCommand
    {
        public FillerCommand(BelmetoCommand branch)
        {
            SetType("filler");
            SetParent(branch);
        }
    }
}
