/*
 * Holds one sensor reading together with a flag for whether that reading is usable. Writing a
 * value sets the flag from whether the text parsed. Equality compares both fields, and the
 * arithmetic operators combine two sensors' readings into a plain double.
 */
namespace ServiceToolUart.Entity;

public sealed class SensorStatus : IStatus, IEquatable<SensorStatus?>
{
    private double _value;

    public bool Enabled { get; private set; }

    public double Value => _value;

    public void Clear()
    {
        Enabled = false;
        _value = 0;
    }

    public object GetValue(string name)
    {
        return name.ToLower() switch
        {
            "enabled" => Enabled,
            "value" => Value,
            _ => null!
        };
    }

    /// <summary>
    /// Shorthand for setting the reading, used by callers that address a sensor only by its value.
    /// </summary>
    public void SetValue(object value)
    {
        SetValue(nameof(Value), value);
    }

    public void SetValue(string name, object value)
    {
        switch (name.ToLower())
        {
            case "enabled":
                // Convert.ToBoolean accepts a bool, a number (nonzero is true) or the text
                // "True"/"False".
                Enabled = Convert.ToBoolean(value);
                break;
            case "value":
                // Enabled doubles as a validity flag: "21.5" stores 21.5 with true, while "--"
                // stores 0 with false.
                Enabled = double.TryParse(value.ToString(), out _value);
                break;
        }
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as SensorStatus);
    }

    public bool Equals(SensorStatus? other)
    {
        if (other is null) return false;

        // Both the flag and the reading must match. The non-short-circuit & evaluates both sides,
        // which costs nothing here.
        return Enabled.Equals(other.Enabled) & Value.Equals(other.Value);
    }

    public override int GetHashCode()
    {
        return Enabled.GetHashCode() ^ Value.GetHashCode();
    }

    public static bool operator ==(SensorStatus? x, SensorStatus? y)
    {
        // Two nulls are equal, and a null compared with a non-null is not.
        return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(SensorStatus? x, SensorStatus? y)
    {
        return !(x == y);
    }

    /// <summary>
    /// The operators use only Value and ignore Enabled. A null operand throws
    /// ArgumentNullException.
    /// </summary>
    public static double operator +(SensorStatus x, SensorStatus y)
    {
        ArgumentNullException.ThrowIfNull(x);
        ArgumentNullException.ThrowIfNull(y);
        return x.Value + y.Value;
    }

    public static double operator -(SensorStatus x, SensorStatus y)
    {
        ArgumentNullException.ThrowIfNull(x);
        ArgumentNullException.ThrowIfNull(y);
        return x.Value - y.Value;
    }

    public static double operator *(SensorStatus x, SensorStatus y)
    {
        ArgumentNullException.ThrowIfNull(x);
        ArgumentNullException.ThrowIfNull(y);
        return x.Value * y.Value;
    }

    /// <summary>
    /// This is double division, so a zero divisor gives infinity or NaN instead of throwing.
    /// </summary>
    public static double operator /(SensorStatus x, SensorStatus y)
    {
        ArgumentNullException.ThrowIfNull(x);
        ArgumentNullException.ThrowIfNull(y);
        return x.Value / y.Value;
    }
}
