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

        public void Select(int index)
        {
            Container.Cells[index].Selected = true;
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
