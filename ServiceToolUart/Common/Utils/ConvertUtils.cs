/*
 * Converts horsepower to ton and back through a fixed table of pairs. It converts pressure by
 * scaling through pascal with two factor lists indexed by the PressureUnits value. It converts
 * temperature with direct formulas, or with chains of them through Celsius or Fahrenheit. Each
 * overload without a source unit fixes the source and forwards to the general pressure or
 * temperature method. All data is static and never reassigned here, so calls need no order.
 */
using ServiceToolUart.Common;

namespace ServiceToolUart.Common.Utils;

/// <summary>
/// 変換ユーティリティ クラスです。
/// </summary>
public class ConvertUtils
{
    /// <summary>
    /// Both columns hold distinct values, so each lookup direction finds at most one entry. The
    /// pairs are not symmetric by number: horsepower 1.25 maps to ton 1.0, while ton 1.25 maps to
    /// horsepower 1.7.
    /// </summary>
    private static IEnumerable<PowerPair> _pairCollection = new List<PowerPair>
    {
        new() { Horsepower = 0.2D, Ton = 0.15D },
        new() { Horsepower = 0.6D, Ton = 0.5D },
        new() { Horsepower = 0.8D, Ton = 0.6D },
        new() { Horsepower = 1.0D, Ton = 0.8D },
        new() { Horsepower = 1.25D, Ton = 1.0D },
        new() { Horsepower = 1.5D, Ton = 1.15D },
        new() { Horsepower = 1.7D, Ton = 1.25D },
        new() { Horsepower = 2.0D, Ton = 1.5D },
        new() { Horsepower = 2.2D, Ton = 1.75D },
        new() { Horsepower = 2.5D, Ton = 2.0D },
        new() { Horsepower = 3.0D, Ton = 2.25D },
        new() { Horsepower = 3.2D, Ton = 2.5D },
        new() { Horsepower = 4.0D, Ton = 3.0D },
        new() { Horsepower = 4.5D, Ton = 3.5D },
        new() { Horsepower = 5.0D, Ton = 4.0D },
        new() { Horsepower = 6.0D, Ton = 4.5D },
        new() { Horsepower = 8.0D, Ton = 6.0D },
        new() { Horsepower = 10.0D, Ton = 8.0D },
        new() { Horsepower = 12.0D, Ton = 10.0D },
        new() { Horsepower = 14.0D, Ton = 11.0D },
        new() { Horsepower = 16.0D, Ton = 12.0D },
        new() { Horsepower = 18.0D, Ton = 14.0D },
        new() { Horsepower = 20.0D, Ton = 16.0D },
        new() { Horsepower = 24.0D, Ton = 20.0D },
    };

    /// <summary>
    /// 相当する馬力の値をトンに変換します。
    /// 相当する値がない場合は、0を返します。
    /// </summary>
    /// <param name="horsepower">馬力の値。</param>
    /// <returns>トンの値。</returns>
    public static double ToTon(double horsepower)
    {
        // This is a linear scan with exact double equality, so the input must equal a table entry
        // exactly. For example, 1.25 returns 1.0, while 1.2 or a computed 1.2500000001 falls
        // through to 0.
        foreach (var pair in _pairCollection)
        {
            if (pair.Horsepower == horsepower) return pair.Ton;
        }

        // No entry has horsepower 0, so a result of 0 always means that no pair matched.
        return 0;
    }

    /// <summary>
    /// Holds one row of the lookup table and is used only by the table and the two lookup methods.
    /// </summary>
    private class PowerPair
    {
        public double Horsepower { get; set; }
        public double Ton { get; set; }
    }

    /// <summary>
    /// 指定した値をpsiに変換します。
    /// </summary>
    /// <param name="value">圧力(Pa)。</param>
    /// <returns>圧力(psi)。</returns>
    public static double ToPsi(double value) => ToPsi(value, PressureUnits.Pascal);

    /// <summary>
    /// 指定した値をpsiに変換します。
    /// </summary>
    /// <param name="value">圧力。</param>
    /// <param name="sourceType">現在の単位。</param>
    /// <returns>圧力(psi)。</returns>
    public static double ToPsi(double value, PressureUnits sourceType) => ConvertPressure(value, sourceType, PressureUnits.Psi);

    /// <summary>
    /// 指定した値をatに変換します。
    /// </summary>
    /// <param name="value">圧力(Pa)。</param>
    /// <returns>圧力(at)。</returns>
    public static double ToAt(double value) => ToAt(value, PressureUnits.Pascal);

