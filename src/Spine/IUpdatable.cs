/*
 * Spine contract for objects that recompute their state in one Update call.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
