namespace ServiceToolUart
{
    /// <summary>
    /// Record is zero and therefore the default operating mode.
    /// Record is the live mode (frames from the unit, recorded or not); the other names that the
    /// code uses for it stand for the same value. History replays a file.
    /// </summary>
    public enum OperatingMode
    {
        Record,
        History,
        Online = Record,
        Graph = Record,
        Immediate = Record,
        Action = Record,
    }
}
