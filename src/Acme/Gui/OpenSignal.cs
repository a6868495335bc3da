/*
 * A signal for a UX type T that holds at most one listener. Listen replaces any earlier listener
 * instead of adding to it, so NumHandlers is only ever 0 or 1. Fire calls the current listener if
 * one is set and does nothing otherwise.
 */
using Zenject;
using ModestTree;

namespace Acme.Gui {
    public class OpenSignal<T> : ISignal where T : IUx {
        public delegate void Listener<TL>() where TL : IUx;

        public int NumHandlers               { get; private set; }
        public bool HasHandler               { get; private set; }

        private bool                         _hasDisposed;
        private Listener<T>                  _listener;

        public void Listen( Listener<T> listener ) {
            _listener     = listener;
            NumHandlers   = 1;
            HasHandler    = true;
        }

        public void Unlisten() {
            _listener     = null;
            HasHandler    = false;
            NumHandlers   = 0;
        }

        /// <summary>
        /// The assertion makes a second dispose fail. Disposing drops the listener, so later Fire
        /// calls do nothing.
        /// </summary>
        void Zenject.ILateDisposable.LateDispose() {
            Assert.That( !_hasDisposed, "Tried to dispose signal '{0}' twice", GetType().Name );
            _hasDisposed = true;
            _listener    = null;
        }

        public void Fire() {
            if ( _listener != null )
                _listener();
        }
    }
}
