/*
 * Contract for a timestamp that reports validity and refreshes, optionally delayed.
 */
namespace Acme
{
    public interface ITimestamp
    {
        long Timestamp { get; }
        bool IsValid { get; }

        void Refresh();
        void Refresh(float delay);
    }
}
