// Stand-in for the Unity engine's Transform and RectTransform: parent/child hierarchy, local and world
// position/rotation/scale, sibling order. Not Unity's source; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        [NonSerialized] Transform parentField;

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        protected internal virtual void CopyLocalTo(Transform t)
        {
            t.localPosition = localPosition;
            t.localRotation = localRotation;
            t.localScale = localScale;
        }

        internal Vector3 ToWorld(Vector3 p)
        {
            Vector3 r = localRotation * Vector3.Scale(localScale, p) + localPosition;
            return parentField == null ? r : parentField.ToWorld(r);
        }

        internal Vector3 ToLocal(Vector3 world)
        {
            Vector3 q = parentField == null ? world : parentField.ToLocal(world);
            Vector3 v = Quaternion.Inverse(localRotation) * (q - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        static float Div(float a, float b) => b == 0f ? 0f : a / b;

        public Vector3 position
        {
            get => parentField == null ? localPosition : parentField.ToWorld(localPosition);
            set => localPosition = parentField == null ? value : parentField.ToLocal(value);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        public Vector3 lossyScale => parentField == null ? localScale : Vector3.Scale(parentField.lossyScale, localScale);

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 right => rotation * Vector3.right;

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 d = worldPosition - position;
            if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        // ---- hierarchy ----
        public Transform parent => parentField;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentField) return;
            Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
            bool wasActive = gameObject.activeInHierarchy;
            AttachTo(p);
            if (worldPositionStays)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            if (p != null) SetScene(p.gameObject.scene, p.gameObject.isAsset);
            FrameLoop.ActiveChanged(gameObject, wasActive);
        }

        internal void AttachTo(Transform p)
        {
            if (parentField != null) parentField.children.Remove(this);
            parentField = p;
            if (p != null) p.children.Add(this);
        }

        void SetScene(FrameLoop.Scene s, bool asset)
        {
            gameObject.scene = s;
            gameObject.isAsset = asset;
            foreach (Transform c in children) c.SetScene(s, asset);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetSiblingIndex(int index)
        {
            // On a transform with no parent this stub leaves the order unchanged, unlike Unity,
            // where a root object's sibling index orders it among the scene's root objects.
            if (parentField == null) return;
            List<Transform> list = parentField.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);
        public void SetAsFirstSibling() => SetSiblingIndex(0);
    }

    // UI transform: a rectangle of sizeDelta around its anchored position (pivot in the middle).
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>
        /// This stub keeps no anchors, so offsets are measured from anchoredPosition alone, which
        /// in Unity matches only a rectangle whose anchors meet at one point and whose pivot is
        /// centred.
        /// </summary>
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * 0.5f;
            set => SetOffsets(value, offsetMax);
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * 0.5f;
            set => SetOffsets(offsetMin, value);
        }

        void SetOffsets(Vector2 min, Vector2 max)
        {
            sizeDelta = max - min;
            anchoredPosition = (min + max) * 0.5f;
        }

        protected internal override void CopyLocalTo(Transform t)
        {
            base.CopyLocalTo(t);
            if (t is RectTransform r) r.sizeDelta = sizeDelta;
        }
    }
}
