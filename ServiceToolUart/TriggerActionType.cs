namespace ServiceToolUart
{
    /// <summary>
    /// ChangeItem is zero, so a default action is ChangeItem.
    /// </summary>
    public enum TriggerActionType
    {
        /// <summary>
        /// 内容書き換え
        /// </summary>
        ChangeItem,

        /// <summary>
        /// 有効無効
        /// </summary>
        ChangeEnabled,

        /// <summary>
        /// チェック状態
        /// </summary>
        ChangeChecked,
    }

}
