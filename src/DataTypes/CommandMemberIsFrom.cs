/*
 * Three sources a command member's value can come from, valued 0 to 2.
 */
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum CommandMemberIsFrom
	{
		
		ATTRIBUTE,
		
		ATTRIBUTEINCHILDNODE,
		
		TEXTINCHILDNODE
	}
}
