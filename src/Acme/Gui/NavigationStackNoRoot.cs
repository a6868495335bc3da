using System.Collections.Generic;

namespace Acme.Gui {
    /// <summary>
    /// The open screens, last opened on top. No screen is kept as a fixed root: the whole stack
    /// can be emptied when a new window replaces everything.
    /// </summary>
    public class NavigationStackNoRoot {
        private readonly List<IUx>   _items = new List<IUx>();

        public int Count {
            get { return _items.Count; }
        }

        public void Push( IUx ux ) {
            _items.Add( ux );
        }

        /// <summary>
        /// Removes and returns the top screen; null when the stack is empty.
        /// </summary>
        public IUx Pop() {
            if ( _items.Count == 0 )
                return null;

            var top = _items[ _items.Count - 1 ];
            _items.RemoveAt( _items.Count - 1 );
            return top;
        }

        public bool Contains( IUx ux ) {
            return _items.Contains( ux );
        }
    }
}
