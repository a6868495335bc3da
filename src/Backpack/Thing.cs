namespace Backpack
{
    /// <summary>
    /// An item the player carries; Icon is the name of its sprite.
    /// </summary>
    public class Thing
    {
        public string Icon { get; private set; }

        public Thing(string icon)
        {
            Icon = icon;
        }
    }
}
