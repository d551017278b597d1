/*
 * Holds a chart axis configuration, made up of range, valid range, division count and a date-time
 * label format and step, with copying, value equality and a derived scale interval.
 */
using ServiceToolUart.Extensions;
using System.ComponentModel;

namespace ServiceToolUart.Entity;

public sealed class AxisEntity : IEquatable<AxisEntity>
{
    public bool AutoMatic { get; set; }
    public int Minimum { get; set; }
    public int Maximum { get; set; } = 100;
    public int ValidMinimum { get; set; }
    public int ValidMaximum { get; set; }
    [DefaultValue(-1)]

    public int DivideCount { get; set; } = -1;
    [DefaultValue("")]

    public string DateTimeFormat { get; set; } = "HH.mm.ss.ff";
    public DateTimeSteps DateTimeStep { get; set; }
    /// <summary>
    /// The range width divided by DivideCount, passed through RoundDown(0) and converted to int;
    /// for example, Minimum 0, Maximum 100 and DivideCount 4 give 25. Zero returns 0 instead of
    /// dividing, because the double division would give infinity and Convert.ToInt32 would throw
    /// OverflowException. With the default DivideCount of -1 and the default range, the result is
    /// -100.
    /// </summary>
    public int ScaleInterval
    {
        get
        {
            if (DivideCount == 0)
            {
                return 0;
            }

            return Convert.ToInt32(((double)(Maximum - Minimum) / DivideCount).RoundDown(0));
        }
    }

    /// <summary>
    /// Copies all eight settable properties, so the clone equals its source.
    /// </summary>
    public AxisEntity Clone()
    {
        var axisEntity = new AxisEntity
        {
            AutoMatic = AutoMatic,
            DateTimeFormat = DateTimeFormat,
            DateTimeStep = DateTimeStep,
            DivideCount = DivideCount,
            Maximum = Maximum,
            Minimum = Minimum,
            ValidMaximum = ValidMaximum,
            ValidMinimum = ValidMinimum
        };

        return axisEntity;
    }

    public override bool Equals(object? obj)
    {
        return obj is AxisEntity axis && Equals(axis);
    }

    public bool Equals(AxisEntity? other)
    {
        if (other is null)
        {
            return false;
        }

        // Each field is compared with the non-short-circuit &, so all eight are evaluated even
        // after a mismatch.
        return AutoMatic.Equals(other.AutoMatic) &
               Minimum.Equals(other.Minimum) &
               Maximum.Equals(other.Maximum) &
               ValidMinimum.Equals(other.ValidMinimum) &
               ValidMaximum.Equals(other.ValidMaximum) &
               DateTimeFormat.Equals(other.DateTimeFormat) &
               DateTimeStep.Equals(other.DateTimeStep) &
               DivideCount.Equals(other.DivideCount);
    }

    public override int GetHashCode()
    {
        // XORs the same eight fields that Equals compares, so equal axes hash equally.
        return AutoMatic.GetHashCode() ^
               Minimum.GetHashCode() ^
               Maximum.GetHashCode() ^
               ValidMinimum.GetHashCode() ^
               ValidMaximum.GetHashCode() ^
               DateTimeFormat.GetHashCode() ^
               DateTimeStep.GetHashCode() ^
               DivideCount.GetHashCode();
    }

    public static bool operator ==(AxisEntity? x, AxisEntity? y)
    {
        return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(AxisEntity? x, AxisEntity? y)
    {
        return !(x == y);
    }
}
