/*
 * Installer asset, created from the Installers/QuestboxSettings menu, that binds the serialized
 * Windows prefab set plus the widget and sound settings as instances. This makes those types
 * injectable, as QuestboxInstaller does with its Windows field.
 */
using Questbox.Settings;
using UnityEngine;
using Zenject;
using Common;
using Widgets;

namespace Questbox.Installers
{
    [CreateAssetMenu(fileName = "QuestboxSettings", menuName = "Installers/QuestboxSettings")]
    public class QuestboxSettings : ScriptableObjectInstaller
    {
        [SerializeField] private Windows _windows;

        [Header("Widgets")]
        [SerializeField] private Button.Settings _buttonSettings;
        [SerializeField] private RoundButton.Settings _roundButtonSettings;

        [Header("Sound")]
        [SerializeField] private MusicPlayer.Settings _musicSettings;
        [SerializeField] private AudioPlayer.Settings _audioSettings;

        public override void InstallBindings()
        {
            Container.BindInstance(_windows);
            Container.BindInstance(_buttonSettings);
            Container.BindInstance(_roundButtonSettings);
            Container.BindInstance(_musicSettings);
            Container.BindInstance(_audioSettings);
        }
    }
}
