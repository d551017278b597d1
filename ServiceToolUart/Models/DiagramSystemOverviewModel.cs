/*
 * Builds a live overview of outdoor units, indoor units and shared values from the indications
 * listed under the Overview entity of the parameter set. UpdateValues splits those indications
 * once into outdoor, indoor and common groups, refreshes each one's text from the analyzer, then
 * tallies indoor units by operation mode. Constructor subscriptions turn each published group
 * array into unit objects. Callers invoke UpdateValues to refresh and Dispose once at the end.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Livet;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models;

public sealed class DiagramSystemOverviewModel : NotificationObject, IDisposable
{
    /// <summary>
    /// Source of the indication list, the analyzer and the current record number.
    /// </summary>
    private readonly IParameter Parameter;

    public ReactivePropertySlim<ObservableCollection<SystemOverviewOutdoor>> OutdoorUnits { get; private set; }
    public ReactivePropertySlim<ObservableCollection<SystemOverviewIndoor>> IndoorUnits { get; private set; }
    public ReactivePropertySlim<SystemOverviewCommon> Common { get; private set; }
    public ReactivePropertySlim<int> TotalIndoors { get; private set; }
    public ReactivePropertySlim<int> IndoorCoolings { get; private set; }
    public ReactivePropertySlim<int> IndoorHeatings { get; private set; }
    public ReactivePropertySlim<int> IndoorCoolingOffs { get; private set; }
    public ReactivePropertySlim<int> IndoorHeatingOffs { get; private set; }
    public ReactivePropertySlim<int> IndoorFans { get; private set; }
    public ReactivePropertySlim<int> IndoorOffs { get; private set; }
    public ReactivePropertySlim<int> IndoorNewLeakDetectors { get; private set; }

    /// <summary>
    /// Looked up by entity name on every access, so it reflects whatever the parameter currently
    /// holds under that name.
    /// </summary>
    IReadOnlyList<IndicationItem> Indications => Parameter.Indications.GetEntityByName("Overview").Items;

    /// <summary>
    /// Raw indication groups; each new array assigned here is turned into unit objects by the
    /// constructor's subscriptions.
    /// </summary>
    private ReactivePropertySlim<IndicationAdapter[]> OutdoorIndications { get; set; }
    private ReactivePropertySlim<IndicationAdapter[]> IndoorIndications { get; set; }
    private ReactivePropertySlim<IndicationAdapter[]> CommonIndications { get; set; }

    /// <summary>
    /// True once any group holds an item, after which UpdateValues keeps the existing split. If the
    /// Overview list yields nothing, all stay empty and the split is retried on every call.
    /// </summary>
    private bool HasIndication
        => OutdoorIndications.Value.Any()
           || IndoorIndications.Value.Any()
           || CommonIndications.Value.Any();



    private readonly CompositeDisposable _disposables = new CompositeDisposable();

    public DiagramSystemOverviewModel(IParameter parameter)
    {
        Parameter = parameter;
        OutdoorUnits
            = new ReactivePropertySlim<ObservableCollection<SystemOverviewOutdoor>>(mode: ReactivePropertyMode.Default)
                .AddTo(_disposables);

        IndoorUnits
            = new ReactivePropertySlim<ObservableCollection<SystemOverviewIndoor>>(mode: ReactivePropertyMode.Default)
                .AddTo(_disposables);

        Common = new ReactivePropertySlim<SystemOverviewCommon>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);


        OutdoorIndications = new ReactivePropertySlim<IndicationAdapter[]>(Array.Empty<IndicationAdapter>(), mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorIndications = new ReactivePropertySlim<IndicationAdapter[]>(Array.Empty<IndicationAdapter>(), mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        CommonIndications = new ReactivePropertySlim<IndicationAdapter[]>(Array.Empty<IndicationAdapter>(), mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        TotalIndoors = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);

        IndoorCoolings = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorHeatings = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorCoolingOffs = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorHeatingOffs = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorFans = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);
        IndoorOffs = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);

        IndoorNewLeakDetectors = new ReactivePropertySlim<int>(mode: ReactivePropertyMode.Default)
            .AddTo(_disposables);

        // Runs before the subscriptions exist; because the Default mode replays the latest value
        // on subscribe, each subscription below still builds units from the arrays filled here.
        // Indoor counts stay zero from this call because no indoor collection exists yet.
        UpdateValues();

        OutdoorIndications
            .Subscribe(x =>
            {
                var format = L10n.Localize("SystemOverviewToolTipFormatOutdoor");
                // Indications sharing the same Order become one unit: Orders 1, 1 and 2 give two
                // outdoor units.
                OutdoorUnits.Value = new ObservableCollection<SystemOverviewOutdoor>(
                    x.GroupBy(o => o.Indication.Order)
                        .Select(g => new SystemOverviewOutdoor(g, format))
                        .ToArray());
            })
            .AddTo(_disposables);

        IndoorIndications
            .Subscribe(x =>
            {
                var format = L10n.Localize("SystemOverviewToolTipFormatIndoor");
                IndoorUnits.Value = new ObservableCollection<SystemOverviewIndoor>(
                    x.GroupBy(o => o.Indication.Order)
                        .Select(g => new SystemOverviewIndoor(g, format))
                        .ToArray());
            })
            .AddTo(_disposables);

        // Empty arrays are filtered out, so Common keeps its previous value, null at first, until
        // a non-empty group arrives.
        CommonIndications
            .Where(x => x.Any())
            .Subscribe(x => Common.Value = new SystemOverviewCommon(x))
            .AddTo(_disposables);
    }

    /// <summary>
    /// Later calls reuse the split made on the first call that found indications.
    /// </summary>
    public void UpdateValues()
    {
        if (Parameter.Analyzer is null) return;

        // Prepared before the record number is read; a negative number after this step means no
        // record is available and nothing is updated.
        Parameter.SetAnalyze();

        if (Parameter.RecordNo.Value < 0) return;

        if (!HasIndication)
        {
            var outdoors = new List<IndicationAdapter>();
            var indoors = new List<IndicationAdapter>();
            var others = new List<IndicationAdapter>();

            Indications.Iterate(x =>
            {
                var indication = new IndicationAdapter(x);
                if (x.IsOutdoor)
                    outdoors.Add(indication);
                else if (x.IsIndoor)
                    indoors.Add(indication);
                else
                    others.Add(indication);
            });

            // Common values are filled before their array is published, since the subscription
            // builds SystemOverviewCommon from it at once; they are refreshed again below with the
            // other groups.
            others.Iterate(x => x.UpdateValueText(Parameter.Analyzer));

            OutdoorIndications.Value = outdoors.ToArray();
            IndoorIndications.Value = indoors.ToArray();
            CommonIndications.Value = others.ToArray();
        }

        OutdoorIndications.Value.Iterate(UpdateValue);
        IndoorIndications.Value.Iterate(UpdateValue);
        CommonIndications.Value.Iterate(UpdateValue);

        var totalIndoors = 0;
        var indoorCoolings = 0;
        var indoorHeatings = 0;
        var indoorCoolingOffs = 0;
        var indoorHeatingOffs = 0;
        var indoorFans = 0;
        var indoorOffs = 0;
        var indoorNewLeakDetectors = 0;

        // The null check skips counting while no indoor collection exists. Example: units in
        // Heating, StandBy and OFF give a total of 2, one heating and one in IndoorOffs.
        IndoorUnits.Value?.Iterate(i =>
        {
            // Every mode except OFF counts toward the total, including StandBy and modes the
            // switch does not match.
            if (i.Operation != Operation.OFF)
                totalIndoors++;

            switch (i.Operation)
            {
                case Operation.Heating:
                    indoorHeatings++;
                    break;
                case Operation.HeatingOff:
                    indoorHeatingOffs++;
                    break;
                case Operation.Cooling:
                    indoorCoolings++;
                    break;
                case Operation.CoolingOff:
                    indoorCoolingOffs++;
                    break;
                case Operation.Ventilation:
                    indoorFans++;
                    break;
                // StandBy, not OFF, feeds the IndoorOffs tally; OFF units fall into no mode tally.
                case Operation.StandBy:
                    indoorOffs++;
                    break;
                default:
                    break;
            }

            // Counted apart from the operation mode, so an OFF unit with this flag still adds one.
            if (i.IsNewLeakDetectorModel.Value)
                indoorNewLeakDetectors++;
        });


        TotalIndoors.Value = totalIndoors;
        IndoorCoolings.Value = indoorCoolings;
        IndoorHeatings.Value = indoorHeatings;
        IndoorCoolingOffs.Value = indoorCoolingOffs;
        IndoorHeatingOffs.Value = indoorHeatingOffs;
        IndoorFans.Value = indoorFans;
        IndoorOffs.Value = indoorOffs;
        IndoorNewLeakDetectors.Value = indoorNewLeakDetectors;
    }

    private void UpdateValue(IndicationAdapter item)
    {
        item.UpdateValueText(Parameter.Analyzer);
    }

    public void Dispose()
    {
        // Subscriptions are released first so the array resets below no longer rebuild unit
        // collections.
        _disposables.Dispose();

        // Units are disposed one by one because the collections holding them are not part of
        // _disposables.
        OutdoorUnits.Value.Iterate(x => x.Dispose());
        OutdoorUnits.Value.Clear();

        IndoorUnits.Value.Iterate(x => x.Dispose());
        IndoorUnits.Value.Clear();

        Common.Value = null;

        OutdoorIndications.Value = Array.Empty<IndicationAdapter>();
        IndoorIndications.Value = Array.Empty<IndicationAdapter>();
        CommonIndications.Value = Array.Empty<IndicationAdapter>();
    }
}
