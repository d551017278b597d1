/*
 * Saves user preferences as XML in the app's local data folder: language, display units, the tips
 * flag, record, serial and system-unit settings, and history entries. It also copies them to and
 * from the runtime IParameter. Load reads the saved file and falls back to the initial settings
 * file or to built-in defaults, then copies the result into this instance. Write serializes this
 * instance back to the same path. UpdateParameter pushes values back to an IParameter but leaves
 * out Language and ViewingTips.
 */
using System.Xml.Serialization;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using Path = System.IO.Path;

namespace ServiceToolUart.Models;

public sealed class ApplicationParameter
{
    public string Language { get; set; }
    public PressureUnits PressureUnit { get; set; }
    public TemperatureUnits TemperatureUnit { get; set; }
    public PowerUnits CapacityUnit { get; set; }
    public GravityUnits WeightUnit { get; set; }
    public bool ViewingTips { get; set; } = true;

    [XmlArrayItem(typeof(HistoryEntity))]
    public HistoryCollection Histories { get; } = [];

    public RecordEntity RecordSetting { get; set; } = new(FileType.NoRecord, SystemType.Multi, Cycle.Second_1);
    public SerialSettingEntity SerialSetting { get; set; } = new();
    public SystemUnitEntity SystemUnit { get; set; } = new();

    /// <summary>
    /// These defaults apply when neither the saved file nor the initial file yields a value.
    /// </summary>
    public ApplicationParameter()
    {
        Language = "en";
        PressureUnit = PressureUnits.DefaultUnit;
        TemperatureUnit = TemperatureUnits.Celsius;
        CapacityUnit = PowerUnits.kW;
        WeightUnit = GravityUnits.Kg;
    }

    public ApplicationParameter(IParameter parameter)
    {
        InitializeParameter(parameter);
    }

    public void InitializeParameter(IParameter parameter)
    {
        // Language is taken from Preference, not from the IParameter, and ViewingTips keeps its
        // current value.
        Language = Preference.LanguageCandidate;
        PressureUnit = parameter.PressureUnit;
        TemperatureUnit = parameter.TemperatureUnit;
        CapacityUnit = parameter.CapacityUnit;
        WeightUnit = parameter.WeightUnit;
        RecordSetting = parameter.RecordSetting.Value;
        SerialSetting = parameter.SerialSetting.Value;
        SystemUnit = parameter.SystemUnit;
        Histories.Clear();
        // A null history value becomes an empty sequence, so Histories ends up empty instead of
        // failing.
        Histories.AddRange(parameter.Histories.Value ?? []);
    }

    public void InitializeParameter(ApplicationParameter parameter)
    {
        Language = parameter.Language;
        PressureUnit = parameter.PressureUnit;
        TemperatureUnit = parameter.TemperatureUnit;
        CapacityUnit = parameter.CapacityUnit;
        WeightUnit = parameter.WeightUnit;
        ViewingTips = parameter.ViewingTips;
        RecordSetting = parameter.RecordSetting;
        SerialSetting = parameter.SerialSetting;
        SystemUnit = parameter.SystemUnit;
        // If both objects share one collection, clearing it first would empty the source before
        // the copy and lose every entry.
        if (!ReferenceEquals(Histories, parameter.Histories))
        {
            Histories.Clear();
            foreach (var history in parameter.Histories)
            {
                Histories.Add(history);
            }
        }
    }

    public void UpdateParameter(IParameter parameter)
    {
        parameter.PressureUnit = PressureUnit;
        parameter.TemperatureUnit = TemperatureUnit;
        parameter.CapacityUnit = CapacityUnit;
        parameter.WeightUnit = WeightUnit;
        parameter.RecordSetting.Value = RecordSetting;
        parameter.SerialSetting.Value = SerialSetting;
        parameter.SystemUnit = SystemUnit;
        parameter.Histories.Value = Histories;
    }

    public void Load()
    {
        var path = Path.Combine(AppUtils.GetAppLocalDataPath(), AppUtils.GetAppSetting("parameter"));
        var param = new GenericXmlSerializer<ApplicationParameter>().ReadObject(path);
        if (param == null)
        {
            param = ReadInitialParameter();
        }
        else if (string.IsNullOrWhiteSpace(param.Language))
        {
            // A saved file with a blank language keeps its other values and takes only the
            // language from the initial settings.
            param.Language = ReadInitialParameter().Language;
        }

        InitializeParameter(param);
    }

    public void Write()
    {
        // The record file name is cleared before serializing, so a reloaded RecordSetting always
        // has an empty FileName.
        Determine();
        var path = Path.Combine(AppUtils.GetAppLocalDataPath(), AppUtils.GetAppSetting("parameter"));
        new GenericXmlSerializer<ApplicationParameter>().WriteObject(path, this);
    }

    private ApplicationParameter ReadInitialParameter()
    {
        var path = AppUtils.GetAppSettingPath("initial");
        // When the initial file yields null, constructor defaults are used, so Load always has a
        // non-null value to copy.
        return new GenericXmlSerializer<ApplicationParameter>().ReadObject(path) ?? new ApplicationParameter();
    }

    private void Determine()
    {
        RecordSetting.FileName = "";
    }
}
