/*
 * System kinds; Indoor follows Estia implicitly, so it equals 0x22.
 */
namespace ServiceToolUart
{
    public enum SystemType
    {
        None,
        Multi = 0x10,       // ビルマル
        Custom = 0x20,      // オーダーメイド
        Estia = 0x21,       // エスティア
        Indoor,
    }
}
