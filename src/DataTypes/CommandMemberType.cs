/*
 * Seven kinds of command member value, from TIMETYPE (0) to ARRAYTYPE (6).
 */
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum CommandMemberType
	{
		
		TIMETYPE,
		
		INTTYPE,
		
		STRINGTYPE,
		
		FLOATTYPE,
		
		STRINGARRAYTYPE,
		
		INTARRAYTYPE,
		
		ARRAYTYPE
	}
}
