namespace ServiceToolUart
{
    /// <summary>
    /// The archive menu of the main window: compress or combine record files.
    /// </summary>
    public enum ArchiveMenu
    {
        Compress,
        Combine,
    }
}
