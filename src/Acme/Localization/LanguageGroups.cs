/*
 * ScriptableObject that picks a replacement when a wanted language is not available. It holds
 * groups that pair a list of desired languages with one substitution language. It also converts
 * Unity's SystemLanguage to the project's Language enum. LanguageDetector calls Convert and then
 * the two-argument FindSubstitution to choose the starting language.
 */
using System;
using UnityEngine;

namespace Acme.Localization {
    [CreateAssetMenu( menuName = "Acme/Localization/Groups", fileName = "LanguageGroups" )]
    public class LanguageGroups : ScriptableObject {
        /// <summary>
        /// Default groups for a newly created asset; values saved in the asset replace them. Each
        /// group substitutes its Substitution for any language listed in its Desire.
        /// </summary>
        [SerializeField] private LanguageGroup[] groups = {
            new LanguageGroup {
                Substitution = Language.Russian,
                Desire = new [] { Language.Ukrainian, Language.Belarusian }
            },

            new LanguageGroup {
                Substitution = Language.German,
                Desire = new [] { Language.Danish, Language.Dutch }
            }
        };

        /// <summary>
        /// Returns desire itself when it is available. Otherwise it follows the substitution chain
        /// and returns the first step that is available, and English if none is. Example: with
        /// {English, Russian} available and desire Ukrainian, the first step gives Russian, which
        /// is returned.
        /// </summary>
        public Language FindSubstitution( Language[] availableLanguages, Language desire ) {
            if ( Array.IndexOf( availableLanguages, desire ) != -1 ) {
                return desire;
            }

            // The cap of ten steps bounds the walk, so a cycle of groups cannot loop forever. Once
            // a step yields English, the one-argument fallback, later steps stay at English unless
            // some group lists English in its Desire.
            for ( int loop = 10; loop > 0; loop-- ) {
                desire = FindSubstitution( desire );
                if ( Array.IndexOf( availableLanguages, desire ) != -1 ) {
                    return desire;
                }
            }

            // Reached only when no step in the chain is available. English is returned even if
            // availableLanguages does not contain it.
            return Language.English;
        }

        /// <summary>
        /// Returns the Substitution of the first group whose Desire contains the language, so the
        /// earlier group wins when a language is listed twice. Returns English when no group lists
        /// it. With the default groups, Danish gives German.
        /// </summary>
        public Language FindSubstitution( Language desire ) {
            for ( int i=0, I = groups.Length; i <I; i++ ) {
                if ( Array.IndexOf( groups[ i ].Desire, desire ) != -1 ) {
                    return groups[ i ].Substitution;
                }
            }

            return Language.English;
        }

        /// <summary>
        /// Maps each listed SystemLanguage to the Language member of the same name. Every other
        /// system language, including SystemLanguage.Unknown, falls back to English.
        /// </summary>
        public static Language Convert( SystemLanguage osLanguage ) {
            switch ( osLanguage ) {
                case SystemLanguage.Belarusian:
                    return Language.Belarusian;
                case SystemLanguage.Bulgarian:
                    return Language.Bulgarian;
                case SystemLanguage.Catalan:
                    return Language.Catalan;
                case SystemLanguage.Czech:
                    return Language.Czech;
                case SystemLanguage.ChineseSimplified:
                    return Language.ChineseSimplified;
                case SystemLanguage.ChineseTraditional:
                    return Language.ChineseTraditional;
                case SystemLanguage.Danish:
                    return Language.Danish;
                case SystemLanguage.Dutch:
                    return Language.Dutch;
                case SystemLanguage.English:
                    return Language.English;
                case SystemLanguage.Estonian:
                    return Language.Estonian;
                case SystemLanguage.Finnish:
                    return Language.Finnish;
                case SystemLanguage.French:
                    return Language.French;
                case SystemLanguage.German:
                    return Language.German;
                case SystemLanguage.Greek:
                    return Language.Greek;
                case SystemLanguage.Italian:
                    return Language.Italian;
                case SystemLanguage.Japanese:
                    return Language.Japanese;
                case SystemLanguage.Korean:
                    return Language.Korean;
                case SystemLanguage.Latvian:
                    return Language.Latvian;
                case SystemLanguage.Norwegian:
                    return Language.Norwegian;
                case SystemLanguage.Polish:
                    return Language.Polish;
                case SystemLanguage.Portuguese:
                    return Language.Portuguese;
                case SystemLanguage.Russian:
                    return Language.Russian;
                case SystemLanguage.SerboCroatian:
                    return Language.SerboCroatian;
                case SystemLanguage.Slovak:
                    return Language.Slovak;
                case SystemLanguage.Slovenian:
                    return Language.Slovenian;
                case SystemLanguage.Spanish:
                    return Language.Spanish;
                case SystemLanguage.Swedish:
                    return Language.Swedish;
                case SystemLanguage.Thai:
                    return Language.Thai;
                case SystemLanguage.Turkish:
                    return Language.Turkish;
                case SystemLanguage.Ukrainian:
                    return Language.Ukrainian;
                case SystemLanguage.Vietnamese:
                    return Language.Vietnamese;
                default:
                    return Language.English;
            }
        }
    }
}
