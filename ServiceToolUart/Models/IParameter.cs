/*
 * Declares the shared state in two forms. The current objects and units are plain settable
 * properties. The record count and position, busy flag, selected indoor and outdoor order,
 * histories and settings are reactive properties, so subscribers see each change. The get-only
 * flags report state that the implementation works out. The methods act on that state: they pick
 * connectable equipment and readable file extensions, refresh or clear the status, and switch the
 * system unit.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ServiceToolUart.Controller;
using ServiceToolUart.Entity;
using ServiceToolUart.Manager;
using Reactive.Bindings;
using EquipmentCollection = ServiceToolUart.Entity.EquipmentCollection;

namespace ServiceToolUart.Models;

/// <summary>
/// Shared runtime state as the view models and the saved settings see it; <see cref="Parameter"/>
/// is the one implementation, registered once in the container.
/// </summary>
public interface IParameter
{
    EquipmentCollection Equipments { get; set; }
    RecordController Recorder { get; set; }
    SystemUnitEntity SystemUnit { get; set; }
    AnimationManager Animation { get; set; }
    UnitStatusEntity UnitStatus { get; set; }
    PressureUnits PressureUnit { get; set; }
    TemperatureUnits TemperatureUnit { get; set; }
    PowerUnits CapacityUnit { get; set; }
    GravityUnits WeightUnit { get; set; }
    IndicationCollection Indications { get; set; }
    ReactiveProperty<int> MaxRecord { get; set; }
    ReactiveProperty<int> RecordNo { get; set; }
    /// <summary>
    /// IsBusy is the only ReactivePropertySlim here; the other reactive members are
    /// ReactiveProperty.
    /// </summary>
    ReactivePropertySlim<bool> IsBusy { get; set; }
    ReactiveProperty<int> SelectedIndoorOrder { get; set; }
    ReactiveProperty<int> SelectedOutdoorOrder { get; set; }
    ReactiveProperty<HistoryCollection> Histories { get; set; }
    ReactiveProperty<RecordEntity> RecordSetting { get; set; }
    ReactiveProperty<SerialSettingEntity> SerialSetting { get; set; }
    ReactiveProperty<Permissions> Permission { get; set; }
    IProtocolAnalyzer Analyzer { get; set; }
    TabPageIndex CurrentTabPage { get; set; }
    bool IsOperationRecord { get; }
    bool IsOperationHistory { get; }
    bool HasStatusValue { get; }
    bool SkipSetStatusValueAsync { get; set; }

    ConnectableEquipmentEntity GetConnectedEquipment();
    /// <summary>
    /// The readable file extensions come in two forms: a filter string here and an array below.
    /// </summary>
    string GetReferableFilterExtensions();
    string[] GetReferableExtensions();
    IEnumerable<AbstractEquipment> GetConnectableEquipments(EquipmentType type);
    void SetAnalyze();
    void SetStatusValue();
    /// <summary>
    /// The Task form lets a caller await the status refresh.
    /// </summary>
    Task SetStatusValueAsync();
    void SetProductInformation(string filePath);
    void ClearStatus();
    void ChangeSystemUnit(SystemUnitEntity nextUnitEntity);
}
