/*
 * Declares a callback type that takes a single Spine event.
 */
using UnityEngine;
using UnityEngine.Playables;
using Spine;
using Spine.Unity;
using Spine.Unity.Playables;

namespace Spine.Unity.Playables {
	public delegate void SpineEventDelegate (Event e);
}
