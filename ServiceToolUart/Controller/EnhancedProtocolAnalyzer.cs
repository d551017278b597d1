/*
 * Extends the protocol analyzer with named value providers: each private method carries an Invoke
 * name and returns a figure from the unit status, the defaults for this system, the system unit,
 * the refrigerant and temperature calculators, or the base unit settings. Arguments follow one
 * layout: args[0] holds range text read from DrawingBuffer.Data, args[2] a PatternEntity and
 * args[3] a raw value or lookup key. Outdoor model data is read lazily and cached as the capacity
 * group matching the system unit's Group. That cached group also decides the Endian reported to
 * the base class.
 */
using ServiceToolUart.Attribute;
using ServiceToolUart.Calculater;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using System.Linq;
using System.Text;

namespace ServiceToolUart.Controller;

public class EnhancedProtocolAnalyzer : ProtocolAnalyzer
{
    private SystemUnitEntity _systemUnit;
    private DefaultsEntity _defaults;
    /// <summary>
    /// Set once ModelManager has been read, so a failed or empty read is not retried on every
    /// lookup.
    /// </summary>
    private bool _modelLoaded;
    /// <summary>
    /// Either passed to the second constructor or filled by LoadCapacityGroup; it stays null when
    /// neither source yields models.
    /// </summary>
    private OutdoorModelCollection? _modelCollection;
    /// <summary>
    /// Cached group whose No equals _systemUnit.Group; LoadCapacityGroup replaces it when the
    /// unit's Group changes.
    /// </summary>
    private OutdoorCapacityGroup? _capacityGroup;
    public UnitStatusEntity UnitStatus { get; }
    /// <summary>
    /// Reading loads the capacity group and copies its Endian into the base property, so base code
    /// reading base.Endian afterwards sees the model value; with no group the last stored value is
    /// returned.
    /// </summary>
    public override Endian Endian
    {
        get
        {
            LoadCapacityGroup();
            if (_capacityGroup != null)
            {
                base.Endian = _capacityGroup.Endian;
            }
            return base.Endian;
        }
        set
        {
            base.Endian = value;
        }
    }

    /// <summary>
    /// Looks up defaults by the system unit number via a fresh DefaultsManager; no model collection
    /// is given, so LoadCapacityGroup reads models from ModelManager on first use.
    /// </summary>
    public EnhancedProtocolAnalyzer(SystemUnitEntity systemUnit, UnitStatusEntity unitStatus)
    {
        _systemUnit = systemUnit;
        var manager = new DefaultsManager();
        _defaults = manager.Read().GetDefault(systemUnit.No);
        UnitStatus = unitStatus;
    }

    /// <summary>
    /// Defaults are supplied by the caller; a null modelCollection makes LoadCapacityGroup fall
    /// back to ModelManager.
    /// </summary>
    public EnhancedProtocolAnalyzer(CommandManager commandManager, DefaultsEntity defaults, SystemUnitEntity systemUnit, UnitStatusEntity unitStatus, OutdoorModelCollection? modelCollection)
        : base(commandManager)
    {
        _defaults = defaults;
        _systemUnit = systemUnit;
        UnitStatus = unitStatus;
        _modelCollection = modelCollection;
    }

    [Invoke("drive_count")]
    private object GetDriveCount(object[] args) => UnitStatus.GetIndoorDriveCount();

    /// <summary>
    /// Mode counts match indoor units against the mode names stored in the defaults, so heat and
    /// fan counting work the same way with their own names.
    /// </summary>
    [Invoke("cool_count")]
    private object GetCoolCount(object[] args) => UnitStatus.GetIndoorModeCount(_defaults.CoolModeName);

    [Invoke("heat_count")]
    private object GetHeatCount(object[] args) => UnitStatus.GetIndoorModeCount(_defaults.HeatModeName);

    [Invoke("fan_count")]
    private object GetFanCount(object[] args) => UnitStatus.GetIndoorModeCount(_defaults.FanModeName);

    [Invoke("total_outdoor_hp")]
    private object GetOutdoorTotalHorsepower(object[] args) => UnitStatus.GetOutdoorTotalHorsepower();

    [Invoke("total_outdoor_capacity")]
    private object GetOutdoorTotalCapacity(object[] args) => UnitStatus.GetOutdoorTotalCapacity();

    [Invoke("total_indoor_capacity")]
    private object GetIndoorTotalCapacity(object[] args) => UnitStatus.GetIndoorTotalCapacity();

    [Invoke("total_capacity_rate")]
    private object GetTotalCapacityRate(object[] args) => UnitStatus.GetTotalCapacityRate();

