/*
 * Exposes the current language as a readable and writable string.
 */
namespace Acme
{
    public interface ILanguageSettings
    {
        string CurrentLanguage { get; set; }
    }
}
