using System.Collections.Generic;
using UnityEngine;

namespace Lickster
{
    /// <summary>
    /// Copies of a prefab kept under one parent; an inactive copy is free. Get activates a free copy,
    /// or a new one when none is free, and a copy returns to the pool by being deactivated.
    /// </summary>
    public sealed class ObjectPool<T> where T : Component
    {
        private readonly GameObject _parent;
        private readonly GameObject _prefab;
        private readonly List<T> _items = new List<T>();

        public ObjectPool(int count, GameObject parent, GameObject prefab)
        {
            _parent = parent;
            _prefab = prefab;

            for (var i = 0; i < count; i++)
            {
                Create();
            }
        }

        public T Get()
        {
            var item = _items.Find(x => !x.gameObject.activeSelf);
            if (item == null)
            {
                item = Create();
            }

            item.gameObject.SetActive(true);
            return item;
        }

        public void Deactivate()
        {
            foreach (var item in _items)
            {
                item.gameObject.SetActive(false);
            }
        }

        private T Create()
        {
            var instance = Object.Instantiate(_prefab, _parent.transform);
            instance.SetActive(false);

            var item = instance.GetComponent<T>();
            _items.Add(item);
            return item;
        }
    }
}
