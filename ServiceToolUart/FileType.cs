/*
 * File formats the tool distinguishes; None is zero, so unset fields read as None.
 */
namespace ServiceToolUart
{
    public enum FileType
    {
        None,
        DDCustom,
        DD4,
        DD5,
        SWRT,
        Binary,
        Text,
        Source,
        Hws,
        SWRT2k,
        NoRecord,
        Csv,
        Archive,
    }
}
