/*
 * Parts of a formatted layout, from Header through Footer in order.
 */
namespace ServiceToolUart
{
    public enum FormatArea
    {
        Header,
        Type,
        Separator,
        Body,
        Field,
        Source,
        Footer,
    }
}
