/*
 * Builds localization data for English and Russian holding one key, Menu.Play, with a text for
 * each language. It then installs LocalizationInstaller in a scene context, together with a label
 * that shows that key through TextLocalization and UiLabelLocalization. Main resolves the language
 * and localization services from the context and prints the label text and the text looked up for
 * the key. It does this for the starting language and after each of two NextLanguage calls. The
 * device language given on the command line must be set before the context runs.
 */
using System;
using Acme.Localization;
using Acme.Localization.Components;
using UnityEngine;
using Zenject;

namespace LocalizationExample
{
    /// <summary>
    /// The scene Unity would load: a context with LocalizationInstaller, and a label showing the key
    /// Menu.Play through TextLocalization and UiLabelLocalization.
    /// </summary>
    public static class LocalizationScene
    {
        /// <summary>
        /// AddKey("Menu", "Play") creates the entry that Data("Menu.Play") later finds by its
        /// domain and key joined with a dot.
        /// </summary>
        public static LocalizationData Data(params Language[] languages)
        {
            var data = ScriptableObject.CreateInstance<LocalizationData>();
            Host.SetField(data, "_languages", languages);
            data.AddKey("Menu", "Play");
            return data;
        }

        /// <summary>
        /// The data must already hold Menu.Play, because its Id is copied into the label's
        /// TextLocalization.
        /// </summary>
        public static SceneContext Build(LocalizationData data, out UILabel label)
        {
            var installer = new GameObject("Localization").AddComponent<LocalizationInstaller>();
            Host.SetField(installer, "_data", data);
            Host.SetField(installer, "_groups", ScriptableObject.CreateInstance<LanguageGroups>());

            var key = data.Get("Menu.Play");
            label = new GameObject("PlayLabel").AddComponent<UILabel>();
            var text = label.gameObject.AddComponent<TextLocalization>();
            Host.SetField(text, "_domain", "Menu");
            Host.SetField(text, "_key", "Play");
            // Domain, key and Id together point the component at the same entry the program fills
            // with texts.
            Host.SetField(text, "_id", key.Id);
            label.gameObject.AddComponent<UiLabelLocalization>();

            var context = new GameObject("SceneContext").AddComponent<SceneContext>();
            context.Installers.Add(installer);
            // Running the context installs the bindings, so the services can be resolved from
            // context.Container afterwards.
            context.Run();
            return context;
        }
    }

    public static class Program
    {
        // Usage: [device language, e.g. Ukrainian]. The language saved under AcmeLanguage.Selected in
        // the PlayerPrefs file wins over the device language.
        public static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // Parsing ignores case, so "ukrainian" works; a name that is not a SystemLanguage
                // throws ArgumentException.
                Application.systemLanguage = Enum.Parse<SystemLanguage>(args[0], true);
            }

            var data = LocalizationScene.Data(Language.English, Language.Russian);
            var key = data.Get("Menu.Play");
            // Texts are set before Build, so the label already shows one of them when the context
            // starts.
            key.Set(Language.English, "Play");
            key.Set(Language.Russian, "Играть");

            UILabel label;
            var context = LocalizationScene.Build(data, out label);
            var language = context.Container.Resolve<ILocalizationLanguage>();
            var localization = context.Container.Resolve<ILocalization>();

            Console.WriteLine("Device language: " + Application.systemLanguage + "; languages: " + string.Join(", ", language.AvailableLanguages));
            // Two passes print three states in total: the start language and the state after each
            // NextLanguage call.
            for (var i = 0; i < 2; i++)
            {
                Console.WriteLine(language.CurrentLanguage + ": label \"" + label.text + "\", Get(\"Menu.Play\") = \"" + localization.Get("Menu.Play") + "\"");
                language.NextLanguage();
                Console.WriteLine("NextLanguage()");
            }
            Console.WriteLine(language.CurrentLanguage + ": label \"" + label.text + "\"");
        }
    }
}
