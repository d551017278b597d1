namespace ServiceToolUart.Models
{
    /// <summary>
    /// The cells of a GraphIndoor row, numbered by their indication column (shifted by one).
    /// </summary>
    public enum GraphIndoorPropaty
    {
        Check,
        No,
        IndoorHp,
        Type,
    }
}
