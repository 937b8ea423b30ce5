// Stand-in for UnityEngine.Transform and RectTransform (the Unity engine is not served by a registry).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get => _localPosition; set => _localPosition = value; }
        public Quaternion localRotation { get => _localRotation; set => _localRotation = value; }
        public Vector3 localScale { get => _localScale; set => _localScale = value; }

        public Transform parent => _parent;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public Vector3 position
        {
            get => _parent == null ? _localPosition : _parent.TransformPoint(_localPosition);
            set => _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => _parent == null ? _localRotation : _parent.rotation * _localRotation;
            set => _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        /// <summary>
        /// Multiplies scales down the parent chain component by component and ignores rotation.
        /// Unity's lossyScale comes from the world matrix, so it differs from this under a rotated
        /// parent with non-uniform scale.
        /// </summary>
        public Vector3 lossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale);

        public Vector3 up => rotation * Vector3.up;

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = _localPosition + _localRotation * Vector3.Scale(_localScale, point);
            return _parent == null ? p : _parent.TransformPoint(p);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = _parent == null ? point : _parent.InverseTransformPoint(point);
            var unscaled = Quaternion.Inverse(_localRotation) * (p - _localPosition);
            return new Vector3(Divide(unscaled.x, _localScale.x), Divide(unscaled.y, _localScale.y), Divide(unscaled.z, _localScale.z));
        }

        private static float Divide(float a, float b) => b == 0 ? 0 : a / b;

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            _parent?.children.Remove(this);
            _parent = newParent;
            _parent?.children.Add(this);
            // This stub restores only world position and rotation and leaves localScale as it was.
            // Unity also changes the local scale to keep the world scale.
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
            if (wasActive != gameObject.activeInHierarchy) Engine.ActiveChanged(gameObject, !wasActive);
        }

        /// <summary>
        /// Rotates by the Euler angles about its own axes.
        /// </summary>
        public void Rotate(Vector3 eulers) { _localRotation = _localRotation * Quaternion.Euler(eulers); }

        /// <summary>
        /// Moves along its own axes.
        /// </summary>
        public void Translate(Vector3 translation) { position += rotation * translation; }

        public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
    }

    /// <summary>
    /// Anchored at the parent's centre with a centred pivot, so the anchored position is the local
    /// position's x and y.
    /// </summary>
    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 _sizeDelta;

        public Vector2 sizeDelta { get => _sizeDelta; set => _sizeDelta = value; }

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
