namespace ServiceToolUart
{
    /// <summary>
    /// Normal is zero, so an unset permission value is Normal.
    /// </summary>
    public enum Permissions
    {
        Normal,
        Hidden,
        QA,
        All,
        PreModel,
        HideHideMode = 8,
    }
}
