namespace Questbox.Components
{
    /// <summary>
    /// Marks a lock screen controller as a puzzle.
    /// </summary>
    public interface IPuzzle
    {
    }
}
