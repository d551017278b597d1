namespace ServiceToolUart
{
    /// <summary>
    /// The choice made in the user action dialog; None is zero, so a dialog closed without a
    /// choice reads as None.
    /// </summary>
    public enum UserAction
    {
        None,
        Setting,
        History,
    }
}
