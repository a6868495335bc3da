// Stand-in for NGUI's UI2DSprite: a widget showing a Unity Sprite.
using UnityEngine;

public class UI2DSprite : UIWidget
{
    [SerializeField] Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }

    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        if (mSprite != null)
        {
            width = Mathf.RoundToInt(mSprite.rect.width);
            height = Mathf.RoundToInt(mSprite.rect.height);
        }
    }
}
