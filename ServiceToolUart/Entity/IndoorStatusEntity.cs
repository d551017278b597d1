/*
 * Holds the live status of one indoor unit, identified by the number passed at construction.
 * Callers read and write it by name through GetValue and SetValue, which convert the incoming
 * object to each typed property's type. SetValue sends names with the Temperature prefix to the
 * nested TemperatureStatus. Any other name that matches no property is kept in a concurrent
 * dictionary. Clear returns the entity to its starting state so it can be reused for the same unit
 * number.
 */
using System.Collections.Concurrent;
using FastEnumUtility;
using Reactive.Bindings;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

public sealed class IndoorStatusEntity : IStatus
{
    /// <summary>
    /// Backing store for names that have no typed property. It is created on first use through
    /// Values, so an entity that only ever sees known names allocates none, and Clear empties it
    /// only if it exists.
    /// </summary>
    private ConcurrentDictionary<string, object>? _values;
    private ConcurrentDictionary<string, object> Values => _values ??= new ConcurrentDictionary<string, object>();

    public int No { get; }
    public string ModelName { get; set; } = string.Empty;
    public string SerialNo { get; set; } = string.Empty;
    /// <summary>
    /// RaiseLatestValueOnSubscribe gives a new subscriber the current connection state at once
    /// instead of making it wait for the next change.
    /// </summary>
    public ReactiveProperty<bool> Connect { get; set; } = new(false, ReactivePropertyMode.RaiseLatestValueOnSubscribe);
    public int Type { get; set; }
    public int ModelType { get; set; }
    public string OperationMode { get; set; } = string.Empty;
    public double Horsepower { get; set; }
    public double Capacity { get; set; }
    public double Required { get; set; }
    /// <summary>
    /// Required is treated as a percentage of Capacity: a Capacity of 8.0 with Required 50 gives
    /// 8.0 * 50 / 100 = 4.0.
    /// </summary>
    public double RequiredCapacity => Capacity * Required / 100;
    public RunningMode RunningMode { get; set; }
    public int RunningModeValue => (int)RunningMode;
    public int Drive { get; set; }
    public int ThermostatValue { get; set; }
    /// <summary>
    /// This is a plain cast, so any integer stored in ThermostatValue comes through, even one that
    /// matches no named Drive member.
    /// </summary>
    public Drive Thermostat => (Drive)ThermostatValue;
    public double PmvAngle { get; set; }
    public TemperatureStatus Temperature { get; } = new();
    public ReactiveProperty<bool> IsNewLeakDetectorModel { get; set; } = new(false, ReactivePropertyMode.RaiseLatestValueOnSubscribe);

    public IndoorStatusEntity(int no)
    {
        No = no;
    }

    /// <summary>
    /// No is kept because it identifies the unit. Every other property, the temperature sensors and
    /// the extra values go back to their initial state, and the two reactive flags push false to
    /// their subscribers.
    /// </summary>
    public void Clear()
    {
        Type = 0;
        ModelType = 0;
        ModelName = string.Empty;
        SerialNo = string.Empty;
        Connect.Value = false;
        Horsepower = 0;
        Capacity = 0;
        Required = 0;
        OperationMode = string.Empty;
        RunningMode = RunningMode.None;
        Drive = 0;
        ThermostatValue = 0;
        PmvAngle = 0;
        IsNewLeakDetectorModel.Value = false;
        Temperature.Clear();
        _values?.Clear();
    }

    /// <summary>
    /// Checks the typed properties in order and otherwise falls back to the extra-value store,
    /// which returns null for a name that was never set.
    /// </summary>
    public object GetValue(string name)
    {
        if (name.IsKeyword(nameof(Connect))) return Connect.Value;
        if (name.IsKeyword(nameof(Type))) return Type;
        if (name.IsKeyword(nameof(ModelType))) return ModelType;
        if (name.IsKeyword(nameof(ModelName))) return ModelName;
        if (name.IsKeyword(nameof(SerialNo))) return SerialNo;
        if (name.IsKeyword(nameof(OperationMode))) return OperationMode;
        if (name.IsKeyword(nameof(RunningMode))) return RunningMode;
        if (name.IsKeyword(nameof(RunningModeValue))) return RunningModeValue;
        if (name.IsKeyword(nameof(Horsepower))) return Horsepower;
        if (name.IsKeyword(nameof(Capacity))) return Capacity;
        if (name.IsKeyword(nameof(Required))) return Required;
        if (name.IsKeyword(nameof(Drive))) return Drive;
        if (name.IsKeyword(nameof(Thermostat))) return Thermostat;
        if (name.IsKeyword(nameof(ThermostatValue))) return ThermostatValue;
        if (name.IsKeyword(nameof(PmvAngle))) return PmvAngle;
        if (name.IsKeyword(nameof(IsNewLeakDetectorModel))) return IsNewLeakDetectorModel.Value;

        return Values.GetValueOrDefault(name);
    }

    public void SetValue(string name, object value)
    {
        if (name.IsKeyword(nameof(Connect)))
        {
            // Any nonzero number counts as connected, so 2 gives true as well as 1. A value that
            // Convert.ToInt32 cannot convert throws.
            Connect.Value = Convert.ToInt32(value) != 0;
            return;
        }

        if (name.IsKeyword(nameof(Type)))
        {
            Type = Convert.ToInt32(value);
            return;
        }

        if (name.IsKeyword(nameof(ModelType)))
        {
            ModelType = Convert.ToInt32(value);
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

        if (name.IsKeyword(nameof(OperationMode)))
        {
            OperationMode = Convert.ToString(value)!;
            return;
        }

        if (name.IsKeyword(nameof(RunningMode)))
        {
            // If the parse fails, the out variable holds the enum's default and that is stored, so
            // unrecognised text overwrites the previous mode. The true argument makes the match
            // ignore case.
            FastEnum.TryParse(Convert.ToString(value), true, out RunningMode parsedValue);
            RunningMode = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(Horsepower)))
        {
            Horsepower = Convert.ToDouble(value);
            return;
        }

        if (name.IsKeyword(nameof(Capacity)))
        {
            // A failed parse leaves 0, so text that is not a number sets Capacity or Required to 0
            // instead of keeping the earlier value.
            double.TryParse(value.ToString(), out double parsedValue);
            Capacity = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(Required)))
        {
            double.TryParse(value.ToString(), out double parsedValue);
            Required = parsedValue;
            return;
        }

        if (name.IsKeyword(nameof(Drive)))
        {
            Drive = Convert.ToInt32(value);
            return;
        }

        if (name.IsKeyword(nameof(ThermostatValue)))
        {
            ThermostatValue = Convert.ToInt32(value);
            return;
        }

        if (name.IsKeyword(nameof(PmvAngle)))
        {
            PmvAngle = Convert.ToDouble(value);
            return;
        }

        // Strips the prefix before handing the name on: "TemperatureTA" reaches the sensor group
        // as "TA".
        if (name.IsKeyStart(nameof(Temperature)))
        {
            Temperature.SetValue(name[nameof(Temperature).Length..], value);
            return;
        }

        if (name.IsKeyword(nameof(IsNewLeakDetectorModel)))
        {
            IsNewLeakDetectorModel.Value = Convert.ToInt32(value) != 0;
            return;
        }

        // Unknown names are stored as given, and a repeated name replaces the earlier value.
        Values.AddOrUpdate(name, value, (k, v) => value);
    }
}
