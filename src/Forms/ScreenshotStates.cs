/*
 * Screenshot states, internal to the assembly; Normal is value 0 and the default.
 */
namespace ScenarioBuilder.Forms
{
	internal enum ScreenshotStates
	{
		
		Normal,
		
		FullRetake,
		
		NormalRetake,
		
		LinkedBitmaps
	}
}
