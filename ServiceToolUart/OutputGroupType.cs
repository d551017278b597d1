/*
 * Output groups; Outdoor is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum OutputGroupType
    {
        Outdoor,
        Indoor,
    }
}
