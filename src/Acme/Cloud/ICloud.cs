/*
 * Declares flags for which save-game versions exist, and the currency kinds a transaction can use.
 */
namespace Acme.Cloud
{
    public interface ISaveGameTypeChecker
    {
        bool HasCloudVersion { get; }
        bool HasOldVersion { get; }
        bool HasSavedVersion { get; }
        bool FirstRun { get; }
    }

    public enum TransactionCurrency
    {
        Coins,
        Money,
        Initial,
        Gift,
    }
}
