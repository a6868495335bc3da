/*
 * Read-only access to a currency amount held as one integer.
 */
namespace Acme.Interfaces
{
    public interface IGetCurrencyAmount
    {
        int Currency { get; }
    }
}
