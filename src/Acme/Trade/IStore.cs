/*
 * Store contract for buying products, optionally with a handler, checking ownership and
 * affordability, restoring purchases and reading localized prices by uid.
 */
using System;

namespace Acme.Trade
{
    public interface IStore
    {
        void Restore();

        void Buy(Product product);
        void Buy(Product product, Action<Product> handler);
        
        bool Bought(Product product);
        bool CanAfford(Product product);

        Product[] Bought();
        Product[] Selling();

        Product LastPurchase { get; }

        string LocalizedPrice(string uid);
    }
}
