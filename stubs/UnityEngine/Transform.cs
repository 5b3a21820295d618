// Stand-in for the engine's Transform and RectTransform: hierarchy and local/world placement.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform ParentRef;
        internal readonly List<Transform> Children = new();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = Quaternion.Normalize(value); }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Vector3 position
        {
            get => ParentRef is null ? _localPosition : ParentRef.TransformPoint(_localPosition);
            set => _localPosition = ParentRef is null ? value : ParentRef.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => ParentRef is null ? _localRotation : ParentRef.rotation * _localRotation;
            set => localRotation = ParentRef is null ? value : Quaternion.Inverse(ParentRef.rotation) * Quaternion.Normalize(value);
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>
        /// A plain per-axis product of scales here, while Unity derives lossyScale from the world
        /// matrix, so the two differ under rotated, non-uniformly scaled parents.
        /// </summary>
        public Vector3 lossyScale => ParentRef is null ? _localScale : Vector3.Scale(ParentRef.lossyScale, _localScale);

        public Vector3 TransformPoint(Vector3 point)
        {
            Vector3 in_parent = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return ParentRef is null ? in_parent : ParentRef.TransformPoint(in_parent);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 in_parent = ParentRef is null ? point : ParentRef.InverseTransformPoint(point);
            Vector3 p = Quaternion.Inverse(_localRotation) * (in_parent - _localPosition);
            return new Vector3(p.x / _localScale.x, p.y / _localScale.y, p.z / _localScale.z);
        }

        public Transform parent => ParentRef;

        public Transform root => ParentRef is null ? this : ParentRef.root;

        public void SetAsLastSibling()
        {
            List<Transform> siblings = ParentRef?.Children;
            // A root transform is left where it is here, while Unity also reorders root objects
            // within their scene.
            if (siblings is null)
                return;
            siblings.Remove(this);
            siblings.Add(this);
        }

        public void SetParent(Transform new_parent) => SetParent(new_parent, true);

        public void SetParent(Transform new_parent, bool world_position_stays)
        {
            if (new_parent is not null && new_parent.IsDestroyed)
                new_parent = null;
            Vector3 world_position = position, world_scale = lossyScale;
            Quaternion world_rotation = rotation;
            bool was_active = gameObject.activeInHierarchy;
            if (ParentRef is null)
                World.Roots.Remove(gameObject);
            else
                ParentRef.Children.Remove(this);
            ParentRef = new_parent;
            if (new_parent is null)
                World.Roots.Add(gameObject);
            else
                new_parent.Children.Add(this);
            if (world_position_stays)
            {
                position = world_position;
                rotation = world_rotation;
                Vector3 parent_scale = new_parent is null ? Vector3.one : new_parent.lossyScale;
                _localScale = new Vector3(world_scale.x / parent_scale.x, world_scale.y / parent_scale.y, world_scale.z / parent_scale.z);
            }
            World.ActivityChanged(gameObject, was_active);
        }

        // Enumerates a snapshot of the children, so destroying them while looping is safe.
        public IEnumerator GetEnumerator() => Children.ToArray().GetEnumerator();
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Just the local x and y here, while in Unity it is measured from the anchor reference
            // point.
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        public Vector2 sizeDelta { get; set; }
    }
}
