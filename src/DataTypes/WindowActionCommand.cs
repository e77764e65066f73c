namespace ScenarioBuilder.DataTypes
{
    /// <summary>
    /// Acts on a window (activate, move, maximize, ...). Steps inside it may be anchored to the
    /// window's position.
    /// </summary>
    class WindowActionCommand : BaseWindowCommand
    {
        public WindowActionCommand()
            : base()
        {
        }

        /// <summary>
        /// The window position (the xpos and ypos members); an empty value gives 0.
        /// </summary>
        public void GetAnchoredPositionOfWindow(ref int x, ref int y)
        {
            GetAttributeMember("xpos").GetIntValue(out x);
            GetAttributeMember("ypos").GetIntValue(out y);
        }
    }
}
