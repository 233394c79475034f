/*
 * Lists the example body states: idle, running and jumping.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

namespace Spine.Unity.Examples {
    public enum SpineBeginnerBodyState {
        Idle, Running, Jumping
    }
}
