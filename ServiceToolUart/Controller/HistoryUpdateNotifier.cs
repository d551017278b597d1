/*
 * Turns each save reported by the IPreserver into transfer histories that cover only changed
 * values. On each Preserved event it keeps the template's keys from every non-IsAll unit and
 * compares them with the last stored items of the same No and Type. It hands the changed items to
 * a TransferHistoryCreator built from inputPath and raises HistoriesUpdated if any history
 * results. It then merges the event's units into the stored snapshot.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Measurement;
using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.Controller;

public class HistoryUpdateNotifier : IUpdateNotifier {
    public event System.EventHandler<HistoriesUpdatedEventArgs> HistoriesUpdated;

    public HistoryUpdateNotifier(IPreserver preserver, string inputPath) {
        this._preserver = preserver;
        this._preserver.Preserved += Preserved;
        this._creator = new TransferHistoryCreator(inputPath);
        this._latestItems = new List<TransferUnit>();
    }

    /// <summary>
    /// Histories must be built before the snapshot is merged. Merging first would make each
    /// incoming value equal its stored copy, so nothing would be reported.
    /// </summary>
    private void Preserved(object sender, PreservedEventArgs e) {
        TransferHistoryCollection histories = this.CreateHistories(e.Source);
        if (histories.Count != 0) {
            this.OnHistoriesUpdated(histories);
        }
        this.UpdateLatestItems(this.CreateHistorySource(e.Source));
    }

    protected virtual void OnHistoriesUpdated(TransferHistoryCollection histories) {
        HistoriesUpdated?.Invoke(this, new HistoriesUpdatedEventArgs(histories));
    }

    private TransferHistoryCollection CreateHistories(TransferEngineSource source) {
        string[] keys = source.Template.Items
            .SelectMany(item => item.Keys).ToArray();

        // Each original unit goes to the creator together with only its changed items. All
        // resulting histories are flattened into one collection.
        return new TransferHistoryCollection(
            source.Units
                .Where(unit => !unit.IsAll)
                .Select(unit => new {
                    item = unit,
                    unit = new TransferUnit(this.GetUpdatedItems(unit, keys)) {
                        No = unit.No,
                        Type = unit.Type
                    }
                })
                .SelectMany(a => this._creator.Create(source.SendDateTime, a.item, a.unit.Items), (a, history) => history)
            );
    }

    private IEnumerable<TransferUnit> CreateHistorySource(TransferEngineSource source) {
        string[] keys = source.Template.Items
            .SelectMany(item => item.Keys).ToArray();

        // Yields the original non-IsAll units unfiltered, and these become the new snapshot.
        return source.Units
            .Where(unit => !unit.IsAll)
            .Select(unit => new {
                item = unit,
                unit = new TransferUnit(this.GetUpdatedItems(unit, keys)) {
                    No = unit.No,
                    Type = unit.Type
                }
            })
            .Select(a => a.item);
    }

    /// <summary>
    /// Example: template keys A and B, unit items A, B and C, with stored A equal and stored B
    /// different. C is dropped by key, A is skipped and B is yielded. A matching item with no
    /// stored entry is also yielded, so the first save reports all of them.
    /// </summary>
    private IEnumerable<TransferUnitItem> GetUpdatedItems(TransferUnit unit, IEnumerable<string> keys) {
        var updatedItem = unit.Items.Where(item => keys.Contains(item.Key));

        var latestUnit = this._latestItems.FirstOrDefault(item => item.No == unit.No && item.Type == unit.Type);

        foreach (var target in updatedItem) {
            var latest = latestUnit.GetOrDefault(latest => latest.Items.FirstOrDefault(item => item.Key == target.Key));
            if (latest == null || !latest.Values.SequenceEqual(target.Values)) {
                yield return target;
            }
        }
    }

    /// <summary>
    /// Units not yet stored are added whole. Stored units have their items replaced by key or
    /// appended, so items missing from a new save keep their older values.
    /// </summary>
    private void UpdateLatestItems(IEnumerable<TransferUnit> newUnitCollection) {
        var newUnits = newUnitCollection.ToArray();

        for (int i = 0; i < newUnits.Length; i++) {
            var newUnit = newUnitCollection.ElementAt(i);

            int index = this._latestItems.FindIndex(item => item.No == newUnit.No && item.Type == newUnit.Type);
            if (index >= 0) {
                // 既存ユニットの更新
                var latestUnit = this._latestItems[index];
                for (int index2 = 0; index2 < newUnit.Items.Count; index2++) {
                    var newItem = newUnit.Items[index2];
                    int index3 = latestUnit.Items.FindIndex(item => item.Key == newItem.Key);
                    if (index3 >= 0) {
                        // 既存アイテムの更新
                        latestUnit.Items[index3] = newItem;
                    }
                    else {
                        // 新アイテムの追加
                        latestUnit.Items.Add(newItem);
                    }
                }
            }
            else {
                // 新ユニットの追加
                this._latestItems.Add(newUnit);
            }
        }
    }
    private IPreserver _preserver;

    private TransferHistoryCreator _creator;

    private List<TransferUnit> _latestItems;
}
