using Zenject;

namespace Backpack
{
    /// <summary>
    /// The player's inventory: a fixed row of cells, emptied between rooms.
    /// </summary>
    public class StackContainer
    {
        /// <summary>
        /// Cells in the inventory; the game screen shows at most this many.
        /// </summary>
        public const int Capacity = 6;

        public Container Container { get; private set; }

        [Inject]
        public StackContainer()
        {
            Container = new Container(Capacity);
        }

        /// <summary>
        /// Empties every cell and drops the selection with it.
        /// </summary>
        public void RemoveAll()
        {
            foreach (Cell cell in Container.Cells)
            {
                cell.Thing = null;
                cell.Selected = false;
            }
        }
    }
}
