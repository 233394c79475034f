/*
 * Exposes a component's SkeletonDataAsset and Skeleton as read-only properties.
 */
namespace Spine.Unity {
	public interface ISkeletonComponent {
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}
}
