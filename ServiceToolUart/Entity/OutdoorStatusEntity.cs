/*
 * Holds the status of the outdoor unit behind the same by-name interface as the indoor entity.
 * Numeric fields are parsed from the value's text, string fields are converted directly, and any
 * name not matched is kept in a lazily created concurrent dictionary. Clear resets the typed
 * fields and empties the dictionary if it was ever created.
 */
using System.Collections.Concurrent;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class OutdoorStatusEntity : IStatus
{
    /// <summary>
    /// Created on first access through Values. Clear uses the null-conditional form so that
    /// clearing does not allocate the dictionary.
    /// </summary>
    private ConcurrentDictionary<string, object>? _values;
    private ConcurrentDictionary<string, object> Values => _values ??= new ConcurrentDictionary<string, object>();

    public string ModelName { get; set; } = string.Empty;
    public string SerialNo { get; set; } = string.Empty;
    public bool Connect { get; set; }
    public double Horsepower { get; set; }
    public string OperationMode { get; set; } = string.Empty;
    public double Capacity { get; set; }
    public double PmvAngle { get; set; }

    public void Clear()
    {
        Connect = false;
        ModelName = string.Empty;
        SerialNo = string.Empty;
        Horsepower = 0;
        Capacity = 0;
        OperationMode = string.Empty;
        PmvAngle = 0;
        _values?.Clear();
    }

    public object GetValue(string name)
    {
        if (name.IsKeyword(nameof(Horsepower))) return Horsepower;
        if (name.IsKeyword(nameof(Capacity))) return Capacity;
        if (name.IsKeyword(nameof(OperationMode))) return OperationMode;
        if (name.IsKeyword(nameof(PmvAngle))) return PmvAngle;
        if (name.IsKeyword(nameof(ModelName))) return ModelName;
        if (name.IsKeyword(nameof(SerialNo))) return SerialNo;
        if (name.IsKeyword(nameof(Connect))) return Connect;

        return Values.GetValueOrDefault(name);
    }

    public void SetValue(string name, object value)
    {
        // double.TryParse uses the current culture and leaves 0 when the text is not a number. Bad
        // input therefore zeroes Horsepower, Capacity or PmvAngle instead of keeping the old
        // reading.
        if (name.IsKeyword(nameof(Horsepower)))
        {
            double.TryParse(value.ToString(), out double parsedValue);
            Horsepower = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(Capacity)))
        {
            double.TryParse(value.ToString(), out double parsedValue);
            Capacity = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(OperationMode)))
        {
            OperationMode = Convert.ToString(value)!;
            return;
        }

        if (name.IsKeyword(nameof(PmvAngle)))
        {
            double.TryParse(value.ToString(), out double parsedValue);
            PmvAngle = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(ModelName)))
        {
            ModelName = Convert.ToString(value)!;
            return;
        }
        
        if (name.IsKeyword(nameof(SerialNo)))
        {
            SerialNo = Convert.ToString(value)!;
            return;
        }

        // Unmatched names are stored as given, with the last write for a name winning.
        Values.AddOrUpdate(name, value, (k, v) => value);
    }
}
