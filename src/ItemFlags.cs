/// <summary>
/// Menu item flags; mfString, mfUnchecked and mfByCommand all equal 0, so they cannot be told
/// apart.
/// </summary>
public enum ItemFlags
{
    mfString = 0,
    mfChecked = 8,
    mfUnchecked = 0,
    mfDisabled = 2,
    mfGrayed = 1,
    mfPopup = 0x10,
    mfBarBreak = 0x20,
    mfBreak = 0x40,
    mfByPosition = 0x400,
    mfByCommand = 0,
    mfSeparator = 0x800
}
