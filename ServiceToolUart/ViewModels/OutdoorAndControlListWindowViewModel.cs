/*
 * Fills three grid tables (outdoor, outdoor sub and control rows) and a set of animated diagram
 * indications from the indication definitions and the live unit status held in the injected
 * Parameter. Initialize must run first. It builds the row objects and keeps the indication items
 * that map onto rows, then applies the title and visibility and fills the values. It also
 * subscribes so that a record change refills the tables and a permission change reapplies
 * visibility. Each item's RowIndex is 1-based and picks the row at RowIndex - 1, while its Order
 * selects the outdoor unit and the column its value goes in.
 */
using Livet.Messaging;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using System;
using System.Linq;
using Unity;

namespace ServiceToolUart.ViewModels
{
    public sealed class OutdoorAndControlListWindowViewModel : HistoryOwnedViewModel
    {
        private static readonly string textHeader = L10n.Localize("TextHeader");
        private static readonly string textFollower = L10n.Localize("TextFollower");
        /// <summary>
        /// Outdoor unit limit of the connected equipment, read once in Initialize and used by
        /// SetVisible to decide which follower columns show.
        /// </summary>
        private int maxOutdoorUnits;
        /// <summary>
        /// Items that feed OutdoorDatas rows; only RowIndex above 1 is kept, because row 1 holds
        /// the unit numbers written by SetOutdoorDatas.
        /// </summary>
        private IndicationItem[] SystemDataOutdoor;
        /// <summary>
        /// Sub and control items keep every RowIndex above 0, so each maps onto a row at RowIndex -
        /// 1.
        /// </summary>
        private IndicationItem[] SystemDataOutdoorSub;
        private IndicationItem[] SystemDataControl;

        [Dependency]
        public IParameter Parameter { get; set; }

        /// <summary>
        /// Each read builds a new read-only wrapper over Parameter.RecordNo; Initialize subscribes
        /// to one of them to refill the tables.
        /// </summary>
        public ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim();

        public ReadOnlyReactivePropertySlim<Permissions> HiddenMode => Parameter.Permission.ToReadOnlyReactivePropertySlim();

        public ReactivePropertySlim<OutdoorDataList[]> OutdoorDatas { get; private set; } = new ReactivePropertySlim<OutdoorDataList[]>();

        public ReactivePropertySlim<OutdoorDataList[]> OutdoorSubDatas { get; private set; } = new ReactivePropertySlim<OutdoorDataList[]>();

        public ReactivePropertySlim<OutdoorDataList[]> ControlDatas { get; private set; } = new ReactivePropertySlim<OutdoorDataList[]>();

        public ReactivePropertySlim<DiagramSystemIndication[]> HasAnimationIndication { get; set; } = new ReactivePropertySlim<DiagramSystemIndication[]>();

        public ReactivePropertySlim<string> HeaderText { get; set; } = new ReactivePropertySlim<string>(textHeader);

        /// <summary>
        /// One flag per follower column; SetVisible overwrites all four from the follower state and
        /// the unit limit.
        /// </summary>
        public ReactivePropertySlim<bool>[] FollowerColumnVisible { get; set; } =
        [
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true)
        ];

        public void Initialize()
        {
            maxOutdoorUnits = Parameter.GetConnectedEquipment().MaxOutdoorUnits;
            var outdoorItems = Parameter.Indications.GetEntityByName("SystemDataOutdoor").Items;
            var outdoorSubItems = Parameter.Indications.GetEntityByName("SystemDataOutdoorSub").Items;
            var controlItems = Parameter.Indications.GetEntityByName("SystemDataControl").Items;
            // One row per item whose Order is 1, so the row count follows the first unit's items;
            // items with other Order values fill other columns of those same rows.
            OutdoorDatas.Value = outdoorItems.Where(x => x.Order == 1)
                .Select(x => new OutdoorDataList(x.RowIndex, L10n.Localize("OutdoorDataListRow_" + x.Name), x.Title)).ToArray();
            OutdoorSubDatas.Value = outdoorSubItems.Where(x => x.Order == 1)
                .Select(x => new OutdoorDataList(x.RowIndex, L10n.Localize("OutdoorSubDataListRow_" + x.Name), x.Title)).ToArray();
            // Control rows come from Order 0 and Order 1 items, but items carrying an Animation
            // get no row; `is 0 or 1` binds tighter than &&, so the Animation test applies to both
            // orders.
            ControlDatas.Value = controlItems.Where(x => x.Order is 0 or 1 && string.IsNullOrEmpty(x.Animation))
                .Select(x => new OutdoorDataList(x.RowIndex, L10n.Localize("ControlDataListRow_" + x.Name), x.Title)).ToArray();
            SystemDataOutdoor = outdoorItems.Where(x => 1 < x.RowIndex).ToArray();
            SystemDataOutdoorSub = outdoorSubItems.Where(x => 0 < x.RowIndex).ToArray();
            // The filter also marks Order 0 control items as title rows and writes a single space
            // into column 1; this side effect runs while ToArray enumerates, so ControlDatas must
            // already be built.
            SystemDataControl = controlItems.Where(x =>
            {
                var hasRow = 0 < x.RowIndex;
                if (hasRow && x.Order == 0)
                {
                    ControlDatas.Value[x.RowIndex - 1].IsTitleRow.Value = true;
                    ControlDatas.Value[x.RowIndex - 1].SetData(" ", 1);
                }
                return hasRow;
            }).ToArray();
            // SetTitle and SetVisible need the row arrays above, and HasAnimationIndication must
            // be set before SetDataList because DrawAnimation iterates it.
            SetTitle();
            SetVisible();
            HasAnimationIndication.Value = outdoorItems.Concat(outdoorSubItems).Concat(controlItems)
                .Where(x => !string.IsNullOrEmpty(x.Animation))
                .Select(x => new DiagramSystemIndication(x)).ToArray();
            SetDataList();
            RecordNo.Subscribe(_ => SetDataList()).AddTo(CompositeDisposable);
            HiddenMode.Subscribe(x => SetVisible()).AddTo(CompositeDisposable);
        }

