/*
 * Declares the position, rotate and spacing mode options for path constraints.
 */
namespace Spine {
	public enum PositionMode {
		Fixed,
		Percent
	}

	public enum RotateMode {
		Tangent,
		Chain,
		ChainScale
	}

	public enum SpacingMode {
		Length,
		Fixed,
		Percent
	}
}
