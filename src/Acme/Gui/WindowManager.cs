using Zenject;

namespace Acme.Gui {
    /// <summary>
    /// Opens screens as windows (replacing everything open) or popups (over the current screen),
    /// and closes the top popup on back. Screens are resolved only when their signal fires: the
    /// screens' transitions name each other in a cycle.
    /// </summary>
    public class WindowManager {
        private readonly PrefabsFactory          _factory;
        private readonly NavigationStackNoRoot   _stack;

        [Inject]
        public WindowManager( PrefabsFactory factory, NavigationStackNoRoot stack, NavigationSignal.OnBack onBack ) {
            _factory    = factory;
            _stack      = stack;
            onBack.Listen( Back );
        }

        public OpenSignal<T> Window<T>() where T : IUx {
            var signal = new OpenSignal<T>();
            signal.Listen( () => Open( _factory.Get<T>() ) );
            return signal;
        }

        public OpenSignal<T> PopUp<T>() where T : IUx {
            var signal = new OpenSignal<T>();
            signal.Listen( () => OpenPopUp( _factory.Get<T>() ) );
            return signal;
        }

        /// <summary>
        /// Hides every open screen, popups first, then shows ux as the only window.
        /// </summary>
        public void Open( IUx ux ) {
            while ( _stack.Count > 0 )
                _stack.Pop().Hide();

            _stack.Push( ux );
            ux.Show();
        }

        /// <summary>
        /// A popup already open stays as it is rather than being stacked twice.
        /// </summary>
        private void OpenPopUp( IUx ux ) {
            if ( _stack.Contains( ux ) )
                return;

            _stack.Push( ux );
            ux.Show();
        }

        /// <summary>
        /// Everything above the bottom window is a popup, since a window empties the stack; the
        /// window itself is never closed by back.
        /// </summary>
        private void Back() {
            if ( _stack.Count > 1 )
                _stack.Pop().Hide();
        }
    }
}
