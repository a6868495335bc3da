/*
 * Base MonoBehaviour for UI prefabs. Show and Hide toggle the GameObject's active state and then
 * run the optional completion callback at once, in the same call. Attach and Detach reparent the
 * object, and each subclass supplies Unlisten.
 */
using System;
using Acme.Utils;
using UnityEngine;

namespace Acme.Gui {
    public abstract class Prefab : MonoBehaviour, IPrefab, IUi, IUnlisten {
        public virtual void Attach( GameObject parent ) {
            parent.Add( gameObject );
        }

        public virtual void Detach() {
            // A null parent moves the object to the scene root.
            transform.parent = null;
        }

        public virtual void Show( Action onComplete ) {
            gameObject.SetActive( true );

            if ( onComplete != null )
                onComplete();
        }

        public virtual void Hide( Action onComplete ) {
            gameObject.SetActive( false );

            if ( onComplete != null )
                onComplete();
        }

        public virtual void Unload() {
            D.Log( "Unload" );
        }

        public abstract void Unlisten();
    }
}
