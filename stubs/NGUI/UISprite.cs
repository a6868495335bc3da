// Stand-in for NGUI's UISprite: a widget showing a sprite of an atlas, picked by name.
using System.Collections.Generic;
using UnityEngine;

public class UISprite : UIWidget
{
    // Stand-in only: native sprite sizes by name, which NGUI reads from the atlas; the host fills it.
    public static readonly Dictionary<string, Vector2> Sizes = new Dictionary<string, Vector2>();

    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }

    // A sprite missing from the table keeps the current size.
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Vector2 size;
        if (mSpriteName != null && Sizes.TryGetValue(mSpriteName, out size))
        {
            width = Mathf.RoundToInt(size.x);
            height = Mathf.RoundToInt(size.y);
        }
    }
}
