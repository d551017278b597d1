/*
 * Temperature units; Celsius is zero and therefore the default.
 */
namespace ServiceToolUart
{
    public enum TemperatureUnits
    {
        Celsius,        // ℃
        Fahrenheit,     // ℉
        Kelvin,         // K
        Rankine,        // R
    }

}
