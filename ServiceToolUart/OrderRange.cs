/*
 * Holds an integer range and tests whether a value falls inside it, counting both bounds as
 * inside.
 */
namespace ServiceToolUart;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
public readonly struct OrderRange
{
    private readonly int _minimum;
    private readonly int _maximum;

    public OrderRange(int Minimum, int Maximum)
    {
        this._minimum = Minimum;
        this._maximum = Maximum;
    }

    public bool Within(int target)
    {
        return OrderRange.Within(target, _minimum, _maximum);
    }
    public static bool Within(int target, int minimum,int maximum) {
        // With minimum 3 and maximum 5, targets 3 and 5 pass; if minimum exceeds maximum, nothing
        // passes.
        return minimum <= target && target <= maximum;
    }
}
