/*
 * Length units; Meter is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum LengthUnits
    {
        Meter,
        Inch,
        Feet,
        Yard,
        Chain,
        Mile,
        Kairi,
        Syaku,
    }
}
