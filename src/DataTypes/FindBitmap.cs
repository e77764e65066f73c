namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Looks for an image on the screen. Steps inside it may be anchored to the place where the
    /// image was captured.
    /// </summary>
    public class FindBitmap : CommandContainer
    {
        public FindBitmap()
            : base()
        {
        }

        /// <summary>
        /// The screen position the image was captured at (xpos, ypos of the "bitmap" element); an
        /// empty value gives 0.
        /// </summary>
        public void GetAnchoredPositionOfBitmap(ref int x, ref int y)
        {
            CommandMembersInChildNode bitmap = GetCommandMembersInChildNodeIfExists("bitmap");
            bitmap.Get("xpos").GetIntValue(out x);
            bitmap.Get("ypos").GetIntValue(out y);
        }
    }
}
