/*
 * Swaps room background sprites by loading them from Resources. Each index in a Background record
 * is appended to a fixed folder and prefix. Release drops the sprites and asks Unity to unload
 * assets no longer referenced.
 */
using UnityEngine;

namespace Questbox.Gameplay
{
    public class RoomBackground : MonoBehaviour
    {
        [System.Serializable]
        public class Background
        {
            public int Wall;
            public int Floor;
            public int Door;
            public int Plinth;
        }
        
        [SerializeField] private SpriteRenderer _wall;
        [SerializeField] private SpriteRenderer _floor;
        [SerializeField] private SpriteRenderer _door;
        [SerializeField] private SpriteRenderer _plinthLeft;
        [SerializeField] private SpriteRenderer _plinthRight;

        public void Load(Background background)
        {
            // Example: Wall 3 loads "Background/Walls/wall_3"; a missing asset leaves the sprite
            // null.
            _wall.sprite = Resources.Load<Sprite>("Background/Walls/wall_" + background.Wall);
            _floor.sprite = Resources.Load<Sprite>("Background/Floors/floor_" + background.Floor);
            _door.sprite = Resources.Load<Sprite>("Background/Doors/door_" + background.Door);
            _plinthLeft.sprite = Resources.Load<Sprite>("Background/Plinths/plinth_" + background.Plinth);
            // Both plinths share one sprite, so only the left one is loaded.
            _plinthRight.sprite = _plinthLeft.sprite;
        }

        public void Release()
        {
            _wall.sprite = null;
            _floor.sprite = null;
            _door.sprite = null;
            _plinthLeft.sprite = null;
            _plinthRight.sprite = null;

            // The references are cleared first so the unload can free these sprites.
            Resources.UnloadUnusedAssets();
        }
    }
}
