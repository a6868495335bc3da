using Zenject;

namespace Acme.Gui {
    /// <summary>
    /// Entry point built at container start: opens the screen bound as IUx for it as the first
    /// window, so the window manager's stack holds it.
    /// </summary>
    public class CodePoint<T> where T : IUx {
        [Inject]
        public CodePoint( IUx entry, WindowManager windows ) {
            windows.Open( entry );
        }
    }
}
