// Stand-in for Unity's Transform and RectTransform: hierarchy, local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform Parent;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return Parent; } set { SetParent(value, true); } }
        public Transform root => Parent == null ? this : Parent.root;
        public int childCount => Children.Count;
        /// <summary>
        /// An index out of range throws the List's ArgumentOutOfRangeException here, where Unity
        /// throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => Children[index];

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (ReferenceEquals(p, Parent)) return;
            for (var t = p; t != null; t = t.Parent)
                if (ReferenceEquals(t, this)) throw new InvalidOperationException("Cannot parent a transform under itself.");
            (Vector3 wp, Vector3 ws, Quaternion wr) = (position, lossyScale, rotation);
            Attach(p);
            if (worldPositionStays)
            {
                (position, rotation) = (wp, wr);
                var ps = p == null ? Vector3.one : p.lossyScale;
                localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            Host.Refresh(this);
        }

        internal void Attach(Transform p)
        {
            Parent?.Children.RemoveAll(c => ReferenceEquals(c, this));
            Parent = p;
            p?.Children.Add(this);
        }

        public Vector3 localEulerAngles => localRotation.eulerAngles;

        public Vector3 position
        {
            get { return Parent == null ? localPosition : Parent.TransformPoint(localPosition); }
            set { localPosition = Parent == null ? value : Parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
            set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        /// <summary>
        /// Scales are multiplied component by component and rotation is ignored, so under a rotated
        /// parent with non-uniform scale this differs from Unity's lossyScale, which comes from the
        /// world matrix.
        /// </summary>
        public Vector3 lossyScale => Parent == null ? localScale : Vector3.Scale(Parent.lossyScale, localScale);

        public Vector3 TransformPoint(Vector3 p)
        {
            var v = localPosition + localRotation * Vector3.Scale(localScale, p);
            return Parent == null ? v : Parent.TransformPoint(v);
        }

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var v = Quaternion.Inverse(localRotation) * ((Parent == null ? p : Parent.InverseTransformPoint(p)) - localPosition);
            return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
        }

        private static float Div(float a, float b) => b == 0 ? 0 : a / b;

        // Unity turns a GameObject's Transform into a RectTransform when one is added.
        internal RectTransform ToRect()
        {
            if (this is RectTransform r) return r;
            r = new RectTransform { localPosition = localPosition, localRotation = localRotation, localScale = localScale, Go = Go, Parent = Parent };
            if (Parent != null) Parent.Children[Parent.Children.IndexOf(this)] = r;
            Children.ForEach(c => (c.Parent = r).Children.Add(c));
            Go.Parts[0] = r;
            Dead = true;
            return r;
        }
    }

    // Anchors and pivot stay at Unity's default (the centre), so the rect is sizeDelta centred on the transform.
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100, 100);

        public Rect rect => new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y);
    }
}
