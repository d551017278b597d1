/*
 * Bit flags for capacity extensions; members combine with bitwise OR.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum CapacityExtension
    {
        None = 0b000,
        SavingRefrigerant = 0b001,
        Serial2Fan = 0b010
    }
}
