/*
 * Holds the runtime state that the UI and analysis share. This includes the equipment catalogue,
 * the selected system unit, display units, reactive record and serial settings, and the protocol
 * analyzer. SetAnalyze takes the recorded frame selected by RecordNo and feeds it into the
 * analyzer's drawing buffer. On first use it sorts the visible "BaseData" indications into six
 * groups. SetStatusValue then writes each analyzed value into UnitStatus, on a worker task in
 * record mode or inline in history mode. Analyzer doubles as the lock object: Clear nulls it under
 * its own lock, and the async path re-checks its identity before writing. SetProductInformation
 * fills model names and serial numbers from an info file through a separate analyzer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Controller;
using ServiceToolUart.Documents;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using Reactive.Bindings;
using EquipmentCollection = ServiceToolUart.Entity.EquipmentCollection;

namespace ServiceToolUart.Models;

public sealed class Parameter : IParameter
{
    public EquipmentCollection Equipments { get; set; } = new();

    // RecordController
    public RecordController Recorder { get; set; }

    public SystemUnitEntity SystemUnit { get; set; } = new();
    public AnimationManager Animation { get; set; } = new();
    public UnitStatusEntity UnitStatus { get; set; } = new();
    public PressureUnits PressureUnit { get; set; } = PressureUnits.DefaultUnit;
    public TemperatureUnits TemperatureUnit { get; set; } = TemperatureUnits.Celsius;
    public PowerUnits CapacityUnit { get; set; } = PowerUnits.kW;
    public GravityUnits WeightUnit { get; set; } = GravityUnits.Kg;

    public IndicationCollection Indications { get; set; }

    // Model
    public ReactiveProperty<int> MaxRecord { get; set; } = Observable.Return(0).ToReactiveProperty();
    /// <summary>
    /// -1 means no frame is selected; SetAnalyze accumulates a frame only when 0 &lt;= RecordNo
    /// &lt; ViewBuffer.Count.
    /// </summary>
    public ReactiveProperty<int> RecordNo { get; set; } = Observable.Return(-1).ToReactiveProperty(mode: ReactivePropertyMode.RaiseLatestValueOnSubscribe);
    public ReactivePropertySlim<bool> IsBusy { get; set; } = new(false);

    // Value
    public ReactiveProperty<int> SelectedIndoorOrder { get; set; } = new(-1);
    public ReactiveProperty<int> SelectedOutdoorOrder { get; set; } = new(-1);
    public ReactiveProperty<HistoryCollection> Histories { get; set; } = new(new HistoryCollection());
    public ReactiveProperty<RecordEntity> RecordSetting { get; set; } = new(new RecordEntity(FileType.NoRecord, SystemType.Multi, Cycle.Second_1));
    public ReactiveProperty<SerialSettingEntity> SerialSetting { get; set; } = new(new SerialSettingEntity());
    public ReactiveProperty<Permissions> Permission { get; set; } = new();

    // Properties
    public IProtocolAnalyzer Analyzer { get; set; }
    public TabPageIndex CurrentTabPage { get; set; }
    public bool IsIndoor => SystemUnit.Type == EquipmentType.Indoor;
    public bool IsOperationRecord => RecordSetting.Value.OperatingMode == OperatingMode.Record;
    public bool IsOperationHistory => RecordSetting.Value.OperatingMode == OperatingMode.History;
    public bool HasStatusValue { get; private set; }
    /// <summary>
    /// Affects only the worker-task path; a direct SetStatusValue call still runs.
    /// </summary>
    public bool SkipSetStatusValueAsync { get; set; }

    private IReadOnlyList<IndicationItem> BaseIndications => Indications.GetIndicationCollection(IndicationGroup.Visible, "BaseData");
    /// <summary>
    /// Acts as the "already sorted" flag for SetAnalyze. If BaseIndications has no items, this
    /// stays false, and the sorting repeats on every call.
    /// </summary>
    private bool HasIndications => OutdoorIndications.Length != 0 || IndoorIndications.Length != 0 || RefrigerantIndications.Length != 0 || SystemControlIndications.Length != 0 || CommonIndications.Length != 0 || CommonBeforeIndications.Length != 0;
    private IndicationItem[] OutdoorIndications { get; set; } = [];
    private IndicationItem[] IndoorIndications { get; set; } = [];
    private IndicationItem[] RefrigerantIndications { get; set; } = [];
    private IndicationItem[] SystemControlIndications { get; set; } = [];
    private IndicationItem[] CommonIndications { get; set; } = [];
    private IndicationItem[] CommonBeforeIndications { get; set; } = [];
    /// <summary>
    /// The frame number last applied. Clear resets it to -1 so the next history-mode SetAnalyze
    /// does not skip.
    /// </summary>
    private int CurrentRecordNo { get; set; } = -1;

    public Parameter()
    {
        // HiddenMode follows the HideHideMode flag and is written into whichever RecordEntity is
        // current when Permission changes. With ReactiveProperty's default mode, this also runs
        // once at subscription with the initial value.
        Permission.Subscribe(x => RecordSetting.Value.HiddenMode = x.HasFlag(Permissions.HideHideMode));
    }

    /// <summary>
    /// Nulling Analyzer inside its own lock means a running status task either finishes first or
    /// sees a different reference and stops. Emptying the six groups makes the next SetAnalyze
    /// rebuild them.
    /// </summary>
    public void Clear()
    {
        var analyzer = Analyzer;
        if (analyzer != null)
        {
            lock (analyzer)
            {
                Analyzer = null;
            }
        }
        Indications?.Clear();
        OutdoorIndications = [];
        IndoorIndications = [];
        RefrigerantIndications = [];
        SystemControlIndications = [];
        CommonIndications = [];
        CommonBeforeIndications = [];
        CurrentRecordNo = -1;
        SelectedIndoorOrder.Value = -1;
        SelectedOutdoorOrder.Value = -1;
    }

    /// <summary>
    /// Returns null when the system unit is not in use; otherwise it does the same lookup as
    /// GetTargetEquipment.
    /// </summary>
    public ConnectableEquipmentEntity GetConnectedEquipment()
    {
        if (!SystemUnit.Use)
        {
            return null;
        }

        return GetTargetEquipment();
    }

    public string GetReferableFilterExtensions()
    {
        return ToFilterExtensions(GetReferableExtensions());
    }

    /// <summary>
    /// Empty or null extensions are dropped; for example, Extension ".x1" with a null OldExtension
    /// gives [".x1"]. Throws when neither equipment lookup succeeds.
    /// </summary>
    public string[] GetReferableExtensions()
    {
        var equipment = GetTargetEquipment() ?? throw new Exception("接続可能なモデルが選択されていません。");
        return new[] { equipment.Extension, equipment.OldExtension }.Where(ext => !string.IsNullOrEmpty(ext)).ToArray();
    }

    public IEnumerable<AbstractEquipment> GetConnectableEquipments(EquipmentType type)
    {
        // Plain AbstractEquipment entries of the same type are excluded.
        return Equipments.Equipment.Where(x => x is ConnectableEquipmentEntity && x.Type == type);
    }

    public void SetAnalyze()
    {
        // Analyzer is both the lock object and the state being changed; it must be non-null here,
        // and SetStatusValueAsync takes this same lock before SetStatusValue reads it.
        lock (Analyzer)
        {
            // In history mode, selecting the frame already applied does nothing. In record mode,
            // the same frame number still goes through.
            if (Recorder.ViewBuffer == null || (CurrentRecordNo == RecordNo.Value && Recorder.ViewBuffer.Mode == OperatingMode.History))
            {
                return;
            }

            // An out-of-range RecordNo skips the accumulate step, but CurrentRecordNo is still
            // updated and status values are still refreshed.
            if (RecordNo.Value >= 0 && RecordNo.Value < Recorder.ViewBuffer.Count)
            {
                Analyzer.DrawingBuffer.Accumulate(Recorder.ViewBuffer.GetFrame(RecordNo.Value), true);
            }

            CurrentRecordNo = RecordNo.Value;
            if (!HasIndications)
            {
                var outdoors = new List<IndicationItem>();
                var indoors = new List<IndicationItem>();
                var refrigerants = new List<IndicationItem>();
                var systems = new List<IndicationItem>();
                var others = new List<IndicationItem>();
                var otherBefores = new List<IndicationItem>();
                // The first matching flag wins. An item flagged both outdoor and indoor goes only
                // to the outdoor group, and items matching no flag fall to the common group.
                BaseIndications.Iterate(x =>
                {
                    // 分別して格納
                    if (x.IsOutdoor)
                    {
                        outdoors.Add(x);
                    }
                    else if (x.IsIndoor)
                    {
                        indoors.Add(x);
                    }
                    else if (x.IsRefrigerant)
                    {
                        refrigerants.Add(x);
                    }
                    else if (x.IsSystemControl)
                    {
                        systems.Add(x);
                    }
                    else if (x.IsOtherHighPriority)
                    {
                        otherBefores.Add(x);
                    }
                    else
                    {
                        others.Add(x);
                    }
                });
                OutdoorIndications = outdoors.ToArray();
                IndoorIndications = indoors.ToArray();
                RefrigerantIndications = refrigerants.ToArray();
                SystemControlIndications = systems.ToArray();
                CommonIndications = others.ToArray();
                CommonBeforeIndications = otherBefores.ToArray();
                // Runs only right after the groups are built. The task's lock on the same analyzer
                // makes it wait until this method leaves its lock.
                if (IsOperationRecord)
                {
                    SetStatusValueAsync();
                }
            }

            // In history mode, status values are recomputed on this thread on every call that
            // passes the early return.
            if (IsOperationHistory)
            {
                SetStatusValue();
            }
        }
    }


    /// <summary>
    /// Reads Analyzer directly, so callers need it non-null and should hold its lock. Order is
    /// converted from 1-based to a 0-based slot (Order 1 goes to slot 0), and only the first
    /// element of each Analyze result is used. CommonBefore and Common both go through SetValue, so
    /// a name present in both ends with the Common value.
    /// </summary>
    public void SetStatusValue()
    {
        CommonBeforeIndications.Iterate(x => UnitStatus.SetValue(x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        OutdoorIndications.Iterate(x => UnitStatus.SetOutdoorValue(x.Order - 1, x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        IndoorIndications.Iterate(x => UnitStatus.SetIndoorValue(x.Order - 1, x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        RefrigerantIndications.Iterate(x => UnitStatus.SetRefrigerantValues(x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        SystemControlIndications.Iterate(x => UnitStatus.SetSystemControlValues(x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        CommonIndications.Iterate(x => UnitStatus.SetValue(x.Name, Analyzer.Analyze(x.Address, x.Type, x.SubParameter)[0]));
        HasStatusValue = true;
    }

    /// <summary>
    /// Takes a snapshot of Analyzer before locking and compares it after. If Clear swapped or
    /// nulled it meanwhile, the task stops and writes nothing.
    /// </summary>
    public Task SetStatusValueAsync()
    {
        return Task.Run(() =>
        {
            if (SkipSetStatusValueAsync)
            {
                return;
            }

            var analyzer = Analyzer;
            if (analyzer == null)
            {
                return;
            }

            lock (analyzer)
            {
                if (Analyzer != analyzer)
                {
                    return;
                }

                SetStatusValue();
            }
        });
    }

    /// <summary>
    /// Parses the info file with a fresh analyzer and status object, so the live drawing buffer is
    /// untouched; only the final model-name and serial writes reach UnitStatus. It reuses
    /// Analyzer's KeyValueManager, so Analyzer must be set.
    /// </summary>
    public void SetProductInformation(string filePath)
    {
        var status = new UnitStatusEntity();
        var analyzer = new EnhancedProtocolAnalyzer(SystemUnit, status)
        {
            CapacityUnit = CapacityUnit,
            PressureUnit = PressureUnit,
            TemperatureUnit = TemperatureUnit,
            WeightUnit = WeightUnit,
            EepromRecovering = true,
            KeyValueManager = Analyzer.KeyValueManager,
            DrawingBuffer = new DrawingBuffer(RecordSetting.Value.FileType, SerialSetting.Value.CommunicationFormat)
        };
        var drawingBuffer = analyzer.DrawingBuffer;
        status.Clear();
        var format = drawingBuffer.Format;
        // The info frames are accumulated under the ToProcessorBoard format, and the configured
        // format is put back afterwards.
        drawingBuffer.Format = CommunicationFormat.ToProcessorBoard;
        var infoFrames = InfoFile.Read(filePath);
        drawingBuffer.Accumulate(new FrameBuffer(DateTime.Now, infoFrames.ToArray()), true);
        drawingBuffer.Format = format;

        var equipment = GetConnectedEquipment();
        var productPath = LocalizeUtil.ConvertToLocalizePath(AppUtils.GetAppFilePath(equipment.Product));
        var indications = new IndicationManager().Read(productPath, true);

        var mpdData = new ProductDataCollection
        {
            Section = "Outdoor",
            Analyzer = analyzer
        };
        mpdData.SetItem(indications);
        // Rows whose UnitAddress is the keyword "0" are skipped. Other addresses are 1-based, so
        // address "3" writes to outdoor slot 2.
        mpdData.Where(x => !x.UnitAddress.IsKeyword("0")).Iterate(x =>
        {
            UnitStatus.SetOutdoorValue(Convert.ToInt32(x.UnitAddress) - 1, "ModelName", x.ModelName);
            UnitStatus.SetOutdoorValue(Convert.ToInt32(x.UnitAddress) - 1, "SerialNo", x.SerialNumber);
        });
        var iduData = new ProductDataCollection
        {
            Section = "Indoor",
            Analyzer = analyzer
        };
        iduData.SetItem(indications);
        // Same mapping as the outdoor rows, but written to indoor slots.
        iduData.Where(x => !x.UnitAddress.IsKeyword("0")).Iterate(x =>
        {
            UnitStatus.SetIndoorValue(Convert.ToInt32(x.UnitAddress) - 1, "ModelName", x.ModelName);
            UnitStatus.SetIndoorValue(Convert.ToInt32(x.UnitAddress) - 1, "SerialNo", x.SerialNumber);
        });
    }

    /// <summary>
    /// Clears the displayed values and the frame buffer and deselects the record. HasStatusValue
    /// stays false until SetStatusValue next runs.
    /// </summary>
    public void ClearStatus()
    {
        UnitStatus.Clear();
        Analyzer.DrawingBuffer.Clear();
        RecordNo.Value = -1;
        HasStatusValue = false;
    }

    /// <summary>
    /// Switching to a different unit after the groups were built calls Clear, which also drops
    /// Analyzer. An equal unit keeps the current state.
    /// </summary>
    public void ChangeSystemUnit(SystemUnitEntity nextUnitEntity)
    {
        if (HasIndications && !nextUnitEntity.Equals(SystemUnit))
        {
            Clear();
        }

        SystemUnit = nextUnitEntity;
    }

    /// <summary>
    /// Looks up OutdoorOnline first and falls back to Indoor, both by the same unit number.
    /// </summary>
    private ConnectableEquipmentEntity GetTargetEquipment()
    {
        return Equipments.GetEquipment(EquipmentType.OutdoorOnline, SystemUnit.No) as ConnectableEquipmentEntity ?? Equipments.GetEquipment(EquipmentType.Indoor, SystemUnit.No) as ConnectableEquipmentEntity;
    }


    /// <summary>
    /// For example, [".x1", ".x0"] becomes "*.x1;*.x0".
    /// </summary>
    private static string ToFilterExtensions(IEnumerable<string> extensions)
    {
        return string.Join(";", extensions.Select(ext => $"*{ext}").ToArray());
    }
}

/// <summary>
/// Maps integer column indices to string fields: -1 is ConnectingInformation, 0 is RowName, and so
/// on up to 6 for Version. For example, column 4 reads or writes ModelName.
/// </summary>
public sealed class ProductData : Livet.NotificationObject
{
    private enum ProductDataRow
    {
        ConnectingInformation = -1,
        RowName,
        RefrigerantSystem,
        UnitAddress,
        HeaderFollower,
        ModelName,
        SerialNumber,
        Version
    }

    public string RowName { get; set; } = "";
    public string ConnectingInformation { get; set; } = "";
    public string RefrigerantSystem { get; set; } = "";
    public string UnitAddress { get; set; } = "";
    public string HeaderFollower { get; set; } = "";
    public string ModelName { get; set; } = "";
    public string SerialNumber { get; set; } = "";
    public string Version { get; set; } = "";
    public bool Visible { get; set; } = true;

    public void SetData(string data, int column)
    {
        SetColumnData(data, column);
    }

    public string GetData(int column)
    {
        return GetColumnData(column);
    }


    /// <summary>
    /// A column outside -1..6 matches no case and is ignored.
    /// </summary>
    private void SetColumnData(string data, int column)
    {
        switch ((ProductDataRow)column)
        {
            case ProductDataRow.ConnectingInformation:
                ConnectingInformation = data;
                return;
            case ProductDataRow.RowName:
                RowName = data;
                return;
            case ProductDataRow.RefrigerantSystem:
                RefrigerantSystem = data;
                return;
            case ProductDataRow.UnitAddress:
                UnitAddress = data;
                return;
            case ProductDataRow.HeaderFollower:
                HeaderFollower = data;
                return;
            case ProductDataRow.ModelName:
                ModelName = data;
                return;
            case ProductDataRow.SerialNumber:
                SerialNumber = data;
                return;
            case ProductDataRow.Version:
                Version = data;
                return;
        }
    }

    /// <summary>
    /// A column outside -1..6 returns null.
    /// </summary>
    private string GetColumnData(int colum)
    {
        return (ProductDataRow)colum switch
        {
            ProductDataRow.ConnectingInformation => ConnectingInformation,
            ProductDataRow.RowName => RowName,
            ProductDataRow.RefrigerantSystem => RefrigerantSystem,
            ProductDataRow.UnitAddress => UnitAddress,
            ProductDataRow.HeaderFollower => HeaderFollower,
            ProductDataRow.ModelName => ModelName,
            ProductDataRow.SerialNumber => SerialNumber,
            ProductDataRow.Version => Version,
            _ => null,
        };
    }
}
