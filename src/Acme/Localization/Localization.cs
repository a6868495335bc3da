/*
 * Localization is split into three contracts: lookup by domain key with change listeners, internal
 * lookup by id or by separate domain and key with a change signal, and language choice with
 * stepping.
 */
namespace Acme.Localization
{
    public interface ILocalization
    {
        string Get(string domainKey);
        void   Listen(System.Action listener);
        void   Unlisten(System.Action listener);
    }

    public interface ILocalizationInternal
    {
        string  GetById(string id);
        string  Get(string domain, string key);
        LocalizationSignal.OnLanguageChanged OnLanguageChanged { get; }
    }

    public interface ILocalizationLanguage
    {
        Language[] AvailableLanguages { get; }
        Language CurrentLanguage { get; set; }
        void NextLanguage();
        void PreviousLanguage();
    }
}
