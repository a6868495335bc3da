/*
 * Declares the OnBack Zenject signal, nested inside the NavigationSignal grouping class.
 */
using Acme.Gui;

namespace Acme.Gui {
    public class NavigationSignal {
        public class OnBack : Zenject.Signal<OnBack> { }
    }
}
