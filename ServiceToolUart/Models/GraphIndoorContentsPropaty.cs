namespace ServiceToolUart.Models
{
    /// <summary>
    /// The cells of a GraphIndoorContents row, numbered by their indication column.
    /// </summary>
    public enum GraphIndoorContentsPropaty
    {
        Check,
        GraphContents,
    }
}
