using UnityEngine;

namespace Spine.Unity {
	/// <summary>Defines methods for a component that animates a skeleton.</summary>
	public interface ISkeletonAnimation {
		/// <summary>
		/// The sender passes itself, so one handler can serve several skeletons.
		/// </summary>
		event UpdateBonesDelegate UpdateLocal;
		event UpdateBonesDelegate UpdateWorld;
		event UpdateBonesDelegate UpdateComplete;

		Skeleton Skeleton { get; }
	}

	public delegate void UpdateBonesDelegate (ISkeletonAnimation animated);
}
