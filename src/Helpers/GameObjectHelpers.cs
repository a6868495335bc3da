/*
 * Shorthand extensions that make a GameObject active or inactive, either directly or through a
 * MonoBehaviour's GameObject. Each changes only that object's own active flag, and its children
 * follow through the hierarchy.
 */
using UnityEngine;

namespace Helpers {
    public static class GameObjectHelpers {
        public static void Deactivate( this MonoBehaviour monoBehaviour ) {
            monoBehaviour.gameObject.SetActive( false );
        }

        public static void Activate( this MonoBehaviour monoBehaviour ) {
            monoBehaviour.gameObject.SetActive( true );
        }

        public static void Deactivate( this GameObject gameObject ) {
            gameObject.SetActive( false );
        }

        public static void Activate( this GameObject gameObject ) {
            gameObject.SetActive( true );
        }
    }
}
