/*
 * Nine anchor points, pairing Center, Left or Right with Center, Top or Bottom; each Description
 * repeats the member name.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum SBEMouseAnchorPosition
	{
		
		/// <summary>
		/// Value 0, so this is the default.
		/// </summary>
		[Description("Center_Center")]
		Center_Center,
		
		[Description("Center_Top")]
		Center_Top,
		
		[Description("Center_Bottom")]
		Center_Bottom,
		
		[Description("Left_Center")]
		Left_Center,
		
		[Description("Left_Top")]
		Left_Top,
		
		[Description("Left_Bottom")]
		Left_Bottom,
		
		[Description("Right_Center")]
		Right_Center,
		
		[Description("Right_Top")]
		Right_Top,
		
		[Description("Right_Bottom")]
		Right_Bottom
	}
}
