/*
 * Runs the room sequence. Each load destroys the current room, clears the StackContainer
 * inventory, instantiates the next RoomScene from RoomsData through RoomFactory and fires
 * LevelStart. A room reports completion through the CompleteLevel callback passed to Load, which
 * either fades out into the next room or, after the last one, fires the menu window signal. The
 * highest index loaded is kept in PlayerPrefs under MaxLevelKey, which the level select reads to
 * unlock buttons. Zenject must call InjectDependencies before any load.
 */
using Questbox.Settings;
using Questbox.Gameplay;
using Questbox.Signals;
using UnityEngine;
using Acme.Gui;
using Zenject;

namespace Questbox.Helpers
{
    public class RoomController : MonoBehaviour
    {
        [SerializeField] private AudioClip _levelSwapSound;
        [SerializeField] private RoomsData _rooms;
        [SerializeField] private Fade _fade;

        [SerializeField] private bool _debug;

        /// <summary>
        /// Used only when _debug is set: the index starts one lower, so the first GetNextLevel
        /// loads this room; for example, 3 gives index 2, then room 3 loads.
        /// </summary>
        [SerializeField] private int _startRoom;

        public class Transitions
        {
            public readonly OpenSignal<Questbox.Ux.Menu> Menu;

            [Inject]
            public Transitions(WindowManager window)
            {
                Menu = window.Window<Questbox.Ux.Menu>();
            }
        }

        public const string MaxLevelKey = "maxOpenedLevel";
        private Transitions _transitions;

        public int MaxLevel
        {
            get
            {
                return PlayerPrefs.GetInt(MaxLevelKey);
            }
            private set
            {
                PlayerPrefs.SetInt(MaxLevelKey, value);
            }
        }

        /// <summary>
        /// Starts at -1 so the first GetNextLevel loads room 0.
        /// </summary>
        private int _currentRoomIndex = -1;

        private Backpack.StackContainer _inventory;

        private AudioSource _source;

        private RoomFactory _factory;

        private Gameplay.RoomBackground _background;

        private QuestSignal.LevelStart _levelStart;
        private QuestSignal.LevelEnd _levelEnd;

        private Acme.Advertise.AdvertiseController _advertiseController;

        public RoomScene CurrentRoom { get; private set; }

        [Inject]
        public void InjectDependencies(Transitions transitions,RoomFactory factory, QuestSignal.LevelEnd levelEnd, QuestSignal.LevelStart levelStart, Backpack.StackContainer inventory, Acme.Advertise.AdvertiseController advertiseController)
        {
            _advertiseController = advertiseController;
            _factory = factory;
            _transitions = transitions;
            _inventory = inventory;
            _levelStart = levelStart;
            _levelEnd = levelEnd;

            _background = GetComponentInChildren<Gameplay.RoomBackground>();

            if (PlayerPrefs.HasKey(MaxLevelKey) == false)
            {
                MaxLevel = 0;
            }
            if (_debug == true)
            {
                _currentRoomIndex = _startRoom - 1;
            }
            if (_source == null)
            {
                InitializeSource();
            }
        }

        private void InitializeSource()
        {
            _source = gameObject.AddComponent<AudioSource>();
        }

        public void GetNextLevel()
        {
            _currentRoomIndex++;
            LoadLevel(_currentRoomIndex);
        }

        public void LoadLevel(int index)
        {
            // DestroyCurrentLevel fires LevelEnd even on the first load, when no room exists yet.
            DestroyCurrentLevel();
            _inventory.RemoveAll();

            RoomScene room = _rooms.GetLevel(index);
            CurrentRoom = _factory.Create(room);            
            CurrentRoom.Load(_background, CompleteLevel);
            _levelStart.Fire();
            // Set after creation, so a direct LoadLevel call also moves the sequence to that
            // index.
            _currentRoomIndex = index;

            _fade.FadeIn(() =>
            {
            });

            // Only raises the stored value, so replaying an earlier room keeps the saved progress.
            if (_currentRoomIndex > MaxLevel)
            {
                MaxLevel = _currentRoomIndex;
            }
        }

        private void DestroyCurrentLevel()
        {
            _levelEnd.Fire();

            if (CurrentRoom != null)
            {
                Destroy(CurrentRoom.gameObject);
            }
        }

        private void CompleteLevel()
        {
            // The last room is reached. The index drops by one, so a later GetNextLevel reloads
            // the same last room; with 5 rooms, index 4 becomes 3 and GetNextLevel loads 4 again.
            if (_currentRoomIndex >= _rooms.Length - 1)
            {
                _transitions.Menu.Fire();
                _currentRoomIndex--;
                DestroyCurrentLevel();
            } else
            {
                _source.PlayOneShot(_levelSwapSound);
                // GetNextLevel runs as the fade-out callback, so the next room loads only after
                // the fade ends.
                _fade.FadeOut(GetNextLevel);
            }
        }

        public void EnableLevel(bool state)
        {
            CurrentRoom.gameObject.SetActive(state);
        }

        /// <summary>
        /// Editor context menu item; wipes every PlayerPrefs key, including the saved MaxLevelKey.
        /// </summary>
        [ContextMenu("ClearPrefs")]
        private void ClearPrefs()
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
