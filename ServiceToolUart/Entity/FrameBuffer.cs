/*
 * Immutable wrapper over a received frame's time and bytes, with an empty sentinel and command
 * accessors that return 255 when the byte is missing.
 */
using System.Runtime.InteropServices;

namespace ServiceToolUart.Entity;

[StructLayout(LayoutKind.Auto)]
public readonly record struct FrameBuffer
{
    public static readonly FrameBuffer Empty = new(DateTime.MinValue, []);
    private readonly Frame Current;
    public DateTime Time => Current.Time;
    public TimeSpan Interval => Current.Interval;
    public ReadOnlySpan<byte> Value => Current.Value;
    public int Retry => Current.Retry;

    /// <summary>
    /// Both conditions must hold, so a frame with no bytes but a real time does not count as empty.
    /// </summary>
    public bool IsEmpty => Time == DateTime.MinValue && Value.Length == 0;

    public bool HasValue => !IsEmpty;

    public byte UpperCommand => Value.Length - 1 < 0 ? (byte)255 : Value[0];

    /// <summary>
    /// Needs at least two bytes; a one-byte value gives 255 here even though UpperCommand returns a
    /// real byte.
    /// </summary>
    public byte LowerCommand => Value.Length - 1 < 1 ? (byte)255 : Value[1];

    public FrameBuffer(DateTime time, byte[] value)
    {
        Current = new Frame(time, TimeSpan.Zero, value, 0);
    }

    /// <summary>
    /// Goes through the constructor, so Interval and Retry are zero in the result.
    /// </summary>
    public FrameBuffer CloneableClone()
    {
        return new FrameBuffer(Time, Current.Value);
    }

}
