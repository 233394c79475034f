/*
 * Declares the timeline contract, which applies values to a skeleton between two times with an
 * alpha, pose and direction, plus an internal list of timeline kinds.
 */
namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixPose pose, MixDirection direction);
		int PropertyId { get; }
	}

	internal enum TimelineType {
		Rotate,
		Translate,
		Scale,
		Shear,
		Attachment,
		Color,
		Deform,
		Event,
		DrawOrder,
		IkConstraint,
		TransformConstraint,
		PathConstraintPosition,
		PathConstraintSpacing,
		PathConstraintMix,
		TwoColor
	}
}