    /// <summary>
    /// 指定した値をatに変換します。
    /// </summary>
    /// <param name="value">圧力。</param>
    /// <param name="sourceType">現在の単位。</param>
    /// <returns>圧力(at)。</returns>
    public static double ToAt(double value, PressureUnits sourceType) => ConvertPressure(value, sourceType, PressureUnits.At);

    /// <summary>
    /// 指定した値をMpaに変換します。
    /// </summary>
    /// <param name="value">圧力(Pa)。</param>
    /// <returns>圧力(MPa)。</returns>
    public static double ToMPa(double value) => ToMPa(value, PressureUnits.Pascal);

    /// <summary>
    /// 指定した値をMpaに変換します。
    /// </summary>
    /// <param name="value">圧力。</param>
    /// <param name="sourceType">現在の単位。</param>
    /// <returns>圧力(MPa)。</returns>
    public static double ToMPa(double value, PressureUnits sourceType) => ConvertPressure(value, sourceType, PressureUnits.MPa);

    /// <summary>
    /// ConvertPressure multiplies the value by the entry at the source unit's integer value, which
    /// gives pascal, and then by the from-pascal entry at the destination's integer value. Both
    /// lists must keep the same order and length as PressureUnits. An enum value outside 0 to 6
    /// makes the list indexer throw ArgumentOutOfRangeException. For example, a value of 2 with
    /// factors a and b yields 2 × a × b.
    /// </summary>
    private static readonly List<double> _exchangeToPascal = [1.0D, 6895.0D, 101325.0D, 100000.0D, 133.32D, 9.80665D * Math.Pow(10, 4), 1.0D * Math.Pow(10, 6)];
    /// <summary>
    /// Entries at the same index in the two lists multiply to about 1, for example 6895 × 1.4504e-4
    /// ≈ 1.00005. A round trip through another unit therefore returns nearly, but not exactly, the
    /// input.
    /// </summary>
    private static readonly List<double> _exchangeFromPascal = [1.0D, 1.4504D * Math.Pow(10, -4), 9.8693D * Math.Pow(10, -6), 1.0D * Math.Pow(10, -5), 7.50062D * Math.Pow(10, -3), 1.0197D * Math.Pow(10, -5), 1.0D * Math.Pow(10, -6)];

    /// <summary>
    /// 圧力の単位を変換します。
    /// </summary>
    /// <param name="value">変換前の圧力値。</param>
    /// <param name="sourceUnit">変換前の単位。</param>
    /// <param name="destinationunit">変換後の単位。</param>
    /// <returns>変換後の圧力値。</returns>
    public static double ConvertPressure(double value, PressureUnits sourceUnit, PressureUnits destinationunit) =>
        (value * _exchangeToPascal[(int)sourceUnit]) * _exchangeFromPascal[(int)destinationunit];

    /// <summary>
    /// 指定した値をFahrenheitに変換します。
    /// </summary>
    /// <param name="value">温度（℃）。</param>
    /// <returns>温度（℉）。</returns>
    public static double ToFahrenheit(double value) => ToFahrenheit(value, TemperatureUnits.Celsius);

    /// <summary>
    /// 指定した値をFahrenheitに変換します。
    /// </summary>
    /// <param name="value">温度。</param>
    /// <param name="sourceType">現在の単位。</param>
    /// <returns>温度（℉）。</returns>
    public static double ToFahrenheit(double value, TemperatureUnits sourceType) => ConvertTemperature(value, sourceType, TemperatureUnits.Fahrenheit);

