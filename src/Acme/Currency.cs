/*
 * Currency and no-ads contracts, where read-only getters are extended by interfaces that add
 * giving, taking or setting; the `new` property adds a setter to HasNoAds.
 */
using Acme.Interfaces;

namespace Acme
{
    public interface ICurrencyAmount : IGetCurrencyAmount
    {
        void Give(int amount);
        void Take(int amount);
    }

    public interface IGetNoAdsStatus
    {
        bool HasNoAds { get; }
    }

    public interface INoAdsStatus : IGetNoAdsStatus
    {
        new bool HasNoAds { get; set; }
    }
}
