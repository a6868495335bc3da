/*
 * ScriptableObject holding the supported languages and the domains of keys. All lookups are linear
 * scans: by domain name, by "domain.key", or by key id across every domain. AddKey creates the
 * domain if needed, then adds a key with a fresh random id and an empty text for each language.
 */
using System;
using System.Collections.Generic;
using ModestTree;
using UnityEngine;

namespace Acme.Localization {
    [CreateAssetMenu( menuName = "Acme/Localization/Data", fileName = "LocalizationData" )]
    public class LocalizationData : ScriptableObject {
        [SerializeField] private Language[] _languages;
        [SerializeField] private Domain[]   _domains;

        public Language[] Languages {
            get { return _languages; }
        }

        public Domain[] Domains {
            get { return _domains; }
        }

        /// <summary>
        /// Returns the key
        /// </summary>
        /// <param name="searchDomain">Domain for search.</param>
        /// <param name="searchKey">Key for search.</param>
        public Key Get( string searchDomain, string searchKey ) {
            // Returns null when either the domain or the key is missing.
            var domain  = Find( searchDomain );
            if ( domain != null ) {
                return domain.Find( searchKey );
            }

            return null;
        }

        public Key Get( string search ) {
            // Only the first two dot-separated pieces are used, so "A.B.C" looks up domain A and
            // key B.
            var chunks  = search.Split( '.' );
            return Get( chunks[ 0 ], chunks[ 1 ] );
        }

        public Domain Find( string domain ) {
            // If domain names repeat, the first matching domain wins.
            var index = Array.FindIndex( Domains, x => x.Name == domain );
            if( index != -1 )
                return Domains[ index ];
            return null;
        }

        /// <summary>
        /// Returns the domain that holds a key with this id, or null. GenerateId uses it to test
        /// for id collisions.
        /// </summary>
        public Domain FindById( string id ) {
            for ( int i = 0, I = Domains.Length; i < I; i++ ) {
                if ( Domains[ i ].FindById( id ) != null ) {
                    return Domains[ i ];
                }
            }

            return null;
        }

        public Key FindKeyById( string id ) {
            for ( int i = 0, I = Domains.Length; i < I; i++ ) {
                var key = Domains[ i ].FindById( id );
                if ( key != null ) {
                    return key;
                }
            }

            return null;
        }

        public Boolean Exists( string domain ) {
            return Array.FindIndex( Domains, x => x.Name == domain ) != -1;
        }

        public void AddKey( string domain, string key ) {
            var domainKey = Find( domain );
            if ( domainKey == null ) {
                // Appending goes through a List and back to a new array, which replaces the
                // serialized field.
                var list = new List<Domain>( _domains );
                domainKey = new Domain { Name = domain };
                list.Add( domainKey );
                _domains = list.ToArray();
            }

            // Domain.Add asserts that the key name is not already used in this domain.
            domainKey.Add( key, GenerateId(), _languages );
        }

        /// <summary>
        /// Draws a 24-character random id and retries recursively while it matches an existing key
        /// id. Once attempt exceeds 100, each retry draws a 32-character id instead.
        /// </summary>
        private string GenerateId( int attempt=0 ) {
            var id = Acme.Utils.StringUtils.Random( 24 );
            if ( attempt > 100 ) {
                id = Acme.Utils.StringUtils.Random( 32 );
            }

            if ( FindById( id ) != null ) {
                return GenerateId( attempt + 1 );
            }

            return id;
        }
    }
}
