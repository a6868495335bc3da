/*
 * Enumerates the languages localization can offer. They are alphabetical by English name, except
 * that ChineseSimplified and ChineseTraditional follow Czech. Values are implicit, so inserting a
 * member renumbers every later one.
 */
namespace Acme.Localization
{
    public enum Language
    {
        Belarusian,
        Bulgarian,
        Catalan,
        Czech,
        ChineseSimplified,
        ChineseTraditional,
        Danish,
        Dutch,
        English,
        Estonian,
        Finnish,
        French,
        German,
        Greek,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Norwegian,
        Polish,
        Portuguese,
        Russian,
        SerboCroatian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese
    }
}
