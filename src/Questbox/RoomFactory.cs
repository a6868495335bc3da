/*
 * Instantiates a room prefab through the Zenject container under the GameRoom transform, so the
 * clone's injected members are filled, and returns the clone's RoomScene component.
 */
using Questbox.Gameplay;
using UnityEngine;
using Zenject;

namespace Questbox
{
    public class RoomFactory
    {
        private readonly DiContainer _container;
        private readonly GameRoom _parent;

        [Inject]
        public RoomFactory(DiContainer container, GameRoom parent)
        {
            _container = container;
            _parent = parent;
        }

        public RoomScene Create(RoomScene roomScene)
        {
            return _container.InstantiatePrefab(roomScene, _parent.transform).GetComponent<RoomScene>();
        }
    }
}
