/*
 * Holds six on/off jumper flags. They are read and written by name, with the name matched
 * case-insensitively, and the stored value is true only for the number 1.
 */
using System.Globalization;

namespace ServiceToolUart.Entity;

public sealed class JumperStatus : IStatus
{
    public bool J02 { get; private set; }
    public bool J03 { get; private set; }
    public bool J06 { get; private set; }
    public bool J07 { get; private set; }
    public bool J20 { get; private set; }
    public bool J25 { get; private set; }

    public void Clear()
    {
        J02 = false;
        J03 = false;
        J06 = false;
        J07 = false;
        J20 = false;
        J25 = false;
    }

    public object GetValue(string name)
    {
        // Uppercasing first lets "j02" match J02. Any name outside the six yields null.
        return name.ToUpperInvariant() switch
        {
            nameof(J02) => J02,
            nameof(J03) => J03,
            nameof(J06) => J06,
            nameof(J07) => J07,
            nameof(J20) => J20,
            nameof(J25) => J25,
            _ => null!
        };
    }

    public void SetValue(string name, object value)
    {
        // The value is converted before the name is checked. Only 1 sets a jumper, while 0 or 2
        // clear it, and a non-numeric value throws even for a name that no case matches.
        bool flag = Convert.ToInt32(value, CultureInfo.InvariantCulture) == 1;

        switch (name.ToUpperInvariant())
        {
            case nameof(J02):
                J02 = flag;
                break;
            case nameof(J03):
                J03 = flag;
                break;
            case nameof(J06):
                J06 = flag;
                break;
            case nameof(J07):
                J07 = flag;
                break;
            case nameof(J20):
                J20 = flag;
                break;
            case nameof(J25):
                J25 = flag;
                break;
        }
    }
}
