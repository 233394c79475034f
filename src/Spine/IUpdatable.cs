/*
 * Declares one parameterless Update method for objects that get updated.
 */
namespace Spine {
	public interface IUpdatable {
		void Update ();
	}
}
