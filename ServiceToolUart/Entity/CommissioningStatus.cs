/*
 * Holds the current commissioning mode, drive state and air speed as reactive properties that
 * start at None, Off and None.
 */
using Reactive.Bindings;

namespace ServiceToolUart.Entity;

public class CommissioningStatus : IEquatable<CommissioningStatus>
{
    /// <summary>
    /// DistinctUntilChanged suppresses the notification when the same value is assigned again.
    /// </summary>
    public ReactiveProperty<CommissioningMode> Mode { get; set; } = new(CommissioningMode.None, ReactivePropertyMode.DistinctUntilChanged);

    public ReactiveProperty<Drive> Drive { get; set; } = new(ServiceToolUart.Drive.Off, ReactivePropertyMode.DistinctUntilChanged);

    public ReactiveProperty<AirSpeed> AirSpeed { get; set; } = new(ServiceToolUart.AirSpeed.None, ReactivePropertyMode.DistinctUntilChanged);

    public override bool Equals(object? obj)
    {
        return obj is CommissioningStatus other && Equals(other);
    }

    public bool Equals(CommissioningStatus? other)
    {
        if (other is null) return false;

        // Compares the three property objects through their own Equals, and GetHashCode below XORs
        // their hashes to match.
        return Mode.Equals(other.Mode) & Drive.Equals(other.Drive) & AirSpeed.Equals(other.AirSpeed);
    }

    public override int GetHashCode()
    {
        return Mode.GetHashCode() ^ Drive.GetHashCode() ^ AirSpeed.GetHashCode();
    }

    #region operator

    public static bool operator ==(CommissioningStatus? x, CommissioningStatus? y)
    {
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CommissioningStatus x, CommissioningStatus y)
    {
        return !(x == y);
    }

    #endregion
}
