/*
 * Spine choice between fixed and percentage-based position values.
 */
namespace Spine {
	public enum PositionMode {
		Fixed, Percent
	}
}
