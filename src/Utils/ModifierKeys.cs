/*
 * Modifier key flags stored as uint, combined with OR; Control|Shift is 6.
 */
using System;

namespace ScenarioBuilder.Utils
{
	[Flags]
	public enum ModifierKeys : uint
	{
		
		None = 0u,
		
		Alt = 1u,
		
		Control = 2u,
		
		Shift = 4u,
		
		Win = 8u
	}
}
