/*
 * Lets a component expose its ISkeletonComponent through a read-only property.
 */
using UnityEngine;

namespace Spine.Unity {
	public interface IHasSkeletonComponent {
		ISkeletonComponent SkeletonComponent { get; }
	}
}
