/*
 * Zenject factory that instantiates the injected prefab through the container, so the new object's
 * components are injected. It then parents the instance under the UIRoot, copies the root's layer
 * onto it and returns its component of type T.
 */
using UnityEngine;
using Zenject;

namespace Acme.Gui {
    public class WindowsViewFactory<T> : IFactory<T> where T : Object {
        private readonly UIRoot     _root;
        private readonly DiContainer _container;
        private readonly T           _prefab;

        [Inject]
        public WindowsViewFactory( UIRoot root, DiContainer container, T prefab ) {
            _root       = root;
            _container  = container;
            _prefab     = prefab;
        }

        public T Create() {
            var instance    = _container.InstantiatePrefab( _prefab );
            var tr          = instance.transform;

            // Local position, rotation and scale are reset after reparenting, so the instance sits
            // at the root's origin at unit scale whatever the prefab stored.
            tr.parent               = _root.transform;
            tr.localPosition        = Vector3.zero;
            tr.localRotation        = Quaternion.identity;
            tr.localScale           = Vector3.one;

            // Only the instance's own layer is set here; child objects keep their own layers.
            instance.layer = _root.gameObject.layer;

            return instance.GetComponent<T>();
        }
    }
}
