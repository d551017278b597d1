namespace ServiceToolUart
{
    /// <summary>
    /// Values are implicit 0 to 2, so reordering renumbers every member.
    /// </summary>
    public enum CollectMode
    {
        Eeprom,
        Product,
        HighSpeedEeprom
    }
}
