using UnityEngine;
using Zenject;
using ModestTree;

namespace Acme.Localization{
    public class LocalizationInstaller : MonoInstaller {
        public override void InstallBindings() {
            InstallSignals();

            // The IInitializable binding makes Zenject call Initialize at startup, which sets the
            // first language.
            Container.Bind<IInitializable>().To<LanguageDetector>().AsSingle();
            Container.Bind<ILocalizationLanguage>().To<LanguageDetector>().AsSingle();
            Container.Bind<LocalizationCache>().To<LocalizationCache>().AsSingle();
            Container.Bind<LocalizationProvider>().To<LocalizationProvider>().AsSingle();
            Container.Bind<ILocalizationInternal>().To<LocalizationProvider>().AsSingle();
            // Callers outside the module use ILocalization; ILocalizationInternal also exposes id
            // lookups and the signal.
            Container.Bind<ILocalization>().To<LocalizationManager>().AsSingle();
        }

        private void InstallSignals() {
            Container.BindSignal<LocalizationSignal.OnLanguageChanged>();
        }
    }
}
