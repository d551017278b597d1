/*
 * Holds system-level capacity and control state, and routes names by prefix to nested objects.
 * Cooling… names go to the cooling frequency control, Heating… names to the heating one, and
 * Jumper… names to JumperStatus, each with the prefix removed. Any other name goes to a lazily
 * created dictionary. The up/down control values are computed on each read from whichever mode has
 * the larger capacity.
 */
using System.Collections.Concurrent;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class SystemControlStatus : IStatus
{
    private ConcurrentDictionary<string, object>? _values;
    private ConcurrentDictionary<string, object> Values => _values ??= new ConcurrentDictionary<string, object>();

    private const string CoolingDataPrefix = "Cooling";
    private const string HeatingDataPrefix = "Heating";
    private const string JumperDataPrefix = "Jumper";
    /// <summary>
    /// Each start index equals the length of its prefix (7 for Cooling and Heating, 6 for Jumper),
    /// so slicing drops exactly the prefix: "JumperJ02" becomes "J02".
    /// </summary>
    private const int CoolingDataStartIndex = 7;
    private const int HeatingDataStartIndex = 7;
    private const int JumperDataStartIndex = 6;

    private const int ControlledValue = 1;
    private const int NotControlledValue = 0;

    public double CoolingCapacity { get; set; }
    public double HeatingCapacity { get; set; }
    public FrequencyControlStatus CoolingFrequencyControl { get; }
    public FrequencyControlStatus HeatingFrequencyControl { get; }
    /// <summary>
    /// These three are recomputed on every read and never stored.
    /// </summary>
    public int UpControl => CalculateUpControllValue();
    public int DownControl => CalculateDownControll();
    public int SmmsUDownControl => SmmsUCalculateDownControll();
    public JumperStatus Jumper { get; }

    public SystemControlStatus()
    {
        CoolingFrequencyControl = new FrequencyControlStatus();
        HeatingFrequencyControl = new FrequencyControlStatus();
        Jumper = new JumperStatus();
    }

    public void Clear()
    {
        CoolingCapacity = 0;
        HeatingCapacity = 0;
        CoolingFrequencyControl.Clear();
        HeatingFrequencyControl.Clear();
        Jumper.Clear();
        _values?.Clear();
    }

    public object GetValue(string name)
    {
        // The exact-name checks run first because CoolingCapacity and HeatingCapacity also begin
        // with the Cooling and Heating prefixes and would otherwise be routed to the frequency
        // controls.
        if (name.IsKeyword(nameof(CoolingCapacity))) return CoolingCapacity;
        if (name.IsKeyword(nameof(HeatingCapacity))) return HeatingCapacity;

        if (name.IsKeyStart(CoolingDataPrefix))
            return CoolingFrequencyControl.GetValue(ExtractCoolingDataName(name));

        if (name.IsKeyStart(HeatingDataPrefix))
            return HeatingFrequencyControl.GetValue(ExtractHeatingDataName(name));

        if (name.IsKeyStart(JumperDataPrefix))
            return Jumper.GetValue(name[JumperDataStartIndex..]);

        // Unmatched names fall back to the dictionary, which gives null for a name never set.
        return Values.GetValueOrDefault(name);
    }

    public void SetValue(string name, object value)
    {
        if (name.IsKeyword(nameof(CoolingCapacity)))
        {
            CoolingCapacity = Convert.ToDouble(value);
            return;
        }

        if (name.IsKeyword(nameof(HeatingCapacity)))
        {
            HeatingCapacity = Convert.ToDouble(value);
            return;
        }

        if (name.IsKeyStart(CoolingDataPrefix))
        {
            CoolingFrequencyControl.SetValue(ExtractCoolingDataName(name), value);
            return;
        }

        if (name.IsKeyStart(HeatingDataPrefix))
        {
            HeatingFrequencyControl.SetValue(ExtractHeatingDataName(name), value);
            return;
        }

        if (name.IsKeyStart(JumperDataPrefix))
        {
            Jumper.SetValue(name[JumperDataStartIndex..], value);
            return;
        }

        Values.AddOrUpdate(name, value, (k, v) => value);
    }

    private string ExtractCoolingDataName(string baseName) => baseName[CoolingDataStartIndex..];
    private string ExtractHeatingDataName(string baseName) => baseName[HeatingDataStartIndex..];

    /// <summary>
    /// Chooses cooling when CoolingCapacity &gt;= HeatingCapacity, so ties go to cooling; a cleared
    /// status, with both at 0, reports from the cooling side.
    /// </summary>
    private int CalculateUpControllValue()
    {
        return CoolingCapacity >= HeatingCapacity
            ? CalculateUpControllValue(CoolingFrequencyControl)
            : CalculateUpControllValue(HeatingFrequencyControl);
    }

    private int CalculateUpControllValue(FrequencyControlStatus frequencyControl)
    {
        return frequencyControl.OverCorrection == true ? ControlledValue : NotControlledValue;
    }

    private int CalculateDownControll()
    {
        return CoolingCapacity >= HeatingCapacity
            ? CalculateDownControll(CoolingFrequencyControl)
            : CalculateDownControll(HeatingFrequencyControl);
    }

    /// <summary>
    /// Controlled only when ShortCorrection is set and ShortCorrectionHold is not.
    /// </summary>
    private int CalculateDownControll(FrequencyControlStatus frequencyControl)
    {
        if (!frequencyControl.ShortCorrection || frequencyControl.ShortCorrectionHold)
            return NotControlledValue;

        return ControlledValue;
    }

    private int SmmsUCalculateDownControll()
    {
        return CoolingCapacity >= HeatingCapacity
            ? SmmsUCalculateDownControll(CoolingFrequencyControl)
            : SmmsUCalculateDownControll(HeatingFrequencyControl);
    }

    /// <summary>
    /// Unlike CalculateDownControll, this ignores ShortCorrectionHold: with both flags set,
    /// DownControl is 0 while SmmsUDownControl is 1.
    /// </summary>
    private int SmmsUCalculateDownControll(FrequencyControlStatus frequencyControl)
    {
        return frequencyControl.ShortCorrection == true ? ControlledValue : NotControlledValue;
    }
}
