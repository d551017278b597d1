/*
 * Chooses between automatic and manual checking; Auto is the zero default.
 */
namespace ServiceToolUart
{
    public enum CheckMode
    {
        Auto,
        Manual,
    }
}
