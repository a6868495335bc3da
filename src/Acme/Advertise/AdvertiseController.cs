namespace Acme.Advertise
{
    /// <summary>
    /// The rooms' handle on full-screen advertising. RoomController takes it, but no placement
    /// (IAdvertiseProvider) is bound in this game, so it has nothing to show yet.
    /// </summary>
    public class AdvertiseController
    {
    }
}
