/*
 * Three screenshot capturing modes, Text, Info and FreeCapturing, valued 0 to 2.
 */
using System.Windows.Forms;

namespace ScenarioBuilder.Forms
{
	public enum ScreenshotCapturingMode
	{
		
		Text,
		
		Info,
		
		FreeCapturing
	}
}
