/*
 * Four kinds of new scenario, from OpenWebApp (value 0) to ManualScript (value 3).
 */
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Nodes;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;
using ScenarioBuilder.Utils;

namespace ScenarioBuilder.Forms
{
	public enum NewScenarioKind
	{
		
		OpenWebApp,
		
		StartExeApp,
		
		ClickAppIcon,
		
		ManualScript
	}
}
