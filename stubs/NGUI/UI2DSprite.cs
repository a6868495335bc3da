// Stand-in for NGUI's UI2DSprite: a widget showing a Unity Sprite; the game only moves and scales it.
public class UI2DSprite : UIWidget
{
}
