using System;
using System.Runtime.InteropServices; 

namespace ScenarioBuilder.Utils
{
    public class User32
    {
        /// <summary>
        /// fsModifiers holds the modifier flags and vk the virtual key code; a false result means
        /// the hotkey was not registered.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "RegisterHotKey", CharSet = CharSet.Unicode)]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);
    }	
}
