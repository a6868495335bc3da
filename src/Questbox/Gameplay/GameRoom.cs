/*
 * Holds the current room scene and the room background found among its children. Load records the
 * scene, and Unload destroys it.
 */
using System;
using UnityEngine;

namespace Questbox.Gameplay
{
    public class GameRoom : MonoBehaviour
    {
        private RoomBackground _background;
        private RoomScene _scene;

        private void Awake()
        {
            // Cached once; this class does not use it further.
            _background = GetComponentInChildren<RoomBackground>();
        }

        public void Load(RoomScene scene, Action onComplete)
        {
            _scene = scene;
        }

        public void Tick()
        {
            if (_scene != null)
            {
            }
        }

        public void Unload()
        {
            // Load must come first, otherwise _scene is null.
            Destroy(_scene.gameObject);
        }
    }
}
