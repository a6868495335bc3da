/*
 * Base controller that wraps a view. Show passes Listen as the view's completion callback, so
 * listening starts only once the view is shown. Hide runs Unlisten in the same way once the view
 * is hidden.
 */
namespace Acme.Gui {
    public abstract class UxManager : IUx, IListen, IUnlisten {
        private readonly IUi _view;

        protected UxManager( IUi view ) {
            _view = view;
        }

        public abstract void Listen();

        public virtual void Show() {
            _view.Show( Listen );
        }

        public virtual void Hide() {
            _view.Hide( Unlisten );
        }

        public virtual void Unload() {
            _view.Unload();
        }

        public virtual void Unlisten() {
            _view.Unlisten();
        }
    }
}
