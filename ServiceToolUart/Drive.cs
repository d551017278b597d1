/*
 * Off and On are 0 and 1; the uppercase names alias them.
 */
namespace ServiceToolUart
{
    public enum Drive
    {
        Off = 0,
        On = 1,
        ON = On,
        OFF = Off
    }
}
