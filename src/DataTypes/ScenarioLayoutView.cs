/*
 * Three layout views; Awplayer checks for Recorder and Editor when a run ends.
 */
using System.ComponentModel;
using System.Windows.Forms;
namespace ScenarioBuilder.DataTypes
{
	public enum ScenarioLayoutView
	{
		
		Editor,
		
		Graphical,
		
		Recorder
	}
}
