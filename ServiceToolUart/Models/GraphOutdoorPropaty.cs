namespace ServiceToolUart.Models
{
    /// <summary>
    /// The cells of a GraphOutdoor row.
    /// </summary>
    public enum GraphOutdoorPropaty
    {
        Check,
        Item,
        CheckCount,
    }
}
