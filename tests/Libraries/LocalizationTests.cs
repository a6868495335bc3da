/*
 * Tests language choice and text lookup by building the example localization scene in a container
 * on each Start. Prefs live in a fresh temp file per test, and the system language starts as
 * English. Data builds localization data for the given languages with one key, Menu.Play, that has
 * English and Russian texts. The tests cover the saved language after a restart, falling back on
 * the device language, cycling, lookups and their errors, a label following a change, and adding
 * keys.
 */
using System;
using System.IO;
using System.Linq;
using Acme.Cloud.DataService;
using Acme.Localization;
using LocalizationExample;
using UnityEngine;
using Xunit;
using Zenject;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Libraries.Tests
{
    public class LocalizationTests : IDisposable
    {
        /// <summary>
        /// Prefs key of the chosen language; the restart test writes Russian under it directly.
        /// </summary>
        private const string SavedLanguage = "AcmeLanguage.Selected";

        public LocalizationTests()
        {
            Host.Reset();
            // A fresh prefs file per test, deleted in Dispose, so a saved language does not carry
            // into the next test.
            PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "qb-" + Guid.NewGuid().ToString("N") + ".prefs");
            // Tests change the system language, so each one starts from English.
            Application.systemLanguage = SystemLanguage.English;
        }

        public void Dispose()
        {
            File.Delete(PlayerPrefs.FilePath);
        }

        private static LocalizationData Data(params Language[] languages)
        {
            var data = LocalizationScene.Data(languages);
            data.Get("Menu.Play").Set(Language.English, "Play");
            // Only Menu.Play is given texts, and only in English and Russian, even when German is
            // in the list.
            data.Get("Menu.Play").Set(Language.Russian, "Играть");
            return data;
        }

        private static DiContainer Start(LocalizationData data, out UILabel label)
        {
            // Reset before each build, so one test can start the scene several times, as a restart
            // would.
            Host.Reset();
            return LocalizationScene.Build(data, out label).Container;
        }

        private static Language Starting(params Language[] languages)
        {
            UILabel label;
            return Start(Data(languages), out label).Resolve<ILocalizationLanguage>().CurrentLanguage;
        }

        // Setting the path reads the prefs file again, as a restart would.
        private static void Reload()
        {
            PlayerPrefs.FilePath = PlayerPrefs.FilePath;
        }

        [Fact]
        public void SavedLanguageIsUsedAfterARestart()
        {
            var store = new PlayerPrefsDataService();
            store.SetInt(SavedLanguage, (int)Language.Russian);
            store.Save();
            // Russian is saved and reloaded, so it wins over the German device language.
            Reload();
            Application.systemLanguage = SystemLanguage.German;

            Assert.Equal(Language.Russian, Starting(Language.English, Language.Russian, Language.German));

            UILabel label;
            // Next moves from Russian to German, the next in list order, and saves it, so after a
            // reload the start is German.
            Start(Data(Language.English, Language.Russian, Language.German), out label).Resolve<ILocalizationLanguage>().NextLanguage();
            Reload();
            Assert.Equal(Language.German, Starting(Language.English, Language.Russian, Language.German));
        }

        [Fact]
        public void WithNoneSavedTheDeviceLanguageGoesThroughTheGroupsThenEnglish()
        {
            Application.systemLanguage = SystemLanguage.German;
            Assert.Equal(Language.German, Starting(Language.English, Language.German));

            Application.systemLanguage = SystemLanguage.Ukrainian;
            // Ukrainian is in neither list: with Russian present the start is Russian, otherwise
            // it is English.
            Assert.Equal(Language.Russian, Starting(Language.English, Language.Russian));
            Assert.Equal(Language.English, Starting(Language.English, Language.German));
        }

        [Fact]
        public void NextAndPreviousWrapAround()
        {
            UILabel label;
            var language = Start(Data(Language.English, Language.Russian, Language.German), out label).Resolve<ILocalizationLanguage>();

            // From English, the first in the list, Previous wraps to German, the last, and Next
            // wraps back to English.
            language.PreviousLanguage();
            Assert.Equal(Language.German, language.CurrentLanguage);
            language.NextLanguage();
            Assert.Equal(Language.English, language.CurrentLanguage);
        }

        [Fact]
        public void GetGivesTheTextInTheCurrentLanguage()
        {
            Application.systemLanguage = SystemLanguage.Russian;
            UILabel label;
            var localization = Start(Data(Language.English, Language.Russian), out label).Resolve<ILocalization>();

            Assert.Equal("Играть", localization.Get("Menu.Play"));
        }

        [Fact]
        public void MissingKeyUnknownDomainAndNoDotAreErrors()
        {
            UILabel label;
            var localization = Start(Data(Language.English), out label).Resolve<ILocalization>();

            // Each bad lookup throws ZenjectException with a message naming the key, the domain or
            // the expected Domain.Key form.
            Assert.Contains("Key \"Menu.Quit\" not found!", Assert.Throws<ZenjectException>(() => localization.Get("Menu.Quit")).Message);
            Assert.Contains("Unknown domain \"Shop\"!", Assert.Throws<ZenjectException>(() => localization.Get("Shop.Buy")).Message);
            Assert.Contains("\"Domain.Key\"", Assert.Throws<ZenjectException>(() => localization.Get("Play")).Message);
        }

        [Fact]
        public void LabelFollowsALanguageChange()
        {
            UILabel label;
            var language = Start(Data(Language.English, Language.Russian), out label).Resolve<ILocalizationLanguage>();
            Assert.Equal("Play", label.text);

            // The label switches to the Russian text without the test setting it.
            language.NextLanguage();
            Assert.Equal("Играть", label.text);
        }

        [Fact]
        public void AddKeyCreatesTheDomainAndAKeyWithAnIdAndEmptyTexts()
        {
            var data = LocalizationScene.Data(Language.English, Language.Russian);
            data.AddKey("Menu", "Quit");
            data.AddKey("Shop", "Buy");

            // Domains appear in the order they were first added.
            Assert.Equal(new[] { "Menu", "Shop" }, data.Domains.Select(x => x.Name));
            var quit = data.Get("Menu.Quit");
            // Each key gets a 24-character id that differs between keys, and FindKeyById returns
            // the same object for it. The key holds one empty text per language in data order, and
            // adding the same key again throws.
            Assert.Equal(24, quit.Id.Length);
            Assert.Same(quit, data.FindKeyById(quit.Id));
            Assert.NotEqual(quit.Id, data.Get("Shop.Buy").Id);
            Assert.Equal(new[] { Language.English, Language.Russian }, quit.Values.Select(x => x.Language));
            Assert.All(quit.Values, x => Assert.Equal("", x.Text));
            Assert.Throws<ZenjectException>(() => data.AddKey("Menu", "Quit"));
        }
    }
}
