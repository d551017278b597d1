/*
 * Bit flags for unit conditions; each member takes its own bit.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum Conditions
    {
        None = 0b00000000,
        UseTank = 0b00000001,
        ControlableThermostat = 0b00000010,
        Thermostat = 0b00000100,
    }
}
