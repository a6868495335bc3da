using Zenject;

namespace Backpack
{
    /// <summary>
    /// Selection over the inventory's cells; it shares the inventory's container.
    /// </summary>
    public class CellContainer
    {
        private readonly StackContainer _stack;

        [Inject]
        public CellContainer(StackContainer stack)
        {
            _stack = stack;
        }

        public Container Container
        {
            get { return _stack.Container; }
        }

        /// <summary>
        /// Selects the cell at index and no other.
        /// </summary>
        public void Select(int index)
        {
            Cell[] cells = Container.Cells;
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].Selected = i == index;
            }
        }

        public void Deselect()
        {
            foreach (Cell cell in Container.Cells)
            {
                cell.Selected = false;
            }
        }
    }
}
