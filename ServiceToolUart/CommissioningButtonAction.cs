namespace ServiceToolUart
{
    /// <summary>
    /// On is zero, so a default value means On, not Off.
    /// </summary>
    public enum CommissioningButtonAction
    {
        /// <summary>
        /// 入
        /// </summary>
        On,

        /// <summary>
        /// 切
        /// </summary>
        Off,

        /// <summary>
        /// 試
        /// </summary>
        Test
    }
}
