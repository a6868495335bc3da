namespace Backpack
{
    /// <summary>
    /// One slot of a container: holds at most one thing and can be selected.
    /// </summary>
    public class Cell
    {
        public Thing Thing { get; set; }
        public bool Selected { get; set; }

        public bool IsEmpty()
        {
            return Thing == null;
        }
    }
}
