/*
 * Spine's four blend modes, from normal drawing to screen blending.
 */
namespace Spine {
	public enum BlendMode {
		normal,
		additive,
		multiply,
		screen,
	}
}
