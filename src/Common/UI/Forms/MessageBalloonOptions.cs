/*
 * Bit flags for message balloon options, combined with bitwise OR.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace ScenarioBuilder.Common.UI.Forms
{
	[Flags]
	public enum MessageBalloonOptions
	{
		
		None = 0,
		
		HorizontalAutoScale = 1,
		
		VerticalAutoScale = 2,
		
		ShowShadow = 4,
		
		AllowObscure = 8,
		
		Timeout = 16,
		
		All = 31,
		
		/// <summary>
		/// 15 is 1|2|4|8, so every flag except Timeout; All, 31, adds Timeout.
		/// </summary>
		Default = 15
	}
}
