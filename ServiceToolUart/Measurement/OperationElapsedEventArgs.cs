/*
 * Carries a stopwatch reading, plus the wall-clock time at which these args were created.
 */
namespace ServiceToolUart.Measurement;

public class OperationElapsedEventArgs(TimeSpan elapsed) : EventArgs
{
    public TimeSpan Elapsed { get; } = elapsed;
    public DateTime SignalTime { get; } = DateTime.Now;
}
