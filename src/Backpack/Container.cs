namespace Backpack
{
    /// <summary>
    /// A fixed number of cells.
    /// </summary>
    public class Container
    {
        public Cell[] Cells { get; private set; }

        public Container(int count)
        {
            Cells = new Cell[count];
            for (int i = 0; i < count; i++)
            {
                Cells[i] = new Cell();
            }
        }
    }
}
