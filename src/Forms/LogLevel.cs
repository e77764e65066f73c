/*
 * Four log levels, valued 0 for None through 3 for Ultra.
 */
namespace ScenarioBuilder.Forms
{
	public enum LogLevel
	{
		
		None,
		
		Info,
		
		Debug,
		
		Ultra
	}
}
