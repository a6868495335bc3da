/*
 * Views for the game HUD, level end, level select, main menu, options and pause screens. Each
 * attaches caller callbacks to its buttons in Listen and removes them in Unlisten. The HUD
 * forwards its Update to a tick callback and ties each inventory slot view to the container cell
 * at the same index. The level select unlocks buttons from the MaxLevelKey value that
 * RoomController saves.
 */
using System;
using Acme.Gui;
using Helpers;
using UnityEngine;
using Widgets;
using Backpack;

namespace Questbox.Ui
{
    public class Game : Prefab
    {
        [SerializeField] private PushButton _pause;
        [SerializeField] private UISprite _fade;
        [SerializeField] private Cell[] _cells;

        /// <summary>
        /// Called every frame while set; Unlisten clears it, which stops the per-frame calls.
        /// </summary>
        private Action _tick;

        public void Listen(Action onPause, Action<int> onCell, Action tick)
        {
            _pause.Listen(onPause);
            _tick = tick;
            foreach (Cell c in _cells)
            {
                c.Listen(onCell);
            }
        }

        public override void Unlisten()
        {
            _tick = null;
            _pause.Unlisten();
            foreach (Cell c in _cells)
            {
                c.Unlisten();
            }
        }

        public void Set(Container container)
        {
            // container.Cells needs at least as many entries as _cells, otherwise indexing throws;
            // extra container cells get no view.
            for (int i = 0; i < _cells.Length; i++)
            {
                _cells[i].Set(i, container.Cells[i]);
            }
        }

        public void DeactivateFade()
        {
            _fade.Deactivate();
        }

        private void Update()
        {
            if (_tick != null)
            {
                _tick.Invoke();
            }
        }
    }

    public class LevelEnd : Prefab
    {
        [SerializeField] private Button _continue;
        [SerializeField] private Button _menu;

        public void Listen(Action onContinue, Action onMenu)
        {
            _continue.Listen(onContinue);
            _menu.Listen(onMenu);
        }

        public override void Unlisten()
        {
            _continue.Unlisten();
            _menu.Unlisten();
        }
    }

    public class Levels : Prefab
    {
        [SerializeField] private Button _back;
        [SerializeField] private Widgets.LevelButton[] _levels;
        public void Listen(Action<int> onSelect, Action onMenu)
        {
            _back.Listen(onMenu);
            // Copying the counter into index gives each click closure its own value; capturing i
            // would make every button report the last index.
            int i = -1;
            foreach (Widgets.LevelButton b in _levels)
            {
                i++;
                int index = i;

                int maxOpenedLevel = PlayerPrefs.GetInt(Questbox.Helpers.RoomController.MaxLevelKey);
                D.Log("SetLevelLabel", index + 1);
                // Labels are 1-based, and a button is open when its index is at most the saved
                // maximum; with a maximum of 2, buttons 1 to 3 are open and 4 stays locked.
                b.Set(index + 1, index< maxOpenedLevel +1);
                b.Listen(() =>
                {
                    onSelect.Invoke(index);
                });
            }
        }

        public override void Unlisten()
        {
            _back.Unlisten();
            foreach (Widgets.LevelButton b in _levels)
            {
                b.Unlisten();
            }
        }
    }

    public sealed class Menu : Prefab
    {
        [SerializeField] private Button _play;

        [SerializeField] private Button _levels;
        [SerializeField] private Button _settings;

        public void Listen(Action onPlay, Action onLevels, Action onSettings)
        {
            _play.Listen(onPlay);
            _settings.Listen(onSettings);
            _levels.Listen(onLevels);
        }

        public override void Unlisten()
        {
            _play.Unlisten();
            _settings.Unlisten();
            _levels.Unlisten();
        }
    }

    public class Options : Prefab
    {
        [SerializeField] private Button _back;
        [SerializeField] private ToggleButton _sound;
        [SerializeField] private ToggleButton _music;

        /// <summary>
        /// Shows the given sound and music states on the toggles.
        /// </summary>
        public void Set(bool sound, bool music)
        {
            _sound.SetState(sound);
            _music.SetState(music);
        }

        public void Listen(Func<bool> onMusic, Func<bool> onSound, Action onBack)
        {
            _music.Listen(onMusic);
            _sound.Listen(onSound);
            _back.Listen(onBack);
        }

        public override void Unlisten()
        {
            _music.Unlisten();
            _sound.Unlisten();
            _back.Unlisten();
        }
    }

    public class Pause : Prefab
    {
        [SerializeField] private Button _back;        
        [SerializeField] private Button _options;
        [SerializeField] private Button _menu;

        public void Listen(Action onBack, Action onOptions, Action onMenu)
        {
            _back.Listen(onBack);
            _options.Listen(onOptions);
            _menu.Listen(onMenu);
        }

        public override void Unlisten()
        {
            _options.Unlisten();
            _back.Unlisten();
            _menu.Unlisten();
        }
    }
}
