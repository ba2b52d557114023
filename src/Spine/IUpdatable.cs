/*
 * Anything that can be updated through a parameterless Update call.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
