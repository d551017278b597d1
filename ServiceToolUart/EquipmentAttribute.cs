/*
 * Bit flags describing equipment; each member is its own bit, so values combine.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum EquipmentAttribute
    {
        None = 0x00,
        Solvimex = 0x01,
        Carrier = 0x02,
        Export = 0x04,
        Interior = 0x08,
        Single = 0x10,
        Multi = 0x20,
        Ice = 0x40,
    }
}
