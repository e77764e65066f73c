/*
 * Names four sides plus an Auto choice for an anchor quadrant.
 */
namespace ScenarioBuilder.Common.UI.Forms
{
	public enum AnchorQuadrant
	{
		Top,
		Bottom,
		Left,
		Right,
		Auto
	}
}
