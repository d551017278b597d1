namespace ServiceToolUart
{
    /// <summary>
    /// The record menu of the main window: save, load or edit a record file.
    /// </summary>
    public enum RecordMenu
    {
        Save,
        Load,
        Edit,
    }
}
