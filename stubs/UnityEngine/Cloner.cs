// Stand-in for Unity's Instantiate: copies a GameObject with its children and components, copying the
// fields Unity serialises (public fields of the game's scripts, all state of the engine's own components).
// References to objects inside the original point into the copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Assembly engine = typeof(Object).Assembly;

        public static Object Clone(Object original, Transform parent, Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (src == null)
            {
                Object so = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, so, map);
                so.name = original.name + "(Clone)";
                return so;
            }
            var pairs = new List<(Component, Component)>();
            Host.BeginDefer();
            GameObject copy;
            try
            {
                copy = CopyObject(src, map, pairs);
                copy.name = src.name + "(Clone)";
                if (parent != null) { copy.transform.parentValue = parent; parent.children.Add(copy.transform); }
                foreach (var (a, b) in pairs) CopyFields(a, b, map);
                if (position.HasValue) copy.transform.position = position.Value;
                if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            }
            finally { Host.EndDefer(); }
            return original is GameObject ? copy : (Object)map[original];
        }

        static GameObject CopyObject(GameObject src, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            GameObject dst = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            dst.activeSelfValue = src.activeSelfValue;
            dst.layer = src.layer;
            dst.tag = src.tag;
            map[src] = dst;
            map[src.transform] = dst.transform;
            pairs.Add((src.transform, dst.transform));
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.gameObject = dst;
                if (c is Behaviour cb) ((Behaviour)d).enabledValue = cb.enabledValue;
                dst.components.Add(d);
                map[c] = d;
                pairs.Add((c, d));
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject cc = CopyObject(child.gameObject, map, pairs);
                cc.transform.parentValue = dst.transform;
                dst.transform.children.Add(cc.transform);
            }
            return dst;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type k = src.GetType(); k != null && k != typeof(object); k = k.BaseType)
            {
                bool engineType = k.Assembly == engine;
                foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    object v = CloneValue(f.GetValue(src), map, engineType);
                    if (v != Skip) f.SetValue(dst, v);
                }
            }
        }

        static object CloneValue(object v, Dictionary<object, object> map, bool engineType)
        {
            // A null string, or a null field of a [Serializable] class, stays null in the copy;
            // Unity's serialiser has no null for these, so Unity gives an empty string or a new
            // default instance.
            if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (v is Delegate) return Skip;
            Type t = v.GetType();
            // Here every struct is copied whole; Unity keeps only the structs it can serialise
            // ([Serializable] ones and its own types) and leaves other struct fields of the copy
            // at their default.
            if (t.IsValueType) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) { object e = CloneValue(a.GetValue(i), map, engineType); r.SetValue(e == Skip ? null : e, i); }
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) { object c = CloneValue(e, map, engineType); r.Add(c == Skip ? null : c); }
                return r;
            }
            if (engineType && v is IDictionary) return Activator.CreateInstance(t, v);
            bool serializable = t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
            if (t.Assembly == engine || serializable)
            {
                object r = Activator.CreateInstance(t, true);
                CopyFields(v, r, map);
                return r;
            }
            return Skip;
        }
    }
}
