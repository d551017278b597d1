/*
 * Refrigerant types; R410A is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum RefrigerantType
    {
        R410A,
        R32,
    }
}
