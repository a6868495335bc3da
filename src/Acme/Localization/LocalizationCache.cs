/*
 * Memoizes lookups into LocalizationData. Domains by name, keys by "domain.key" and keys by id
 * each go into their own dictionary on the first successful lookup. Nothing ever removes these
 * entries, so later calls skip the linear scans of the asset's arrays.
 */
using System;
using System.Collections.Generic;
using ModestTree;
using Zenject;

namespace Acme.Localization {
    public class LocalizationCache {
        private readonly LocalizationData                   _data;
        private readonly ILocalizationLanguage              _language;
        [NonSerialized]
        private readonly Dictionary< string, Domain >       _cachedDomain = new Dictionary< string, Domain >();
        [NonSerialized]
        private readonly Dictionary< string, Key >          _cachedKey = new Dictionary< string, Key >();
        [NonSerialized]
        private readonly Dictionary< string, Key >          _cachedId = new Dictionary< string, Key >();

        [Inject]
        public LocalizationCache( LocalizationData data ) {
            _data = data;
        }

        /// <summary>
        /// A cache hit needs the full "domain.key" string. On a miss the string is split on '.' and
        /// only the first two pieces are used, so "Menu.Play" looks up domain Menu and key Play. A
        /// string with no dot throws IndexOutOfRangeException at chunks[1].
        /// </summary>
        public Key Find( string search ) {
            if ( _cachedKey.ContainsKey( search ) ) {
                return _cachedKey[search];
            }

            var chunks  = search.Split( '.' );
            return Find( chunks[ 0 ], chunks[ 1 ] );
        }

        /// <summary>
        /// Only keys that are found get cached, so a missing key is searched again on every call.
        /// The cache entry is stored under the same "domain.key" form that the one-argument Find
        /// checks.
        /// </summary>
        public Key Find( string searchDomain, string searchKey) {
            var domain  = FindDomain( searchDomain );
            if ( domain != null ) {
                var key = domain.Find( searchKey );
                if ( key != null ) {
                    _cachedKey[ Concat( searchDomain, searchKey ) ] = key;
                    return key;
                }
            }

            return null;
        }


        public Domain FindDomain(string search) {
            if ( _cachedDomain.ContainsKey( search ) ) {
                return _cachedDomain[ search ];
            }

            var   domain  = _data.Find( search );
            // This assertion reports domain names that are not in the data.
            Assert.IsNotNull( domain,"Unknown domain \"" + search + "\"!" );

            _cachedDomain[ search ] = domain;

            return domain;
        }

        private string Concat( string domain, string key ) {
            return domain + "." + key;
        }

        /// <summary>
        /// Id lookups use their own dictionary, separate from the name cache. On a miss they scan
        /// every domain through FindKeyById.
        /// </summary>
        public Key FindById( string id ) {
            if ( _cachedId.ContainsKey( id ) ) {
                return _cachedId[ id ];
            }

            var key = _data.FindKeyById( id );
            Assert.IsNotNull( key, "Unknown id \"" + id + "\"!" );

            _cachedId[ id ] = key;

            return key;
        }
    }
}