        public void SetDataList()
        {
            try
            {
                // With no outdoor unit counted, the tables keep their previous text, yet the
                // animation is still drawn.
                if (Parameter.UnitStatus.OutdoorCount >= 1)
                {
                    SetOutdoorDatas();
                    SetOutdoorSubDatas();
                    SetControlDataList();
                }
                DrawAnimation();
            }
            catch (FormatException ex)
            {
                // Format errors, such as a motion value that bool.Parse rejects, are shown only
                // once status values exist; other exceptions are always shown.
                if (Parameter.HasStatusValue)
                {
                    this.RaiseExceptionMessage(ex);
                }
            }
            catch (Exception ex)
            {
                this.RaiseExceptionMessage(ex);
            }
        }

        private void SetTitle() => HeaderText.Value = Parameter.UnitStatus.IsFollower ? textFollower : textHeader;

        private void SetVisible()
        {
            // True when the current permissions include the Visible flag; each item decides its
            // row's visibility from it.
            var hiddenMode = HiddenMode.Value.HasFlag(Permissions.Visible);
            SystemDataOutdoor.Iterate(x => OutdoorDatas.Value[x.RowIndex - 1].SetVisible(x.GetVisible(hiddenMode)));
            SystemDataOutdoorSub.Iterate(x => OutdoorSubDatas.Value[x.RowIndex - 1].SetVisible(x.GetVisible(hiddenMode)));
            SystemDataControl.Iterate(x => ControlDatas.Value[x.RowIndex - 1].SetVisible(x.GetVisible(hiddenMode)));
            // Column i needs a non-follower unit and at least i + 2 outdoor units: with
            // maxOutdoorUnits 3, columns 0 and 1 show and columns 2 and 3 hide.
            FollowerColumnVisible.Iterate((x, i) => x.Value = !Parameter.UnitStatus.IsFollower && maxOutdoorUnits >= 2 + i);
        }

