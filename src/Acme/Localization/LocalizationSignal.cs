/*
 * Declares the Zenject signal that is fired when the current language changes.
 */
namespace Acme.Localization {
    public class LocalizationSignal {
        public class OnLanguageChanged : Zenject.Signal<OnLanguageChanged> {
        }
    }
}
