namespace ServiceToolUart
{
    /// <summary>
    /// Record is zero and therefore the default operating mode.
    /// </summary>
    public enum OperatingMode
    {
        Record,
        History,
        Online,
        Graph = Record,
        Immediate = Record,
    }
}
