/*
 * Zenject installer that wires the localization services. It declares the OnLanguageChanged signal
 * and binds the serialized data and groups assets. It uses PlayerPrefsDataService as the store and
 * binds the detector, cache, provider and LocalizationManager as singletons.
 */
using UnityEngine;
using Zenject;
using ModestTree;
using Acme.Cloud.DataService;

namespace Acme.Localization{
    public class LocalizationInstaller : MonoInstaller {
        [SerializeField] private LocalizationData   _data;
        [SerializeField] private LanguageGroups     _groups;

        public override void InstallBindings() {
            InstallSignals();

            // LanguageDetector needs the data, the groups and a store for the saved language.
            Container.BindInstance( _data );
            Container.BindInstance( _groups );
            Container.Bind<IDataService>().To<PlayerPrefsDataService>().AsSingle();

            // AsSingle on the same concrete type makes the IInitializable and
            // ILocalizationLanguage bindings share one LanguageDetector. The language set in
            // Initialize is therefore the one the provider reads. The same sharing applies to the
            // two LocalizationProvider bindings.
            Container.Bind<IInitializable>().To<LanguageDetector>().AsSingle();
            Container.Bind<ILocalizationLanguage>().To<LanguageDetector>().AsSingle();
            Container.Bind<LocalizationCache>().To<LocalizationCache>().AsSingle();
            Container.Bind<LocalizationProvider>().To<LocalizationProvider>().AsSingle();
            Container.Bind<ILocalizationInternal>().To<LocalizationProvider>().AsSingle();
            Container.Bind<ILocalization>().To<LocalizationManager>().AsSingle();
        }

        private void InstallSignals() {
            Container.BindSignal<LocalizationSignal.OnLanguageChanged>();
        }
    }
}
