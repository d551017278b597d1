namespace ServiceToolUart
{
    /// <summary>
    /// All is 0b11, so HasFlag(Indoor) and HasFlag(Outdoor) are both true for All.
    /// </summary>
    [Flags]
    public enum TransferTargetTypes
    {
        None = 0b00,
        /// <summary>
        /// 室内
        /// </summary>
        Indoor = 0b01,

        /// <summary>
        /// 室外
        /// </summary>
        Outdoor = 0b10,

        /// <summary>
        /// 全機種
        /// </summary>
        All = Indoor | Outdoor
    }
}
