/*
 * Declares P/Invoke bindings to kernel32 functions for global atoms and for locking global memory
 * handles.
 */
using System;
using System.Runtime.InteropServices; 

namespace ScenarioBuilder.Utils
{
	public class Kernel32
	{
		/// <summary>
		/// GlobalAddAtom returns 0 on failure and raises the atom's reference count, which
		/// GlobalDeleteAtom lowers.
		/// </summary>
		[DllImport("kernel32.dll",PreserveSig = true)]
		public static extern int GlobalAddAtom(string Name);

		[DllImport("kernel32.dll")]
		public static extern int GlobalDeleteAtom(int atom);

		[DllImport("kernel32.dll",EntryPoint="GlobalLock")]
		public static extern IntPtr GlobalLock(IntPtr hMem);

		[DllImport("kernel32.dll",EntryPoint="GlobalUnlock")]
		public static extern bool GlobalUnlock(IntPtr hMem);
	}
}
