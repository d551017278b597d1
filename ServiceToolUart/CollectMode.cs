namespace ServiceToolUart
{
    /// <summary>
    /// Values are implicit 0 to 6, so reordering renumbers every member.
    /// </summary>
    public enum CollectMode
    {
        Eeprom,
        Product,
        HighSpeedEeprom,
        HighSpeed,
        Error,
        Signal,
        Headless,
    }
}
