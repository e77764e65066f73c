/*
 * Click, double-click, down and up actions for each of the left, middle and right mouse buttons,
 * plus None. Each member's Description attribute repeats the member name, so the description text
 * and ToString agree.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum SBEMouseAction
	{
		
		[Description("Left_Click")]
		Left_Click,
		
		[Description("Left_DoubleClick")]
		Left_DoubleClick,
		
		[Description("Left_Down")]
		Left_Down,
		
		[Description("Left_Up")]
		Left_Up,
		
		[Description("Middle_Click")]
		Middle_Click,
		
		[Description("Middle_DoubleClick")]
		Middle_DoubleClick,
		
		[Description("Middle_Down")]
		Middle_Down,
		
		[Description("Middle_Up")]
		Middle_Up,
		
		[Description("Right_Click")]
		Right_Click,
		
		[Description("Right_DoubleClick")]
		Right_DoubleClick,
		
		[Description("Right_Down")]
		Right_Down,
		
		[Description("Right_Up")]
		Right_Up,
		
		/// <summary>
		/// None comes last, so its value is 12, not 0; a default-initialized field holds
		/// Left_Click.
		/// </summary>
		[Description("None")]
		None
	}
}
