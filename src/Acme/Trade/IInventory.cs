/*
 * Inventory contract that keeps a count per product, changed by giving, taking or setting.
 */
namespace Acme.Trade
{
    public interface IInventory
    {
        void Give(Product product, int quantity);
        void Take(Product product, int quantity);

        int Count(Product product);
        void Set(Product product, int quantity);

        Product[] Products { get; }
    }
}
