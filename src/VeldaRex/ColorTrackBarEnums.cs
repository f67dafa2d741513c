/*
 * Declares three enums for corner shape, orientation, and four sides.
 */
using System.Windows.Forms;

namespace VeldaRex
{
	public enum CornerStyles
	{
		Rounded,
		Square
	}

	public enum Orientations
	{
		Vertical,
		Horizontal
	}

	public enum Poles
	{
		Left,
		Right,
		Top,
		Bottom
	}

}
