// Stand-in for NGUI's UISprite: a widget showing a sprite of an atlas, picked by name.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
