using System;
using System.Collections.Generic;
using UnityEngine;
using ModestTree;
using Zenject;

namespace Acme.Localization {
    /// <summary>
    /// A named group of keys; key names must be unique within it.
    /// </summary>
    [Serializable]
    public class Domain {
        public string Name;
        public Key[] Keys = new Key[0];

        /// <summary>
        /// Checks whether the key exists.
        /// </summary>
        /// <returns>True if a key with this name is in the array.</returns>
        /// <param name="key">Key for search.</param>
        public Boolean Exists( string key ) {
            // Linear search; the first match wins.
            return Array.FindIndex( Keys, x => x.Name == key ) != -1;
        }

        public Key Find( string key ) {
            Int32 index = Array.FindIndex( Keys, x => x.Name == key );
            if( index != -1 )
                return Keys[ index ];
            // Null, not an exception, when absent.
            return null;
        }

        public Key FindById( string id ) {
            Int32 index = Array.FindIndex( Keys, x => x.Id == id );
            if( index != -1 )
                return Keys[ index ];
            return null;
        }

        /// <summary>
        /// Add the Key
        /// </summary>
        /// <param name="name">Name of key for search.</param>
        /// <param name="languages">List of languages you want to add in this key.</param>
        public void Add( string name, string id, Language[] languages ) {
            // A duplicate name fails the assert; ids are not checked here.
            Assert.That( !Exists( name ), "Key \"" + name + "\" already exists" );

            var keyList = new List<Key>( Keys );

            // One empty text per language, so every language has a slot from the start.
            var valueList = new Value[ languages.Length ];
            for( int i = 0, l = languages.Length; i < l; i++ )
                valueList[ i ] = new Value {
                    Language = languages[ i ],
                    Text = string.Empty
                };

            keyList.Add(
                new Key {
                    Name = name,
                    Id = id,
                    Values = valueList
                }
            );

            // The array is rebuilt because arrays have a fixed length; the Keys reference changes.
            Keys = keyList.ToArray();
        }
    }

    [Serializable]
    public class Key {
        public string Name;
        public string Id;
        public Value[] Values = new Value[0];

        /// <summary>
        /// Checks whether a Value with this Value.Language exists.
        /// </summary>
        /// <returns>True if the Value.Language is in the array.</returns>
        /// <param name="languageCode">Language code for search</param>
        public Boolean Exists( Language languageCode ) {
            return Array.FindIndex( Values, x => x.Language == languageCode ) != -1;
        }

        /// <summary>
        /// Gets the specified text by languageCode
        /// </summary>
        /// <returns>The Value.Text of the specified Value.Language.</returns>
        /// <param name="languageCode">Language code for search.</param>
        public string Get( Language languageCode ) {
            Int32 index = Array.FindIndex( Values, x => x.Language == languageCode );

            if( index != -1 ) {
                return Values[ index ].Text;
            }

            // A language with no value gives empty text, so a label goes blank.
            return string.Empty;
        }

        /// <summary>
        /// Sets the text by Value.Language.
        /// </summary>
        /// <param name="languageCode">Language code for search.</param>
        /// <param name="text">Text that will be set.</param>
        public void Set( Language languageCode, string text ) {
            Int32 index = Array.FindIndex( Values, x => x.Language == languageCode );

            if( index != -1 ) {
                // Value is a class, so this edits the stored entry in place.
                Values[ index ].Text = text;
            }
            else {
                // An unknown language is appended, not rejected.
                var valuesList = new List<Value>( Values );
                valuesList.Add(
                    new Value {
                        Language = languageCode,
                        Text = text
                    }
                );

                Values = valuesList.ToArray();
            }
        }
    }

    [Serializable]
    public class Value {
        public Language Language;
        public string Text;
    }

    /// <summary>
    /// Languages listed in Desire fall back to Substitution.
    /// </summary>
    [Serializable]
    public class LanguageGroup {
        public Language[] Desire;
        public Language Substitution;
    }
}
