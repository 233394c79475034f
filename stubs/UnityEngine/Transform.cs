// Stand-in for UnityEngine.Transform and RectTransform: a parent/child hierarchy with local position,
// rotation (kept as Euler angles) and scale, and world values computed through the parents.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum Space { World, Self }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        internal Vector3 localEuler;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentValue;
            set
            {
                // Reparenting never changes localScale here, so world scale follows the new
                // parent, while Unity adjusts local scale to keep world scale.
                if (parentValue == value) return;
                Vector3 pos = position;
                Quaternion rot = rotation;
                bool plain = (parentValue == null || parentValue.rotation.IsIdentity) && (value == null || value.rotation.IsIdentity);
                bool before = gameObject.activeInHierarchy;
                parentValue?.children.Remove(this);
                parentValue = value;
                value?.children.Add(this);
                position = pos;
                if (!plain) rotation = rot;
                if (before != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !before);
            }
        }
        /// <summary>
        /// With false, only the local position is restored, while Unity keeps local rotation and
        /// scale too.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (worldPositionStays) { parent = p; return; }
            Vector3 lp = localPosition;
            parent = p;
            localPosition = lp;
        }

        public Transform root => parentValue == null ? this : parentValue.root;
        public int childCount => children.Count;

        public Quaternion localRotation
        {
            get => Quaternion.Euler(localEuler);
            set => localEuler = value.eulerAngles;
        }
        public Vector3 localEulerAngles
        {
            get => new Vector3(Mathf.Repeat360(localEuler.x), Mathf.Repeat360(localEuler.y), Mathf.Repeat360(localEuler.z));
            set => localEuler = value;
        }
        public Quaternion rotation
        {
            get => parentValue == null ? localRotation : parentValue.rotation * localRotation;
            set => localRotation = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value;
        }
        public Vector3 eulerAngles
        {
            get => parentValue == null || parentValue.rotation.IsIdentity ? localEulerAngles : rotation.eulerAngles;
            set
            {
                if (parentValue == null || parentValue.rotation.IsIdentity) localEuler = value;
                else rotation = Quaternion.Euler(value);
            }
        }
        public Vector3 lossyScale => parentValue == null ? localScale : Vector3.Scale(parentValue.lossyScale, localScale);

        public Vector3 position
        {
            get => parentValue == null ? localPosition : parentValue.TransformPoint(localPosition);
            set => localPosition = parentValue == null ? value : parentValue.InverseTransformPoint(value);
        }
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public Vector3 right
        {
            get => rotation * Vector3.right;
            set => rotation = Quaternion.FromToRotation(Vector3.right, value);
        }
        public Vector3 up
        {
            get => rotation * Vector3.up;
            set => rotation = Quaternion.FromToRotation(Vector3.up, value);
        }

        public void Translate(Vector3 v) => Translate(v, Space.Self);
        public void Translate(Vector3 v, Space space) => position += space == Space.Self ? rotation * v : v;
        public void Rotate(Vector3 euler) => localRotation = localRotation * Quaternion.Euler(euler);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        /// <summary>
        /// There are no anchors or pivot, so rect is always centred on the transform's origin.
        /// </summary>
        public Vector2 sizeDelta = new Vector2(100, 100);
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}
