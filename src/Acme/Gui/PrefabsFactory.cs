/*
 * Resolves UX objects of type T from the injected Zenject container and returns them typed as IUx.
 */
using Zenject;

namespace Acme.Gui {
    public class PrefabsFactory {
        private readonly DiContainer _container;

        [Inject]
        public PrefabsFactory( DiContainer container ) {
            _container = container;
        }

        public IUx Get<T>() where T : IUx {
            return _container.Resolve<T>();
        }
    }
}
