/*
 * Holds the results of a refrigerant check, read and written by case-insensitive name. Doubles are
 * converted directly, and the revision flag is set only by the number 1.
 */
namespace ServiceToolUart.Entity;

public sealed class RefrigerantStatus : IStatus
{
    public double LiquidLevel { get; set; }
    public double ShortageRate { get; set; }
    public double Additional { get; set; }
    public bool IsUseRevise { get; set; }
    public double ReviseCoefficient { get; set; }
    /// <summary>
    /// Starts at -1, and Clear restores -1, so a cleared status can be told apart from a result
    /// numbered 0.
    /// </summary>
    public int ResultNo { get; set; } = -1;

    public void Clear()
    {
        LiquidLevel = 0;
        ShortageRate = 0;
        Additional = 0;
        IsUseRevise = false;
        ReviseCoefficient = 0;
        ResultNo = -1;
    }

    public object GetValue(string name)
    {
        // Lower-casing lets any casing of a name match. An unknown name gives null.
        return name.ToLower() switch
        {
            "liquidlevel" => LiquidLevel,
            "shortagerate" => ShortageRate,
            "additional" => Additional,
            "isuserevise" => IsUseRevise,
            "revisecoefficient" => ReviseCoefficient,
            "resultno" => ResultNo,
            _ => null!
        };
    }

    public void SetValue(string name, object value)
    {
        switch (name.ToLower())
        {
            case "liquidlevel":
                LiquidLevel = Convert.ToDouble(value);
                break;
            case "shortagerate":
                ShortageRate = Convert.ToDouble(value);
                break;
            case "additional":
                Additional = Convert.ToDouble(value);
                break;
            case "isuserevise":
                // Only 1 turns revision on; every other number turns it off.
                IsUseRevise = Convert.ToInt32(value) == 1;
                break;
            case "revisecoefficient":
                ReviseCoefficient = Convert.ToDouble(value);
                break;
            case "resultno":
                ResultNo = Convert.ToInt32(value);
                break;
        }
    }
}
