namespace ServiceToolUart
{
    /// <summary>
    /// The time unit of a graph's time axis; Default is zero.
    /// </summary>
    public enum DateTimeSteps
    {
        Default,
        Milli,
        Second,
        Minute,
    }
}
