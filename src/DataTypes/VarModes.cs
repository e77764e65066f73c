/*
 * Two modes, next and random; next is value 0 and the default.
 */
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum VarModes
	{
		
		next,
		
		random
	}
}
