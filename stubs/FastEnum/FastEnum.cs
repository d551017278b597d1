// Stand-in for the FastEnum library (FastEnumUtility): the members ServiceToolUart calls,
// done over System.Enum.
namespace FastEnumUtility;

/// <summary>Enum helpers.</summary>
public static class FastEnum
{
    /// <summary>All values of <typeparamref name="T"/> in declaration order.</summary>
    public static IReadOnlyList<T> GetValues<T>() where T : struct, Enum => Enum.GetValues<T>();

    /// <summary>Parses a name or a number; false for null, blank or unknown text.</summary>
    public static bool TryParse<T>(string? value, bool ignoreCase, out T result) where T : struct, Enum
        => Enum.TryParse(value, ignoreCase, out result);
}

/// <summary>Extension methods on enum values.</summary>
public static class FastEnumExtensions
{
    /// <summary>The name of the value, or its number where it has no name.</summary>
    public static string FastToString<T>(this T value) where T : struct, Enum => value.ToString();
}
