/*
 * Extension methods that attach and detach NGUI event callbacks. They wrap the caller's
 * parameterless or typed Action so it fits NGUI's delegate signatures.
 */
using System;
using UnityEngine;

namespace Acme.Utils {
    public static class UIEventListenerHelper {
        public static void ListenClick( this GameObject gameObject, Action callback ) {
            // Assigns rather than adds, so each call replaces any earlier click handler on the
            // object. UnlistenClick clears it.
            UIEventListener.Get( gameObject ).onClick = x => { callback(); };
        }

        public static void ListenClick<T>( this GameObject gameObject, Action<T> callback, T value ) {
            // The value is captured when the handler is registered and passed on every click.
            UIEventListener.Get( gameObject ).onClick = x => { callback( value ); };
        }

        public static void UnlistenClick( this GameObject gameObject ) {
            UIEventListener.Get( gameObject ).onClick = null;
        }

        public static void ListenChange( this UISlider slider, Action<float> callback ) {
            // The slider's value is read when the change fires, not at registration.
            // UnlistenChange clears every onChange delegate, including ones not added here.
            slider.onChange.Add( new EventDelegate( () => { callback( slider.value ); } ) );
        }

        public static void UnlistenChange( this UISlider slider ) {
            slider.onChange.Clear();
        }

        public static void ListenChange( this UIInput input, Action<string> callback ) {
            // As with the slider, the input's current text is read when the change fires.
            input.onChange.Add( new EventDelegate( () => { callback( input.value ); } ) );
        }

        public static void UnlistenChange( this UIInput input ) {
            input.onChange.Clear();
        }

        public static void ListenDrag( this GameObject gameobject, UIEventListener.VectorDelegate callback ) {
            // Drag handlers are added with +=, so repeated calls stack and none of these helpers
            // removes them.
            UIEventListener.Get( gameobject ).onDrag += callback;
        }
    }
}