    [Invoke("unit_type")]
    private object GetUnitType(object[] args)
    {
        var input = Convert.ToString(args[0])!;

        var options = new List<long>();
        foreach (var option in input.Split(','))
        {
            var range = Range.Parse(option);
            options.Add(GetProtocolValue(DrawingBuffer.Data, range));
        }

        // サーミスタチェック
        if (options[0] != 0) return 1;

        // ヒロチェック
        if (options[1] != 0) return 4;

        // 機種タイプチェック
        if (options.Count >= 3)
        {
            if (options[2] == 16            // OCS330-360
                || options[2] == 17         // OCS380-460
                || options[2] == 69         // OCH380-460
                )
            {
                return 4;
            }
        }

        // Mini SMMS-u, Compact  
        if (options.Count >= 3 && 50 <= options[2] && options[2] <= 53) return 2;

        // SHRWYNOC, YHE
        if (options.Count >= 3)
        {
            if( options[2] == 60    // SHRWYNOC 80-130
             || options[2] == 61    // SHRWYNOC 140-
            ) return 3;
        }

        // SHPRWYNOC, Direct ELECNICS
        if (options.Count >= 3)
        {
            if ( options[2] == 62   // SHPRWYNOC 60-
              || options[2] == 63   // SHPRWYNOC 360-450 (Direct EREC)
            ) return 6;
        }

        //Multiack 4, 5, 6
        if (options.Count >= 3)
        {
            if (options[2] == 55    // Multi-ACK4 1-phase 
             || options[2] == 56    // Multi-ACK4 3-phase 
             || options[2] == 57    // Multi-ACK5 1-phase 
             || options[2] == 58    // Multi-ACK5 3-phase 
             || options[2] == 59    // Multi-ACK6 3-phase 
            ) return 5;
        }

        //K2-LITE
        if (options.Count >= 3 && options[2] == 96) return 7;

        // フリー
        return 0;
    }

    [Invoke("shipped_refrigerant")]
    private object GetShippedRefrigerant(object[] args)
    {
        // args[3] is used as a 1-based outdoor position: 1 reads Outdoors[0].
        int skipCount = Convert.ToInt32(args[3]);
        var capacity = UnitStatus.Outdoors[skipCount - 1].Capacity;
        // A calculator is obtained per call from the system number and current status, and the
        // result uses the base CapacityUnit.
        return RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetShippedVolume(capacity, CapacityUnit);
    }

