using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// The system menu of a window (the menu behind its icon), to which the program adds its own
/// items. A click on such an item reaches the window as WM_SYSCOMMAND with the item's id.
/// </summary>
public class SystemMenu
{
    [DllImport("user32", EntryPoint = "GetSystemMenu", CharSet = CharSet.Auto)]
    private static extern IntPtr apiGetSystemMenu(IntPtr hWnd, bool bRevert);

    [DllImport("user32", EntryPoint = "InsertMenu", CharSet = CharSet.Auto)]
    private static extern bool apiInsertMenu(IntPtr hMenu, int wPosition, int wFlags, int wIDNewItem, string lpNewItem);

    [DllImport("user32", EntryPoint = "AppendMenu", CharSet = CharSet.Auto)]
    private static extern bool apiAppendMenu(IntPtr hMenu, int wFlags, int wIDNewItem, string lpNewItem);

    private readonly IntPtr m_SysMenu;

    private SystemMenu(IntPtr sysMenu)
    {
        m_SysMenu = sysMenu;
    }

    /// <summary>
    /// The system menu of the form's window; throws NoSystemMenuException when it has none.
    /// </summary>
    public static SystemMenu FromForm(Form form)
    {
        IntPtr sysMenu = apiGetSystemMenu(form.Handle, false);
        if (sysMenu == IntPtr.Zero)
        {
            throw new NoSystemMenuException();
        }
        return new SystemMenu(sysMenu);
    }

    /// <summary>
    /// Inserts a separator before the item at the given position.
    /// </summary>
    public void InsertSeparator(int pos)
    {
        apiInsertMenu(m_SysMenu, pos, (int)(ItemFlags.mfSeparator | ItemFlags.mfByPosition), 0, "");
    }

    /// <summary>
    /// Inserts an item with the given id and text before the item at the given position.
    /// </summary>
    public void InsertMenu(int pos, int id, string item)
    {
        apiInsertMenu(m_SysMenu, pos, (int)(ItemFlags.mfString | ItemFlags.mfByPosition), id, item);
    }

    public void AppendSeparator()
    {
        apiAppendMenu(m_SysMenu, (int)ItemFlags.mfSeparator, 0, "");
    }

    /// <summary>
    /// Adds an item with the given id and text at the end of the menu.
    /// </summary>
    public void AppendMenu(int id, string item)
    {
        apiAppendMenu(m_SysMenu, (int)ItemFlags.mfString, id, item);
    }
}
