// The host's part of animation: Unity's clips are art and are not here, so this sends the animation
// events that a clip would send, by SendMessage on the animated object, once its state has played
// for the event's time.
using System.Collections.Generic;
using UnityEngine;

public class ClipEvents : MonoBehaviour
{
    [System.Serializable] public class Clip
    {
        public string state;
        public float at;
        public string message;
        public object argument;
        /// <summary>When set, the state the controller goes on to at this time (a transition on exit time).</summary>
        public string next;
    }

    public Animator animator;
    /// <summary>Plays on real time, as an animator in unscaled mode does (it runs while the game is paused).</summary>
    public bool unscaledTime;
    public List<Clip> clips = new List<Clip>();
    int seenPlay = -1;
    float played, lastFrame;
    readonly HashSet<Clip> fired = new HashSet<Clip>();

    float Now => unscaledTime ? Time.unscaledTime : Time.time;

    void Update()
    {
        // The clip time runs at the animator's speed: at speed 0 (a stun's freeze) it stands and no event is sent.
        played += (Now - lastFrame) * animator.speed;
        lastFrame = Now;
        if (animator.playCount != seenPlay)
        {
            seenPlay = animator.playCount;
            played = 0;
            fired.Clear();
        }
        if (animator.speed == 0) return;
        foreach (Clip c in clips.ToArray())
        {
            if (c.state != animator.currentState || fired.Contains(c) || played < c.at) continue;
            fired.Add(c);
            if (c.message != null && c.argument == null) animator.gameObject.SendMessage(c.message);
            else if (c.message != null) animator.gameObject.SendMessage(c.message, c.argument);
            if (c.next != null) animator.Play(c.next, -1, 0);
            if (animator.playCount != seenPlay) break;
        }
    }
}
