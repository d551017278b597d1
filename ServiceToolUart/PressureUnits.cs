/*
 * Pressure units; DefaultUnit aliases At, so both names equal 5.
 */
namespace ServiceToolUart
{
    public enum PressureUnits
    {
        Pascal,
        Psi,
        Atm,
        Bar,
        Torr,
        At,
        MPa,
        DefaultUnit = At,
    }
}
