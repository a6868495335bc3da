using UnityEngine;

namespace Acme.Utils {
    public static class GameObjectExtensions {
        /// <summary>
        /// Parents child under this object and puts it at the parent's origin with unit scale and
        /// the parent's layer, as a freshly added child.
        /// </summary>
        public static void Add( this GameObject parent, GameObject child ) {
            var tr              = child.transform;
            tr.parent           = parent.transform;
            tr.localPosition    = Vector3.zero;
            tr.localRotation    = Quaternion.identity;
            tr.localScale       = Vector3.one;
            child.layer         = parent.layer;
        }
    }
}
