/*
 * Bit flags for graph features and axes; many names alias the same bits.
 */
namespace ServiceToolUart
{
    [Flags]
    public enum GraphAttribute
    {
        None            = 0,
        Compare         = 0b0000_0001,
        Multi           = 0b0000_0010,
        RangeChangable  = 0b0000_0100,
        Pressure        = 0b0000_1000,
        Temperature     = 0b0001_0000,
        Power           = 0b0010_0000,
        HotWater        = 0b0100_0000,
        /// <summary>
        /// Normal equals None, so HasFlag(Normal) is true for any value.
        /// </summary>
        Normal          = None,
        RangeSelectable = RangeChangable,
        PressureAxis    = Pressure,
        TemperatureAxis = Temperature,
        AllHotWater     = HotWater,
        Exclusive       = 0b1000_0000,
        History         = 0b1_0000_0000,
        /// <summary>
        /// Shares the bit of Compare, so either name sets both.
        /// </summary>
        FanoutTemperature = Compare,
    }
}
