namespace Acme.Trade
{
    /// <summary>
    /// An item of the store and the inventory; the interfaces only pass it around.
    /// </summary>
    public class Product
    {
    }
}
