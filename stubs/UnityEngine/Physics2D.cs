// Stand-in for Unity's 2D physics: axis-aligned box colliders, BoxCast as an overlap test, and trigger
// messages (OnTriggerEnter2D on the first frame two colliders overlap, OnTriggerStay2D after) between
// layers that the layer collision matrix lets meet.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual (Vector2 min, Vector2 max) Box => (transform.position, transform.position);
        internal bool Overlaps(Vector2 min, Vector2 max)
        {
            var (a, b) = Box;
            return a.x < max.x && b.x > min.x && a.y < max.y && b.y > min.y;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 offset;
        public Vector2 size = Vector2.one;
        /// <summary>
        /// The box stays axis-aligned whatever the transform's rotation, while Unity's
        /// BoxCollider2D turns with its transform.
        /// </summary>
        internal override (Vector2 min, Vector2 max) Box
        {
            get
            {
                Vector3 c = transform.TransformPoint(offset);
                Vector3 s = transform.lossyScale;
                Vector2 half = new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
                return ((Vector2)c - half, (Vector2)c + half);
            }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>The layer collision matrix (the project's Physics 2D settings): pairs of layers that never meet.</summary>
        static readonly bool[,] ignored = new bool[32, 32];

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) => ignored[layer1, layer2] = ignored[layer2, layer1] = ignore;

        static IEnumerable<Collider2D> Active() => Host.objects.ToArray()
            .Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider2D>()
            .Where(c => c.enabledValue && !c.destroyed);

        /// <summary>A collider on the mask's layers that the box at origin overlaps (distance 0), or that the box meets on its way.</summary>
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 half = new Vector2(Math.Abs(size.x) / 2, Math.Abs(size.y) / 2);
            Vector2 end = origin + (Vector2)Vector3.Normalize(direction) * distance;
            Vector2 min = new Vector2(Math.Min(origin.x, end.x), Math.Min(origin.y, end.y)) - half;
            Vector2 max = new Vector2(Math.Max(origin.x, end.x), Math.Max(origin.y, end.y)) + half;
            return new RaycastHit2D
            {
                collider = Active().FirstOrDefault(c => (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(min, max))
            };
        }

        internal static void SendTriggers()
        {
            Collider2D[] all = Active().ToArray();
            var now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    // Unlike Unity, no Rigidbody2D is needed on either side for a trigger pair to
                    // report.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || ignored[a.gameObject.layer, b.gameObject.layer]) continue;
                    var (min, max) = b.Box;
                    if (a.Overlaps(min, max)) now.Add((a, b));
                }
            var before = touching;
            touching = now;
            // Pairs that stop overlapping just drop out of the set, so OnTriggerExit2D is never
            // sent, unlike Unity.
            foreach (var (a, b) in now)
            {
                string message = before.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Send(a, b, message);
                Send(b, a, message);
            }
        }

        static void Send(Collider2D to, Collider2D other, string message)
        {
            if (to.destroyed || other.destroyed || !to.gameObject.activeInHierarchy) return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabledValue && !mb.destroyed && Messages.Find(mb.GetType(), message) != null)
                    Host.Safe(() => Messages.Call(mb, message, other, false));
        }

        internal static void Reset() => touching.Clear();
    }
}
