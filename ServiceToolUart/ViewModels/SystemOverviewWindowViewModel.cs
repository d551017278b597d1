/*
 * Mirrors a DiagramSystemOverviewModel built from the injected Parameter into bindable reactive
 * properties for the system overview window. Initialize must run after Parameter is set; it aligns
 * the selection with Parameter, builds the model once, copies the model's streams into these
 * properties and, on each RecordNo push while the SystemDiag tab is current, refreshes the model's
 * values. Selecting an outdoor or indoor unit writes its number or address back to Parameter. The
 * indoor zoom is changed by a step or fitted to the measured widths, and Dispose clears the
 * collections and disposes the model.
 */
using Livet.Messaging;
using Livet.Messaging.IO;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;

using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;

using System.Collections.ObjectModel;
using System.Globalization;
using System.Reactive.Linq;

using Unity;

namespace ServiceToolUart.ViewModels;
public sealed class SystemOverviewWindowViewModel : Livet.ViewModel
{
    [Dependency]
    public IParameter Parameter { get; set; } = null!;

    /// <summary>
    /// Each read builds a new property whose value is always 2.0; the minimum below is likewise
    /// always 0.1.
    /// </summary>
    public ReadOnlyReactivePropertySlim<double> IndoorScaleMaximum => Observable.Return<double>(2.0).ToReadOnlyReactivePropertySlim<double>();
    public ReadOnlyReactivePropertySlim<double> IndoorScaleMinimum => Observable.Return<double>(0.1).ToReadOnlyReactivePropertySlim<double>();

    public ReactivePropertySlim<bool> IsConnected { get; private set; }
    public ReactivePropertySlim<int> LineAddress { get; private set; }
    public ReactivePropertySlim<int> OutdoorCount { get; private set; }
    public ReactivePropertySlim<string> TotalOutdoorHP { get; private set; }
    public ReactivePropertySlim<string> TotalIndoorHP { get; private set; }
    public ReactivePropertySlim<int> TotalIndoorUnit { get; private set; }
    public ReactivePropertySlim<int> TotalNewLeakDetectorUnit { get; private set; }
    public ReactivePropertySlim<string> TotalHPLable { get; private set; }
    public ReactivePropertySlim<int> CoolingCount { get; private set; }
    public ReactivePropertySlim<int> HeatingCount { get; private set; }
    public ReactivePropertySlim<int> CoolingOffCount { get; private set; }
    public ReactivePropertySlim<int> HeatingOffCount { get; private set; }
    public ReactivePropertySlim<int> FanCount { get; private set; }
    public ReactivePropertySlim<int> OffCount { get; private set; }

    public ReactivePropertySlim<ObservableCollection<SystemOverviewOutdoor>> OutdoorUnits { get; private set; }
    public ReactivePropertySlim<ObservableCollection<SystemOverviewIndoor>> IndoorUnits { get; private set; }

    public ReactivePropertySlim<SystemOverviewOutdoor?> SelectedOutdoor { get; set; }
    public ReactivePropertySlim<SystemOverviewIndoor?> SelectedIndoor { get; set; }

