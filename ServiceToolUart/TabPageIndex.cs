namespace ServiceToolUart
{
    /// <summary>
    /// The tab pages of the main window, in their order in the tab control.
    /// </summary>
    public enum TabPageIndex
    {
        SystemDiag,
        AnalyzeTab,
        Stream,
    }
}
