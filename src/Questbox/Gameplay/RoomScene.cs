/*
 * A room's content object that carries its background indices. Load applies them to a
 * RoomBackground, stores the end-of-level callback and shows the room. EndLevel runs that callback
 * once.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Questbox.Gameplay
{
    [Serializable]
    public class RoomScene : MonoBehaviour
    {
        [SerializeField] private RoomBackground.Background _background;

        private Action _endLevel;

        private bool _triggered;
        
        public void Load(RoomBackground background, Action onEnd)
        {
            _endLevel = onEnd;
            background.Load(_background);
            global::Helpers.GameObjectHelpers.Activate(gameObject);
        }

        public void EndLevel()
        {
            // Guards against repeated calls, such as several events ending the level at once.
            if (_triggered) return;
            
            // Load must have run first, otherwise _endLevel is null.
            _endLevel.Invoke();
            _triggered = true;
        }
    }
}
