/*
 * Holds the current language and keeps it in step with a saved preference. Initialize reads the
 * stored value from the data service. With nothing stored, it maps the OS language through
 * LanguageGroups. PreviousLanguage and NextLanguage cycle through the languages listed in
 * LocalizationData, store the choice and fire OnLanguageChanged.
 */
using System;
using Acme.Cloud.DataService;
using UnityEngine;
using Zenject;

namespace Acme.Localization {
    public class LanguageDetector : ILocalizationLanguage, IInitializable {
        private Language                        _currentLanguage;
        /// <summary>
        /// Data-service key under which the selected language is stored as its integer enum value.
        /// </summary>
        private const string                    SavedLanguage = "AcmeLanguage.Selected";

        private readonly LocalizationSignal.OnLanguageChanged   _onLanguageChanged;
        private readonly LocalizationData       _localizationData;
        private readonly IDataService           _dataService;
        private readonly LanguageGroups         _groups;

        [Inject]
        public LanguageDetector( LocalizationData data, IDataService dataService, LanguageGroups groups, LocalizationSignal.OnLanguageChanged onLanguageChanged ) {
            _localizationData          = data;
            _onLanguageChanged         = onLanguageChanged;
            _dataService               = dataService;
            _groups                    = groups;
        }

        public Language CurrentLanguage {
            get { return _currentLanguage; }
            // Every assignment fires OnLanguageChanged, even when the value does not change.
            set {
                _currentLanguage = value;
                _onLanguageChanged.Fire();
            }
        }

        public Language[] AvailableLanguages {
            get { return _localizationData.Languages; }
        }

        public void Initialize() {
            // A value of -1 means no choice has been saved yet. Any other stored int is cast
            // directly back to Language.
            var savedLanguage = _dataService.GetInt( SavedLanguage, -1 );
            if ( savedLanguage == -1 ) {
                var osLanguage  = LanguageGroups.Convert( Application.systemLanguage );
                CurrentLanguage = _groups.FindSubstitution( AvailableLanguages, osLanguage );
            }
            else {
                CurrentLanguage = (Language) savedLanguage;
            }
        }

        public void PreviousLanguage() {
            // IndexOf gives -1 for a language missing from the list, which makes this -2.
            Int32 index = Array.IndexOf( AvailableLanguages, CurrentLanguage ) - 1;
            // Stepping back wraps to the end. With 4 languages and the current one at index 0, the
            // index becomes -1 and then 3, the last entry. A missing current language gives -2 + 4
            // = 2.
            if ( index < 0 ) {
                index += AvailableLanguages.Length;
            }
            CurrentLanguage = AvailableLanguages[ index ];
            _dataService.SetInt( SavedLanguage, (int) CurrentLanguage );
            _onLanguageChanged.Fire();
        }

        public void NextLanguage() {
            // With 4 languages and the current one at index 3, the index 4 % 4 wraps to 0. A
            // current language missing from the list gives -1 + 1 = 0, the first entry.
            Int32 index     = Array.IndexOf( AvailableLanguages, CurrentLanguage ) + 1;
            CurrentLanguage = AvailableLanguages[ index % AvailableLanguages.Length ];
            _dataService.SetInt( SavedLanguage, (int) CurrentLanguage );
            _onLanguageChanged.Fire();
        }
    }
}
