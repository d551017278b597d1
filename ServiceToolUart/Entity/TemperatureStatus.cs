/*
 * Groups eleven temperature sensors and maps case-insensitive short names to each. Writes go
 * through each sensor's single-value setter, so the reading and its validity flag are updated
 * together. Reads return only the reading.
 */
namespace ServiceToolUart.Entity;

public sealed class TemperatureStatus : IStatus
{
    public SensorStatus TA { get; } = new();
    public SensorStatus TF { get; } = new();
    public SensorStatus TCJ { get; } = new();
    public SensorStatus TC1 { get; } = new();
    public SensorStatus TC2 { get; } = new();
    public SensorStatus TG { get; } = new();
    public SensorStatus TU { get; } = new();
    public SensorStatus TOA { get; } = new();
    public SensorStatus TSA { get; } = new();
    public SensorStatus TADifference { get; } = new();
    public SensorStatus TFDifference { get; } = new();

    public void Clear()
    {
        TA.Clear();
        TF.Clear();
        TCJ.Clear();
        TC1.Clear();
        TC2.Clear();
        TG.Clear();
        TU.Clear();
        TOA.Clear();
        TSA.Clear();
        TADifference.Clear();
        TFDifference.Clear();
    }

    /// <summary>
    /// Returns only the reading, so a sensor whose last value failed to parse reads 0, the same as
    /// a true zero. An unknown name gives null.
    /// </summary>
    public object GetValue(string name)
    {
        return name.ToLower() switch
        {
            "ta" => TA.Value,
            "tf" => TF.Value,
            "tcj" => TCJ.Value,
            "tc1" => TC1.Value,
            "tc2" => TC2.Value,
            "tg" => TG.Value,
            "tu" => TU.Value,
            "toa" => TOA.Value,
            "tsa" => TSA.Value,
            "tadifference" => TADifference.Value,
            "tfdifference" => TFDifference.Value,
            _ => null!
        };
    }

    public void SetValue(string name, object value)
    {
        // Every case calls SensorStatus.SetValue(object), which stores the parsed number and sets
        // Enabled from whether parsing succeeded. Unknown names are ignored.
        switch (name.ToLower())
        {
            case "ta":
                TA.SetValue(value);
                break;
            case "tf":
                TF.SetValue(value);
                break;
            case "tcj":
                TCJ.SetValue(value);
                break;
            case "tc1":
                TC1.SetValue(value);
                break;
            case "tc2":
                TC2.SetValue(value);
                break;
            case "tg":
                TG.SetValue(value);
                break;
            case "tu":
                TU.SetValue(value);
                break;
            case "toa":
                TOA.SetValue(value);
                break;
            case "tsa":
                TSA.SetValue(value);
                break;
            case "tadifference":
                TADifference.SetValue(value);
                break;
            case "tfdifference":
                TFDifference.SetValue(value);
                break;
        }
    }
}
