/*
 * Three horizontal positions, left, center and right; left is value 0.
 */
namespace DiagramItem
{
	public enum ModulePosition
	{
		left,
		center,
		right
	}
}
