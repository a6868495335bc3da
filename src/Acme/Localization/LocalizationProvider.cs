/*
 * Two-layer text lookup. LocalizationManager accepts "Domain.Key" strings, splits them and
 * forwards the parts to LocalizationProvider. The provider resolves the key through
 * LocalizationCache and reads its text for the detector's current language. The manager's Listen
 * and Unlisten forward to the shared OnLanguageChanged signal.
 */
using System;
using ModestTree;
using Zenject;

namespace Acme.Localization {
    public class LocalizationManager : ILocalization {
        private readonly ILocalizationInternal _localizationInternal;

        [Inject]
        public LocalizationManager( ILocalizationInternal localizationInternal ) {
            _localizationInternal = localizationInternal;
        }

        public string Get( string domainKey ) {
            // After this check, only the first two dot-separated pieces are used, so "A.B.C" asks
            // for domain A and key B.
            Assert.That( domainKey.Contains( "." ), "Key need to contain a Domain and Key value name, like \"Domain.Key\"!" );
            String[] chunks = domainKey.Split( '.' );
            return _localizationInternal.Get( chunks[ 0 ], chunks[ 1 ] );
        }

        public void Listen( Action listener ) {
            _localizationInternal.OnLanguageChanged.Listen( listener );
        }

        public void Unlisten( Action listener ) {
            _localizationInternal.OnLanguageChanged.Unlisten( listener );
        }
    }

    public class LocalizationProvider : ILocalizationInternal {
        private readonly LocalizationCache  data;
        private readonly ILocalizationLanguage language;

        [Inject]
        public LocalizationProvider( LocalizationCache data, ILocalizationLanguage language, LocalizationSignal.OnLanguageChanged onLanguageChanged ) {
            this.data  = data;
            this.language  = language;
            OnLanguageChanged = onLanguageChanged;
        }

        public LocalizationSignal.OnLanguageChanged OnLanguageChanged { get; private set; }

        /// <summary>
        /// Gets the text by ID.
        /// </summary>
        /// <returns>The localized string</returns>
        /// <param name="id">ID.</param>
        public string GetById( string id ) {
            // Returns the key's text for the current language. Key.Get returns an empty string
            // when that language has no value.
            return data.FindById( id ).Get( language.CurrentLanguage );
        }

        public string Get( string domain, string key ) {
            // Dots are rejected in either part, so a combined "domain.key" cannot be passed in a
            // single argument.
            Assert.That( !domain.Contains( "." ) && !key.Contains( "." ), "Invalid \"domain.key\" format! For " + domain + "." + key );
            var found = data.Find( domain, key );
            Assert.IsNotNull( found, "Key \"" + domain + "." + key + "\" not found!" );
            return found.Get( language.CurrentLanguage );
        }
    }
}