    private DiagramSystemOverviewModel BaseModel { get; set; } = null!;
    /// <summary>
    /// Each read creates and registers a new property. Mode None passes every record push through,
    /// repeats included, and does not replay the current value on subscribe.
    /// </summary>
    private ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim(mode: ReactivePropertyMode.None).AddTo(CompositeDisposable);
    public ReactivePropertySlim<bool> NotUseNewLeakDetector { get; private set; }
    public ReactivePropertySlim<bool> UseNewLeakDetector { get; private set; }
    public ReactivePropertySlim<double> IndoorScale { get; set; } = new ReactivePropertySlim<double>(1.0);
    /// <summary>
    /// Parameter is injected as a property after construction, so only parameter-free setup happens
    /// here and everything that reads Parameter waits for Initialize.
    /// </summary>
    public SystemOverviewWindowViewModel()
    {
        OutdoorUnits = new ReactivePropertySlim<ObservableCollection<SystemOverviewOutdoor>>().AddTo(CompositeDisposable);
        IndoorUnits = new ReactivePropertySlim<ObservableCollection<SystemOverviewIndoor>>().AddTo(CompositeDisposable);
        SelectedOutdoor = new ReactivePropertySlim<SystemOverviewOutdoor?>();
        SelectedIndoor = new ReactivePropertySlim<SystemOverviewIndoor?>();
        IsConnected = new ReactivePropertySlim<bool>().AddTo(CompositeDisposable);
        OutdoorCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        TotalOutdoorHP = new ReactivePropertySlim<string>("0").AddTo(CompositeDisposable);
        LineAddress = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        TotalIndoorHP = new ReactivePropertySlim<string>("0.0").AddTo(CompositeDisposable);
        TotalHPLable = new ReactivePropertySlim<string>().AddTo(CompositeDisposable);
        TotalIndoorUnit = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        CoolingCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        HeatingCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        CoolingOffCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        HeatingOffCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        FanCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        OffCount = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
        UseNewLeakDetector = new ReactivePropertySlim<bool>().AddTo(CompositeDisposable);
        NotUseNewLeakDetector = new ReactivePropertySlim<bool>().AddTo(CompositeDisposable);
        TotalNewLeakDetectorUnit = new ReactivePropertySlim<int>().AddTo(CompositeDisposable);
    }
    /// <summary>
    /// Safe to call again: selection, refresh and the capacity label run every time, but the guard
    /// below keeps the model and its subscriptions from being built twice. On the first call both
    /// collections are still null, so both selections become null.
    /// </summary>
    public void Initialize()
    {

        UpdateSelectedUnit();
        UpdateCapacityUnits(Parameter.CapacityUnit);
        if (BaseModel != null) { return; }
        BaseModel = new DiagramSystemOverviewModel(Parameter);
        BaseModel.OutdoorUnits
            .Subscribe(x =>
            {
                // Only slots that report HasUnit are shown, and each emission replaces the whole
                // collection.
                OutdoorUnits.Value = new ObservableCollection<SystemOverviewOutdoor>(x.Where(o => o.HasUnit));
            }).AddTo(CompositeDisposable);

        BaseModel.IndoorUnits
            .Subscribe(x =>
            {
                IndoorUnits.Value = x;
            }).AddTo(CompositeDisposable);
        // Common may emit null before it is ready. Each non-null emission adds a fresh set of
        // inner subscriptions, all kept until dispose.
        BaseModel.Common.Where(x => x != null)
            .Subscribe(x =>
            {
                x.Connected.Subscribe(s => IsConnected.Value = s).AddTo(CompositeDisposable);
                x.OutdoorCount.Subscribe(s => OutdoorCount.Value = s).AddTo(CompositeDisposable);
                x.OutdoorTotalHP.Subscribe(s => TotalOutdoorHP.Value = s).AddTo(CompositeDisposable);
                x.LineAddress.Subscribe(s => LineAddress.Value = s).AddTo(CompositeDisposable);
                x.IndoorTotalHP.Subscribe(s => TotalIndoorHP.Value = s).AddTo(CompositeDisposable);
            }).AddTo(CompositeDisposable);
        //indoor
        BaseModel.TotalIndoors.Subscribe(x => TotalIndoorUnit.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorCoolings.Subscribe(x => CoolingCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorHeatings.Subscribe(x => HeatingCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorCoolingOffs.Subscribe(x => CoolingOffCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorHeatingOffs.Subscribe(x => HeatingOffCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorFans.Subscribe(x => FanCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorOffs.Subscribe(x => OffCount.Value = x).AddTo(CompositeDisposable);
        BaseModel.IndoorNewLeakDetectors.Subscribe(x => TotalNewLeakDetectorUnit.Value = x).AddTo(CompositeDisposable);

        RecordNo.Subscribe(_ =>
        {
            try
            {
                // Record changes are ignored while another tab is current, so the counts and
                // totals can lag until this tab is active again.
                if (Parameter.CurrentTabPage == TabPageIndex.SystemDiag)
                {
                    UpdateDataValues();
                    UpdateCapacityUnits(Parameter.CapacityUnit);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown as a message instead of ending the RecordNo subscription.
                this.RaiseExceptionMessage(ex);
            }
        }).AddTo(CompositeDisposable);
        // Null selections are filtered out, so clearing a selection, as Dispose does, never writes
        // back to Parameter.
        SelectedOutdoor.Where(x => x != null).Subscribe(x => Parameter.SelectedOutdoorOrder.Value = x!.UnitNo.Value).AddTo(CompositeDisposable);
        SelectedIndoor.Where(x => x != null).Subscribe(x => Parameter.SelectedIndoorOrder.Value = x!.Address).AddTo(CompositeDisposable);
        var equip = Parameter.GetConnectedEquipment();
        // The leak detector flags are read once, on the first Initialize, and the two always hold
        // opposite values.
        UseNewLeakDetector.Value = equip.NewLeakDetector;
        NotUseNewLeakDetector.Value = !UseNewLeakDetector.Value;
    }
    public void ChangeIndoorScale(string interval)
    {
        try
        {
            // The step is parsed with the invariant culture, so "0.1" takes a scale of 1.0 to 1.1
            // before WithIn applies the 2.0 and 0.1 limits. A non-numeric step throws and is
            // reported.
            IndoorScale.Value = (IndoorScale.Value + Convert.ToDouble(interval, System.Globalization.CultureInfo.InvariantCulture)).WithIn(IndoorScaleMaximum.Value, IndoorScaleMinimum.Value);
        }
        catch (Exception ex)
        {
            this.RaiseExceptionMessage(ex);
        }
    }
    /// <summary>
    /// widths[0] is the available width measured at the current scale and widths[1] the unscaled
    /// content width; both default to 0.0 through GetIndexItem.
    /// </summary>
    public void FitIndoorScale(double[] widths)
    {
        try
        {
            var targetWidth = widths.GetIndexItem(0, 0.0) * IndoorScale.Value;
            var innerWidth = widths.GetIndexItem(1, 0.0);
            // Candidate scales run from 0.10 upward in steps of 0.01 toward the 2.0 maximum.
            var changeValues = Enumerable.Range((int)(IndoorScaleMinimum.Value * 100), (int)((IndoorScaleMaximum.Value - IndoorScaleMinimum.Value) * 100) + 1)
                .Select(x =>
                {
                    var scale = x / 100.0;
                    var diff = targetWidth - (innerWidth * scale);
                    // A scale counts only if the scaled content stays at least 1.3 narrower than
                    // the target width.
                    return (Scale: scale, Diff: Math.Abs(diff), IsVisible: diff >= 1.3);
                }).ToArray();

            // Picks the smallest remaining gap. For example, target 500 and inner 400: scale 1.25
            // leaves a gap of 0, which does not count, while 1.24 leaves 4, so 1.24 wins. If no
            // scale qualifies, Min throws on the empty set and the error is reported.
            var target = changeValues.Where(x => x.IsVisible).Min(x => x.Diff);
            // Ties resolve to the lowest scale, since the candidates are in ascending order.
            var fitScale = changeValues.First(x => x.Diff == target);
            IndoorScale.Value = fitScale.Scale;
        }
        catch (Exception ex)
        {
            this.RaiseExceptionMessage(ex);
        }

    }
    protected override void Dispose(bool disposing)
    {
        // The base call disposes CompositeDisposable first, so the subscriptions are gone before
        // the collections are cleared and the model is released.
        base.Dispose(disposing);
        OutdoorUnits?.Value?.Clear();
        IndoorUnits?.Value?.Clear();
        SelectedOutdoor.Value = null;
        SelectedIndoor.Value = null;
        BaseModel?.Dispose();
        BaseModel = null!;
    }

    /// <summary>
    /// Refreshes the model, then rebuilds the outdoor collection only when the number of slots with
    /// units has changed, which keeps the existing collection and its bound items otherwise.
    /// </summary>
    private void UpdateDataValues()
    {
        try
        {
            BaseModel?.UpdateValues();
            if (BaseModel != null)
            {
                if (OutdoorUnits.Value.Count != BaseModel.OutdoorUnits.Value.Count(o => o.HasUnit))
                {
                    OutdoorUnits.Value = new ObservableCollection<SystemOverviewOutdoor>(BaseModel.OutdoorUnits.Value.Where(o => o.HasUnit));
                }
            }
        }
        catch (FormatException)
        {
            // A parse failure is ignored while Parameter has no status value; once status values
            // exist, it is rethrown unchanged.
            if (Parameter.HasStatusValue) { throw; }
        }
    }
    /// <summary>
    /// Re-aligns the selection with the orders stored in Parameter, matching outdoor units by
    /// UnitNo and indoor units by Address. The selection becomes null when nothing matches or a
    /// collection is still null.
    /// </summary>
    private void UpdateSelectedUnit()
    {
        if (Parameter.SelectedOutdoorOrder.Value != SelectedOutdoor.Value?.UnitNo.Value)
        {
            SelectedOutdoor.Value = OutdoorUnits.Value?.FirstOrDefault(o => o.UnitNo.Value == Parameter.SelectedOutdoorOrder.Value);
        }
        if (Parameter.SelectedIndoorOrder.Value != SelectedIndoor.Value?.Address)
        {
            SelectedIndoor.Value = IndoorUnits.Value?.FirstOrDefault(o => o.Address == Parameter.SelectedIndoorOrder.Value);
        }
        UpdateDataValues();
    }
    /// <summary>
    /// Unknown units fall back to the HP label.
    /// </summary>
    public void UpdateCapacityUnits(PowerUnits powerUnits)
    {
        TotalHPLable.Value = powerUnits switch
        {
            PowerUnits.HP => L10n.Localize("SystemDiagramOverviewTitleTotalHP"),
            PowerUnits.Ton => L10n.Localize("SystemDiagramOverviewTitleTotalTon"),
            PowerUnits.kBtu => L10n.Localize("SystemDiagramOverviewTitleTotalkBtu"),
            _ => L10n.Localize("SystemDiagramOverviewTitleTotalHP"),
        };
    }
}
