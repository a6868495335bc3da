// Stand-in for NGUI's UIWidget: a coloured rectangle of whole-pixel size, centred on its transform.
using UnityEngine;

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(2, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(2, value); }
    }

    public float aspectRatio
    {
        get { return (float)mWidth / mHeight; }
    }

    public override Vector3[] worldCorners
    {
        get
        {
            float w = mWidth * 0.5f, h = mHeight * 0.5f;
            var t = transform;
            return new[]
            {
                t.TransformPoint(new Vector3(-w, -h, 0f)), t.TransformPoint(new Vector3(-w, h, 0f)),
                t.TransformPoint(new Vector3(w, h, 0f)), t.TransformPoint(new Vector3(w, -h, 0f))
            };
        }
    }

    // (x, y) is the bottom-left corner in the parent's space.
    public void SetRect(float x, float y, float width, float height)
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f, p.z);
        this.width = Mathf.RoundToInt(width);
        this.height = Mathf.RoundToInt(height);
    }

    // Snaps the position to whole pixels.
    public void MakePixelPerfect()
    {
        var p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(p.x), Mathf.Round(p.y), p.z);
    }

    protected override void OnAnchor()
    {
        var p = transform.localPosition;
        float left = Edge(leftAnchor, 0, p.x - mWidth * 0.5f);
        float right = Edge(rightAnchor, 0, p.x + mWidth * 0.5f);
        float bottom = Edge(bottomAnchor, 1, p.y - mHeight * 0.5f);
        float top = Edge(topAnchor, 1, p.y + mHeight * 0.5f);
        SetRect(left, bottom, right - left, top - bottom);
    }
}
