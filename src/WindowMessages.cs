public enum WindowMessages
{
    /// <summary>
    /// This is the Windows WM_SYSCOMMAND message value.
    /// </summary>
    wmSysCommand = 0x112,
}
