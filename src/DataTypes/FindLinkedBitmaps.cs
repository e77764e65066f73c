namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Looks for several linked images at once; its "bitmap" array holds one element per image.
    /// </summary>
    public class FindLinkedBitmaps : CommandContainer
    {
        public FindLinkedBitmaps()
            : base()
        {
        }
    }
}
