/*
 * Four image name options, each with a Description equal to its own name.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum SBEImageNameOption
	{
		
		[Description("Comp_Trx_Img")]
		Comp_Trx_Img,
		
		[Description("Trx_Img")]
		Trx_Img,
		
		[Description("Img")]
		Img,
		
		[Description("None")]
		None
	}
}
