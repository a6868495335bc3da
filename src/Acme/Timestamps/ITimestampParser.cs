/*
 * Parses a timestamp string, reports success and exposes the parsed long.
 */
namespace Acme.Timestamps
{
    public interface ITimestampParser
    {
        bool Parse(string timestamp);
        long Timestamp { get; }
    }
}
