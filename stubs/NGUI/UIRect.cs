// Stand-in for NGUI's UIRect: the base of widgets, with four anchors placing its edges from targets' edges.
using System;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
        [NonSerialized] public UIRect rect;

        public AnchorPoint()
        {
        }

        public AnchorPoint(float relative)
        {
            this.relative = relative;
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint(0f);
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public bool isAnchored
    {
        get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
    }

    // Corners in world space: bottom-left, top-left, top-right, bottom-right.
    public abstract Vector3[] worldCorners { get; }

    // Moves and resizes to the edges its anchors give (see Edge).
    protected abstract void OnAnchor();

    // Re-reads which targets are rects themselves; needed after changing a target.
    public void ResetAnchors()
    {
        foreach (var a in new[] { leftAnchor, rightAnchor, bottomAnchor, topAnchor })
        {
            a.rect = a.target != null ? a.target.GetComponent<UIRect>() : null;
        }
    }

    public void UpdateAnchors()
    {
        if (isAnchored)
        {
            OnAnchor();
        }
    }

    void OnEnable()
    {
        ResetAnchors();
    }

    void Start()
    {
        UpdateAnchors();
    }

    // An edge placed from its anchor: lerp(target min, target max, relative) + absolute along the axis
    // (0 = x, 1 = y), in the parent's space; an unanchored edge keeps `current`.
    protected float Edge(AnchorPoint a, int axis, float current)
    {
        if (a.target == null)
        {
            return current;
        }
        var parent = transform.parent;
        float min = float.MaxValue, max = float.MinValue;
        foreach (var corner in TargetCorners(a))
        {
            var p = parent != null ? parent.InverseTransformPoint(corner) : corner;
            float v = axis == 0 ? p.x : p.y;
            min = Mathf.Min(min, v);
            max = Mathf.Max(max, v);
        }
        return min + (max - min) * a.relative + a.absolute;
    }

    // A rect target gives its corners, a root the screen it covers, any other transform a point.
    static Vector3[] TargetCorners(AnchorPoint a)
    {
        if (a.rect != null)
        {
            return a.rect.worldCorners;
        }
        var root = a.target.GetComponent<UIRoot>();
        if (root == null)
        {
            return new[] { a.target.position };
        }
        float h = root.activeHeight * 0.5f;
        float w = h * Screen.width / Screen.height;
        return new[] { a.target.TransformPoint(new Vector3(-w, -h, 0f)), a.target.TransformPoint(new Vector3(w, h, 0f)) };
    }
}