    [Invoke("total_shipped_refrigerant")]
    private object GetTotalShipedRefrigerant(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetTotalShippedVolume(CapacityUnit);

    [Invoke("fresh_air_ratio")]
    private object GetIndoorFreshAirRatio(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetIndoorFreshAirRatio();


    [Invoke("revise_refrigerant")]
    private object GetReviseRefrigerant(object[] args) => 
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetReviseRefrigerant(CapacityUnit);

    [Invoke("revise_coefficient")]
    private object GetReviseCoefficient(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetReviseCoefficient();

    [Invoke("refrigerant_level")]
    private object GetRefrigerantLevel(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetLevel();

    [Invoke("temporary_refrigerant_level")]
    private object GetTemporaryRefrigerantLevel(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetTemporatyLevel();

    [Invoke("volume_a")]
    private object GetVolumeA(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetVolumeA(CapacityUnit);

    [Invoke("volume_b")]
    private object GetVolumeB(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetVolumeB(CapacityUnit);

    [Invoke("volume_c")]
    private object GetVolumeC(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetVolumeC(CapacityUnit);

    [Invoke("volume_d")]
    private object GetVolumeD(object[] args) =>
        RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).GetVolumeD(CapacityUnit);

    [Invoke("hard_flow")]
    private object GetHardFlowStatus(object[] args)
    {
        var defaultValue = args[3];
        // A true check yields 0; otherwise the incoming args[3] value is passed back unchanged.
        return RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).CheckHardFlow() ? 0 : defaultValue;
    }

    [Invoke("over_filling")]
    private object GetOverFillingStatus(object[] args)
    {
        var defaultValue = args[3];
        // Same pass-through rule as hard_flow, but a true check yields 1.
        return RefrigerantCalculater.Instance(_systemUnit.No, UnitStatus).CheckOverFilling() ? 1 : defaultValue;
    }

    [Invoke("indoor_tf")]
    private object GetTF(object[] args)
    {
        // The temperature methods all convert args[3] to an int and hand it to the matching
        // TemperatureCalculater method, which decides what that number selects.
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTF(skipCount);
    }

    [Invoke("indoor_ta")]
    private object GetTA(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTA(skipCount);
    }

    [Invoke("indoor_ta_nofreshair")]
    private object GetNoFreshAirTA(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetNoFreshAirTA(skipCount);
    }

    [Invoke("indoor_tc1")]
    private object GetTC1(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTC1(skipCount);
    }

    [Invoke("indoor_tc1_nofreshair")]
    private object GetNoFreshAirTC1(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetNoFreshAirTC1(skipCount);
    }

    [Invoke("indoor_tc2")]
    private object GetTC2(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTC2(skipCount);
    }

    [Invoke("indoor_tc2_nofreshair")]
    private object GetNoFreshAirTC2(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetNoFreshAirTC2(skipCount);
    }

    [Invoke("indoor_tcj")]
    private object GetTCJ(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTCJ(skipCount);
    }

    [Invoke("indoor_tcj_nofreshair")]
    private object GetNoFreshAirTCJ(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetNoFreshAirTCJ(skipCount);
    }

    [Invoke("indoor_toa")]
    private object GetTOA(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTOA(skipCount);
    }

    [Invoke("indoor_tsa")]
    private object GetTSA(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTSA(skipCount);
    }

    [Invoke("indoor_tadifference")]
    private object GetTADifference(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTADifference(skipCount);
    }

    [Invoke("indoor_tfdifference")]
    private object GetTFDifference(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetTFDifference(skipCount);
    }

    [Invoke("revise_condition_temperature")]
    private object GetReviseConditionTemperature(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetReviseConditionTemperature(skipCount);
    }

    [Invoke("condition_temperature")]
    private object GetConditionTemperature(object[] args)
    {
        int skipCount = Convert.ToInt32(args[3]);
        return TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetConditionTemperature(skipCount);
    }

    [Invoke("relative_capacity")]
    private object GetRelativeCapacity(object[] args) =>
        TemperatureCalculater.Instance(_systemUnit.No, UnitStatus).GetRelativeCapacity(Convert.ToInt32(args[3]));

    /// <summary>
    /// Unit strings come straight from the base analyzer's settings.
    /// </summary>
    [Invoke("pressure_unit")]
    private object GetPressureUnitString(object[] args) => PressureUnitString;

    [Invoke("temperature_unit")]
    private object GetTemperatureUnitString(object[] args) => TemperatureUnitString;

    [Invoke("capacity_unit")]
    private object GetCapacityUnitString(object[] args) => CapacityUnitString;

    [Invoke("weight_unit")]
    private object GetWeightUnitString(object[] args) => WeightUnitString;

    [Invoke("upcontrol")]
    private object GetUpControlValue(object[] args) => UnitStatus.SystemControl.UpControl;

    [Invoke("downcontrol")]
    private object GetDownControlValue(object[] args) => UnitStatus.SystemControl.DownControl;

    [Invoke("smms_u_downcontrol")]
    private object GetSmmsUDownControlValue(object[] args) => UnitStatus.SystemControl.SmmsUDownControl;

    [Invoke("endian")]
    private object GetEndian(object[] args) => Endian;

    [Invoke("phase_system")]
    private object GetPhaseSystem(object[] args)
    {
        LoadCapacityGroup();
        // Without a loaded group the phase system falls back to 3.
        return _capacityGroup?.PhaseSystem ?? 3;
    }

    [Invoke("board")]
    private object GetBoard(object[] args)
    {
        // Convert.ToInt32 turns the boxed Endian enum into its underlying number.
        var value = GetEndian(args);
        return Convert.ToInt32(value);
    }

    [Invoke("outdoor_fan_count")]
    private object GetOutdoorFanCount(object[] args)
    {
        LoadCapacityGroup();
        // A Serial2Fan flag forces 101; otherwise the group's FanCount is used, and 0 when no
        // group is loaded.
        return _capacityGroup?.Extensions?.HasFlag(CapacityExtension.Serial2Fan) == true ? 101 : _capacityGroup?.FanCount ?? 0;
    }

    [Invoke("renewal_value")]
    private object GetRenewalValue(object[] args) => UnitStatus.IsRenewal == true ? 1 : 0;

    [Invoke("jumper")]
    private object GetJumper(object[] args)
    {
        // args[3] names a jumper; its value's text must be true or false in any case, or
        // bool.Parse throws.
        return bool.Parse(UnitStatus.SystemControl.Jumper.GetValue(args[3].ToString()).ToString()) == true ? 1 : 0;
    }

    [Invoke("group_no")]
    private object GetGroupNo(object[] args)
    {
        return _systemUnit.Group;

    }

    [Invoke("saving_refrigerant")]
    private object GetSavingRefrigerant(object[] args)
    {
        LoadCapacityGroup();
        return _capacityGroup?.Extensions?.HasFlag(CapacityExtension.SavingRefrigerant) == true ? 1 : 0;
    }

    [Invoke("temperature_fixedpoint")]
    private object GetTemperatureFromFixedPointNumber(object[] args)
    {
        // The pattern's Value gives the fixed-point position and args[3] the raw integer; both are
        // converted before the helper scales them.
        var pattern = args[2] as PatternEntity;
        var value = Convert.ToInt32(args[3]);
        var fixedPoint = Convert.ToInt32(pattern!.Value);
        return NumberUtils.ToDoubleFromFixedPointNumber(value, fixedPoint);
    }

    [Invoke("pressure_fixedpoint")]
    private object GetPressureFromFixedPointNumber(object[] args)
    {
        var pattern = args[2] as PatternEntity;
        var value = Convert.ToInt32(args[3]);
        var fixedPoint = Convert.ToInt32(pattern!.Value);
        var data = NumberUtils.ToDoubleFromFixedPointNumber(value, fixedPoint);
        // Same decoding as temperature_fixedpoint, then the result goes through ConvertUtils.ToAt.
        return ConvertUtils.ToAt(data);
    }

    [Invoke("GetStatusValue")]
    private object GetStatusValue(object[] args)
    {
        return UnitStatus.GetValue($"{args[3]}");
    }

    [Invoke("GetSystemValue")]
    private object GetSystemControlValue(object[] args)
    {
        return UnitStatus.SystemControl.GetValue($"{args[3]}");
    }

    [Invoke("GetOutdoorValue")]
    private object GetOutdoorValue(object[] args)
    {
        // args[3] holds "name,position" with a 1-based position, so "name,2" reads index 1; a
        // position that is not an integer leaves index 0 and passes -1.
        var parameters = $"{args[3]}".Split(',');
        int.TryParse(parameters.GetIndexItem(1), out int index);
        return UnitStatus.GetOutdoorValue(index - 1, parameters.GetIndexItem(0));
    }

    [Invoke("GetIndoorValue")]
    private object GetIndoorValue(object[] args)
    {
        var parameters = $"{args[3]}".Split(',');
        int.TryParse(parameters.GetIndexItem(1), out int index);
        return UnitStatus.GetIndoorValue(index - 1, parameters.GetIndexItem(0));
    }

    [Invoke("current_language")]
    private object GetLanguage(object[] args) => Preference.Language;

    [Invoke("ascii_trim")]
    private object AsciiReplace(object[] args)
    {
        // Last valid byte index of the buffer, passed to Range.Parse together with the range text.
        var fileSize = DrawingBuffer.Data.Length - 1;
        var range = Range.Parse(args[0].ToString()!, fileSize);
        // StartByte and FinalByte are both inclusive: start 4 and final 7 give a length of 4
        // bytes.
        var target = DrawingBuffer.Data.Range(range.StartByte, range.FinalByte + 1 - range.StartByte);

        byte space = 0x20;
        // Bytes below 0x20 or above 0x7f become spaces, so padding bytes disappear with TrimEnd
        // while leading spaces stay; 0x7f itself is kept.
        var removeTarget = target.Select(x => x >= 0x20 && x <= 0x7f ? x : space).ToArray();
        return Encoding.ASCII.GetString(removeTarget).TrimEnd();
    }

    /// <summary>
    /// Callers run this before reading _capacityGroup; it does nothing once a matching group is
    /// cached.
    /// </summary>
    private void LoadCapacityGroup()
    {
        if (_modelCollection == null && !_modelLoaded)
        {
            var manager = new ModelManager();
            _modelCollection = manager.Read()?.OutdoorModels;
            _modelLoaded = true;
        }

        // Without models any previously cached group is left as it is.
        if (_modelCollection is null) return;

        if (_capacityGroup == null || _capacityGroup.No != _systemUnit.Group)
        {
            // The model is chosen by SystemType equal to the unit number; when none matches, the
            // earlier cached group stays.
            var model = _modelCollection.FirstOrDefault(m => m.SystemType == _systemUnit.No);
            if (model is null) return;

            // First throws InvalidOperationException if the model has no group with the unit's
            // Group number.
            _capacityGroup = model.Groups.First(g => g.No == _systemUnit.Group);
        }
    }
}
