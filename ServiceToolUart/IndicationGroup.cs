/*
 * Bit flags for display groups; each of the nine members holds one bit, up to 0b1_0000_0000, so
 * they combine freely.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum IndicationGroup
    {
        None = 0b0000,
        Diagram = 0b0001,
        Grid = 0b0010,
        Graph = 0b0100,
        Information = 0b1000,
        Visible = 0b1_0000,
        PrimaryAddress = 0b10_0000,
        QueryIdentifier = 0b100_0000,
        TestOperation = 0b1000_0000,
        UnitStatus = 0b1_0000_0000,
    }
}
