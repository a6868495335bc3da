namespace Questbox.Signals
{
    /// <summary>
    /// Marks the quest's own signals.
    /// </summary>
    public interface IQuestSignal
    {
    }
}
