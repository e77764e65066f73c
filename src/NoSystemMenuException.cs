using System;

/// <summary>
/// Raised by SystemMenu.FromForm when the window has no system menu to add items to.
/// </summary>
public class NoSystemMenuException : Exception
{
    public NoSystemMenuException()
        : base("The window has no system menu.")
    {
    }
}
