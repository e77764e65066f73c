/*
 * Modifier values with the same numbers as ModifierKeys, in a plain int enum.
 */
using System.Windows.Forms;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Rows;
using ScenarioBuilder.DataTypes;
using ScenarioBuilder.Forms;

namespace ScenarioBuilder.Utils
{
	public enum Modifiers
	{
		
		MOD_ALT = 1,
		
		/// <summary>
		/// Takes the value after 1, so it is 2, like ModifierKeys.Control.
		/// </summary>
		MOD_CONTROL,
		
		MOD_SHIFT = 4,
		
		MOD_WIN = 8
	}
}
