/*
 * Declares mix pose and mix direction enums and an updatable, ordered constraint interface.
 */
namespace Spine {
    public enum MixPose {
        Setup,
        Current,
        CurrentLayered
    }

	public enum MixDirection {
		In,
		Out
	}

    public interface IConstraint : IUpdatable {
        int Order { get; }
    }
}
