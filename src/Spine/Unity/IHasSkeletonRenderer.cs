/*
 * Lets a component expose its SkeletonRenderer through a read-only property.
 */
namespace Spine.Unity {
	public interface IHasSkeletonRenderer {
		SkeletonRenderer SkeletonRenderer { get; }
	}
}
