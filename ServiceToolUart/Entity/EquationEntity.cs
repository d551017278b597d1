/*
 * Represents the straight line Slope * x + Intercept, optionally passed through RoundDown using
 * Digit. It orders, compares for equality and hashes instances by their coefficients.
 */
namespace ServiceToolUart.Entity;

using ServiceToolUart.Extensions;

public class EquationEntity : IComparable, IComparable<EquationEntity>, IEquatable<EquationEntity>
{
    public double Slope { get; set; }

    public double Intercept { get; set; }

    public int? Digit { get; set; }

    /// <summary>
    /// With Slope 2, Intercept 1 and x 3, the raw value is 7. When Digit has a value, the result
    /// goes through the RoundDown extension with that digit count; otherwise it is returned
    /// unchanged.
    /// </summary>
    public double GetValue(double x)
    {
        var val = (this.Slope * x + this.Intercept);
        if (this.Digit != null)
            return val.RoundDown(this.Digit.Value);

        return val;
    }
    #region IComparable の実装

    public int CompareTo(object obj)
    {
        if (obj is not EquationEntity)
            throw new ArgumentException("obj");

        return CompareTo((EquationEntity)obj);
    }
    #endregion

    #region IComparable<EquationEntity> の実装

    /// <summary>
    /// Orders by Slope, then Intercept. Digit plays no part, so two entities that differ only in
    /// Digit compare as 0 while Equals reports them unequal.
    /// </summary>
    public int CompareTo(EquationEntity? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        var r = this.Slope.CompareTo(other.Slope);
        if (r == 0)
            r = this.Intercept.CompareTo(other.Intercept);

        return r;
    }
    #endregion

    #region IEquatable<EquationEntity> の実装

    public override bool Equals(object? obj)
    {
        var other = obj as EquationEntity;
        return other != null && Equals(other);
    }

    public bool Equals(EquationEntity? other)
    {
        if (other == null)
            return false;

        return this.Slope.Equals(other.Slope)
            && this.Intercept.Equals(other.Intercept)
            && this.Digit.Equals(other.Digit);
    }

    public override int GetHashCode()
    {
        // XOR of the three component hashes, with a null Digit contributing 0.
        return (this.Slope.GetHashCode() ^ this.Intercept.GetHashCode() ^ (Digit == null ? 0 : Digit.GetHashCode()));
    }

    public static bool operator ==(EquationEntity? x, EquationEntity? y)
    {
        if ((object?)x != null)
            return x.Equals(y);
        else //xがnullなら、yもnullのときだけ、trueを返す
            return ((object?)y == null);
    }

    public static bool operator !=(EquationEntity? x, EquationEntity? y)
    {
        return !(x == y);
    }
    #endregion
}