        private void SetOutdoorDatas()
        {
            // Row 1 gets each connected unit's 1-based number in that unit's own column; if the
            // third unit is connected, "3" goes to column 3.
            Parameter.UnitStatus.Outdoors.Iterate((x, index, my) =>
            {
                var no = index + 1;
                if (x.Connect)
                {
                    my.OutdoorDatas.Value[0].SetData(no.ToString(), no);
                }
            }, this);
            // Order is the 1-based unit number used to index Outdoors; items of disconnected units
            // are skipped and their cells keep their old text.
            SystemDataOutdoor.Where(x => Parameter.UnitStatus.Outdoors[x.Order - 1].Connect)
                .Iterate((x, my) =>
                {
                    // Without a Format, the raw status value looked up by unit and Title is shown;
                    // otherwise the analyzer decodes Address with Type and SubParameter, and
                    // CompositedFormat renders the result.
                    var text = string.IsNullOrEmpty(x.Format) ? Convert.ToString(my.Parameter.UnitStatus.GetOutdoorValue(x.Order - 1, x.Title)) : string.Format(null, x.CompositedFormat, my.Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter));
                    my.OutdoorDatas.Value[x.RowIndex - 1].SetData(text, x.Order);
                }, this);
        }

        private void SetOutdoorSubDatas() => SystemDataOutdoorSub.Where(x => Parameter.UnitStatus.Outdoors[x.Order - 1].Connect)
                .Iterate((x, my) =>
                {
                    // Items with no Format write an empty string into their cell.
                    var text = string.IsNullOrEmpty(x.Format) ? string.Empty : string.Format(null, x.CompositedFormat, my.Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter));
                    my.OutdoorSubDatas.Value[x.RowIndex - 1].SetData(text, x.Order);
                }, this);

        /// <summary>
        /// Order 0 items are the title rows set up in Initialize; excluding them keeps their text
        /// and avoids indexing Outdoors at -1.
        /// </summary>
        private void SetControlDataList() => SystemDataControl.Where(x => x.Order != 0 && Parameter.UnitStatus.Outdoors[x.Order - 1].Connect)
                .Iterate((x, my) =>
                {
                    var text = string.IsNullOrEmpty(x.Format) ? string.Empty : string.Format(null, x.CompositedFormat, my.Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter));
                    my.ControlDatas.Value[x.RowIndex - 1].SetData(text, x.Order);
                }, this);

        private void DrawAnimation() => HasAnimationIndication.Value.Iterate((x, my) =>
        {
            // The formatted value text selects the motions, so ValueText must be updated before
            // GetMotionCollection is called.
            x.UpdateValueText(string.Format(null, x.Indication.CompositedFormat, my.Parameter.Analyzer.Analyze(x.Indication.Address, x.Indication.Type, x.Indication.SubParameter)));
            x.MotionEntities = my.Parameter.Animation.GetMotionCollection(x.Indication.Animation, x.ValueText.Value);
            foreach (var item in x.MotionEntities)
            {
                // Only the 線状態の変更 and オブジェクトの表示変更 motions act here; any other motion kind is
                // ignored.
                switch (item.Motion)
                {
                    case Motion.線状態の変更:
                        my.ChangeViewValue(x.Indication, item);
                        break;
                    case Motion.オブジェクトの表示変更:
                        my.ChangeVisible(x.Indication, item);
                        break;
                }
            }
        }, this);

        private void ChangeViewValue(IndicationItem item, MotionEntity entity)
        {
            // A motion may name its own row key; without one, the indication's Key is used, and
            // every row in all three tables whose Title matches it is affected.
            var key = string.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
            var column = item.ColumnIndex;
            OutdoorDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    // A false value blanks the cell in the indication's column and true leaves it;
                    // a value that is not a boolean throws FormatException into SetDataList's
                    // handler.
                    if (!bool.Parse(d.entity.Value))
                    {
                        x.SetNullData(d.column);
                    }
                }, (entity, column));
            OutdoorSubDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    if (!bool.Parse(d.entity.Value))
                    {
                        x.SetNullData(d.column);
                    }
                }, (entity, column));
            ControlDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    if (!bool.Parse(d.entity.Value))
                    {
                        x.SetNullData(d.column);
                    }
                }, (entity, column));
        }

        private void ChangeVisible(IndicationItem item, MotionEntity entity)
        {
            var key = string.IsNullOrEmpty(entity.Key) ? item.Key : entity.Key;
            var column = item.ColumnIndex;
            OutdoorDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    // The value must split into exactly two comma-separated parts; any other shape
                    // changes nothing, and a second part not matching Visible hides the row.
                    var row = d.entity.Value.Split(",".ToCharArray());
                    // A Visible rule applies only while the unit at the indication's column is
                    // connected, so ColumnIndex is used as a 1-based unit number here.
                    if (row.Length == 2 && row[0].IsKeyword("Visible") && d.my.Parameter.UnitStatus.Outdoors[d.column - 1].Connect)
                    {
                        // SetVisible is called only when the row's visibility actually changes.
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                    else if (row.Length == 2 && row[0].IsKeyword("WeightUnitVisible"))
                    {
                        // A WeightUnitVisible rule sets visibility whether or not the unit is
                        // connected.
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                }, (my: this, entity, column));
            // The sub and control tables follow the same two rules.
            OutdoorSubDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    var row = d.entity.Value.Split(",".ToCharArray());
                    if (row.Length == 2 && row[0].IsKeyword("Visible") && d.my.Parameter.UnitStatus.Outdoors[d.column - 1].Connect)
                    {
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                    else if (row.Length == 2 && row[0].IsKeyword("WeightUnitVisible"))
                    {
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                }, (my: this, entity, column));
            ControlDatas.Value.Where(x => x.Title.IsKeyword(key))
                .Iterate((x, d) =>
                {
                    var row = d.entity.Value.Split(",".ToCharArray());
                    if (row.Length == 2 && row[0].IsKeyword("Visible") && d.my.Parameter.UnitStatus.Outdoors[d.column - 1].Connect)
                    {
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                    else if (row.Length == 2 && row[0].IsKeyword("WeightUnitVisible"))
                    {
                        if (x.RowVisible != row[1].IsKeyword("Visible"))
                        {
                            x.SetVisible(row[1].IsKeyword("Visible"));
                        }
                    }
                }, (my: this, entity, column));
        }
    }
}