    /// <summary>
    /// 温度の単位を変換します。
    /// </summary>
    /// <param name="value">変換前の温度値。</param>
    /// <param name="sourceUnit">変換前の単位。</param>
    /// <param name="destinationUnit">変換後の単位。</param>
    /// <returns>変換後の温度値。</returns>
    public static double ConvertTemperature(double value, TemperatureUnits sourceUnit, TemperatureUnits destinationUnit)
    {
        // Starting from the input means that a same-unit pair, or a source or destination not
        // handled below, returns the value unchanged.
        var result = value;
        // Only C↔F, C→K, K→C and F↔R use direct formulas. Every other pair recurses through one or
        // two intermediate units, and each recursive call ends in a direct formula, so the
        // recursion terminates.
        switch (sourceUnit)
        {
            case TemperatureUnits.Celsius:
                switch (destinationUnit)
                {
                    case TemperatureUnits.Fahrenheit:
                        // For example, 100 °C gives 1.8 × 100 + 32 = 212 °F.
                        result = 1.8 * value + 32;
                        break;

                    case TemperatureUnits.Kelvin:
                        result = value + 273.15;
                        break;

                    case TemperatureUnits.Rankine:
                        // Converting 100 °C to Rankine goes 100 °C → 212 °F → 212 + 459.67 =
                        // 671.67 °R.
                        var fahrenheit = ConvertTemperature(value, TemperatureUnits.Celsius, TemperatureUnits.Fahrenheit);
                        result = ConvertTemperature(fahrenheit, TemperatureUnits.Fahrenheit, TemperatureUnits.Rankine);
                        break;
                }

                break;

            case TemperatureUnits.Fahrenheit:
                switch (destinationUnit)
                {
                    case TemperatureUnits.Celsius:
                        // For example, 212 °F gives (212 − 32) / 1.8 = 100 °C.
                        result = (value - 32) / 1.8;
                        break;

                    case TemperatureUnits.Kelvin:
                        // This case goes through Celsius, so 212 °F → 100 °C → 373.15 K.
                        var celsius = ConvertTemperature(value, TemperatureUnits.Fahrenheit, TemperatureUnits.Celsius);
                        result = ConvertTemperature(celsius, TemperatureUnits.Celsius, TemperatureUnits.Kelvin);
                        break;

                    case TemperatureUnits.Rankine:
                        result = value + 459.67;
                        break;
                }

                break;

            case TemperatureUnits.Kelvin:
                switch (destinationUnit)
                {
                    case TemperatureUnits.Celsius:
                        result = value - 273.15;
                        break;

                    case TemperatureUnits.Fahrenheit:
                        // This case goes through Celsius, so 373.15 K → 100 °C → 212 °F.
                        var celsius = ConvertTemperature(value, TemperatureUnits.Kelvin, TemperatureUnits.Celsius);
                        result = ConvertTemperature(celsius, TemperatureUnits.Celsius, TemperatureUnits.Fahrenheit);
                        break;

                    case TemperatureUnits.Rankine:
                        // This reuses the celsius variable declared in the Fahrenheit-to-Kelvin
                        // case, because all sections of this switch share one scope. The
                        // Celsius-to-Rankine step chains through Fahrenheit, so 300 K → 26.85 °C →
                        // 80.33 °F → 540.00 °R, and rounding can build up across the three steps.
                        celsius = ConvertTemperature(value, TemperatureUnits.Kelvin, TemperatureUnits.Celsius);
                        result = ConvertTemperature(celsius, TemperatureUnits.Celsius, TemperatureUnits.Rankine);
                        break;
                }

                break;

            case TemperatureUnits.Rankine:
                switch (destinationUnit)
                {
                    case TemperatureUnits.Celsius:
                        // This case goes through Fahrenheit, so 671.67 °R → 212 °F → 100 °C.
                        var fahrenheit = ConvertTemperature(value, TemperatureUnits.Rankine, TemperatureUnits.Fahrenheit);
                        result = ConvertTemperature(fahrenheit, TemperatureUnits.Fahrenheit, TemperatureUnits.Celsius);
                        break;

                    case TemperatureUnits.Fahrenheit:
                        result = value - 459.67;
                        break;

                    case TemperatureUnits.Kelvin:
                        // This case goes Rankine → Fahrenheit → Celsius → Kelvin, using three
                        // formula steps.
                        fahrenheit = ConvertTemperature(value, TemperatureUnits.Rankine, TemperatureUnits.Fahrenheit);
                        result = ConvertTemperature(fahrenheit, TemperatureUnits.Fahrenheit, TemperatureUnits.Kelvin);
                        break;
                }

                break;

            default:
                break;
        }

        return result;
    }

    /// <summary>
    /// 相当するトンの値を馬力に変換します。
    /// 相当する値がない場合は、0を返します。
    /// </summary>
    /// <param name="ton">トンの値。</param>
    /// <returns>馬力の値。</returns>
    public static double ToHorsepower(double ton)
    {
        // This is the reverse of ToTon, with the same exact-equality rule. For example, ton 1.0
        // returns 1.25. No ton entry is 0, so 0 always means that no pair matched.
        foreach (var pair in _pairCollection)
        {
            if (pair.Ton == ton) return pair.Horsepower;
        }

        return 0;
    }
}
