/*
 * Adds a buy method to the read-only no-ads status.
 */
namespace Acme.Interfaces
{
    public interface INoAdsMarket : IGetNoAdsStatus
    {
        void Buy();
    }
}
