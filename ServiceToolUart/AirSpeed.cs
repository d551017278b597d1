namespace ServiceToolUart
{
    /// <summary>
    /// None comes first, so a default AirSpeed value means no fan speed.
    /// </summary>
    public enum AirSpeed
    {
        None,           // なし
        Auto,           // オート
        High,           // 強風
        Middle,         // 中風
        Low,            // 弱風
        Off
    }
}
