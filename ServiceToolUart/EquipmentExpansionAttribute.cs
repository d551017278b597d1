/*
 * Extra equipment flags; IndoorDataOnly is the only bit defined beside None.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum EquipmentExpansionAttribute
    {
        None = 0b0000,

        /// <summary>
        /// 室内ユニットCHARTはIndoorDataFilesで初期化できないため、
        /// 分けて処理する為の属性
        /// </summary>
        IndoorDataOnly = 0b0001,
    }

}
