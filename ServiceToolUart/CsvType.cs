/*
 * Selects normal or raw CSV output; Normal is the zero default.
 */
namespace ServiceToolUart
{
    public enum CsvType
    {
        Normal,
        Raw,
    }
}
