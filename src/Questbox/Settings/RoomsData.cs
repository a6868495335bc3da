/*
 * Asset holding the ordered room prefabs; GetLevel indexes the array directly, so an index outside
 * 0 to Length-1 throws.
 */
using UnityEngine;
using Questbox.Gameplay;

namespace Questbox.Settings
{
    [CreateAssetMenu(fileName = "RoomsData", menuName = "Options/RoomsData")]
    public class RoomsData : ScriptableObject
    {
        [SerializeField] private RoomScene[] _levels;

        public int Length { get { return _levels.Length; } }

        public RoomScene GetLevel(int index)
        {
            return _levels[index];
        }
    }
}
