/*
 * Component that supplies localized text for its serialized id. Once injected it subscribes to
 * OnLanguageChanged. On each change it sends the text for _id to the single listener set through
 * Listen, but only if that listener exists and all three fields are filled.
 */
using System;
using UnityEngine;
using Zenject;

namespace Acme.Localization {
    public sealed class TextLocalization : MonoBehaviour, IDisposable {
        [SerializeField]
        private string _domain;

        [SerializeField]
        private string _key;

        [SerializeField]
        private string _id;

        private Action<string>              _listener;
        private ILocalizationInternal       _localization;

        [Inject]
        public void Construct( ILocalizationInternal localization ) {
            _localization = localization;
            localization.OnLanguageChanged.Listen( OnLanguageChanged );
        }

        private void OnLanguageChanged() {
            if ( _listener == null ) return;
            // IsOk also requires the domain and key to be filled, although only the id is used for
            // the lookup.
            if ( !IsOk ) return;
            _listener( _localization.GetById( _id ) );

        }

        public bool IsOk {
            get { return !string.IsNullOrEmpty( _id ) && !string.IsNullOrEmpty( _domain ) && !string.IsNullOrEmpty( _key ); }
        }

        public void Dispose() {
            _localization.OnLanguageChanged.Unlisten( OnLanguageChanged );
        }

        /// <summary>
        /// Replaces any earlier listener. No text is sent until the next language change.
        /// </summary>
        public void Listen( Action<string> listener ) {
            _listener = listener;
        }
    }
}
