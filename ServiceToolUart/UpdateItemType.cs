/*
 * Bit flags; each member holds one bit, so changes combine, for example ForeColor | Value =
 * 0b0011.
 */
namespace ServiceToolUart
{
    /// <summary>
    /// アイテム変更タイプ
    /// </summary>
    [Flags]
    public enum UpdateItemType
    {
        None             = 0b0000,
        ForeColor        = 0b0001,
        Value            = 0b0010,
        ChangeHiddenColumn = 0b0100,
    };

}
