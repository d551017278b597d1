/*
 * Builds the indoor-unit data table. Initialize creates one IndoorDataList row per possible indoor
 * unit and splits the SystemDataIndoor indication items into group entries and column items,
 * recording each one's VisibleType. It then raises Messenger transitions asking for grid columns
 * to be collapsed and labelled. GroupColumnCollapsed and SetLabel apply those visibility maps and
 * localized titles to a XamDataGrid. Each RecordNo change refills the rows from UnitStatus and
 * refreshes the capacity unit label, and each Permission change raises the collapse request again.
 * Initialize reads Parameter at once, so it needs the injected instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Windows.DataPresenter;
using Livet;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using System.Reactive.Linq;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using Unity;

namespace ServiceToolUart.ViewModels;

/// <summary>
/// 運転状態確認ビューのビューモデル
/// </summary>
public sealed class IndoorDataListWindowViewModel : HistoryOwnedViewModel
{
    /// <summary>
    /// 表示項目定義情報
    /// </summary>
    private List<IndicationItem> SystemDataIndoor;

    /// <summary>
    /// 入力検索キー（グループ）
    /// </summary>
    private static readonly string groupKey = "Group";

    /// <summary>
    /// 入力検索キー（項目）
    /// </summary>
    private static readonly string entityName = "SystemDataIndoor";

    /// <summary>
    /// パラメータ
    /// </summary>
    [Dependency]
    public IParameter Parameter
    {
        get;
        set;
    }

    /// <summary>
    /// パラメータ
    /// 対象レコード
    /// </summary>
    public ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim(0, ReactivePropertyMode.RaiseLatestValueOnSubscribe);

    /// <summary>
    /// パラメータ
    /// 非表示モード
    /// </summary>
    public ReadOnlyReactivePropertySlim<Permissions> HiddenMode => Parameter.Permission.ToReadOnlyReactivePropertySlim(default(Permissions), ReactivePropertyMode.None);

    /// <summary>
    /// グループの表示状態
    /// キー：グループ順位、値：表示タイプ
    /// </summary>
    private Dictionary<int, VisibleType> _groupVisibleTypes = new Dictionary<int, VisibleType>();

    /// <summary>
    /// 項目の表示状態
    /// キー：項目順位、値：表示タイプ
    /// </summary>
    private Dictionary<int, VisibleType> _columVisibleTypes = new Dictionary<int, VisibleType>();

    /// <summary>
    /// 室内データ収集表
    /// </summary>
    public ReactivePropertySlim<IndoorDataList[]> DataList
    {
        get;
        private set;
    } = new ReactivePropertySlim<IndoorDataList[]>();

    /// <summary>
    /// バービス容量参照
    /// </summary>
    public ReactivePropertySlim<string> CapacityUnitLabel
    {
        get;
        private set;
    } = new ReactivePropertySlim<string>();

    public IndoorDataListWindowViewModel()
    {
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    public void Initialize()
    {
        // The new array holds only nulls, so Select builds every row instead of reading it. Rows
        // are labelled 1-based: MaxIndoorUnits 3 gives rows "1", "2" and "3".
        DataList.Value = new IndoorDataList[Parameter.GetConnectedEquipment().MaxIndoorUnits]
            .Select((x, i) => { x = new IndoorDataList((i + 1).ToString()); return x; }).ToArray();

        List<IndicationItem> indoorItems = new List<IndicationItem>();

        Parameter.Indications.GetEntityByName(entityName).Items.Iterate(item =>
        {
            // An item whose Links contain "Group" describes a column group whose order is parsed
            // from Links[1]. Any other item is a data column keyed by ColumnIndex.
            if (item.Links.Contains(groupKey))
            {
                // A non-numeric Links[1] drops the group entry without any error.
                if (int.TryParse(item.Links[1], out var order))
                {
                    // The first entry for an order wins, and later duplicates keep the earlier
                    // VisibleType.
                    if (!_groupVisibleTypes.ContainsKey(order))
                    {
                        _groupVisibleTypes.Add(order, item.VisibleType);
                    }
                }
            }
            else
            {
                indoorItems.Add(item);
                // As with groups, the first item for a ColumnIndex sets that column's visibility.
                if (!_columVisibleTypes.ContainsKey(item.ColumnIndex))
                {
                    _columVisibleTypes.Add(item.ColumnIndex, item.VisibleType);
                }
            }
        });

        // SetDataList walks only these column items, so group entries never produce cell data.
        SystemDataIndoor= indoorItems;

        SetVisible();
        SetFieldLabel();

        // RecordNo raises its latest value on subscribe, so this handler also runs right away and
        // fills the table for the current record.
        RecordNo.Subscribe(_ =>
        {
            SetDataList();
            // Any CapacityUnit outside the three listed falls back to the HP label.
            CapacityUnitLabel.Value = Parameter.CapacityUnit switch
            {
                PowerUnits.HP => L10n.Localize("IndoorDataListWindow_HP"),
                PowerUnits.Ton => L10n.Localize("IndoorDataListWindow_Ton"),
                PowerUnits.kBtu => L10n.Localize("IndoorDataListWindow_kBtu"),
                _ => L10n.Localize("IndoorDataListWindow_HP")
            };
        }).AddTo(CompositeDisposable);

        // HiddenMode uses ReactivePropertyMode.None, so this handler runs only on later permission
        // changes. The first collapse request comes from the SetVisible call above.
        HiddenMode.Subscribe(x =>
        {
            SetVisible();
        }).AddTo(CompositeDisposable);
    }

    /// <summary>
    /// 表示データ収集
    /// </summary>
    public void SetDataList()
    {
        // With no indoor units counted, rows keep their previous data and visibility.
        if (Parameter.UnitStatus.IndoorCount < 1) return;
        try
        {
            SystemDataIndoor.Iterate(item =>
            {
                // Picks the row whose IndoorAddress equals the item's 1-based Order.
                var target = DataList.Value.FirstOrDefault((y, order) => y.IndoorAddress == order, item.Order);

                // Disconnected units are skipped, so their cells keep whatever they held before.
                if (Parameter.UnitStatus.Indoors[item.Order - 1].Connect.Value)
                {
                    // An item without a Format shows the raw unit value looked up by Title. A
                    // formatted item renders the Analyzer's value through CompositedFormat, which
                    // is where a FormatException can come from.
                    var data = string.IsNullOrEmpty(item.Format) ? Convert.ToString(Parameter.UnitStatus.GetIndoorValue(item.Order - 1, item.Title)) : string.Format(null, item.CompositedFormat, Parameter.Analyzer.Analyze(item.Address, item.Type, item.SubParameter));
                    target.SetData(data, item.ColumnIndex);
                }
            });

            // 値の有無に庇った表示制御は行わない
            DataList.Value.Iterate(x =>
            {
                // Row visibility follows only the connection flag. IndoorAddress is 1-based, hence
                // the -1 index.
                x.Visible = Parameter.UnitStatus.Indoors[x.IndoorAddress - 1].Connect.Value;
            });
        }
        catch (FormatException e)
        {
            // Format errors are shown only once status values exist, so a format failure before
            // any data arrives stays silent.
            if (Parameter.HasStatusValue) this.RaiseExceptionMessage(e);
        }
        catch (Exception e)
        {
            this.RaiseExceptionMessage(e);
        }
    }

    /// <summary>
    /// 表示定義情報で定義されたグループや項目の非表示化を行う
    /// </summary>
    /// <param name="grid">データグリッド表示部</param>
    public void GroupColumnCollapsed(XamDataGrid grid)
    {
        // A field maps to a column item by its position plus one, so the first field looks up
        // ColumnIndex 1. Fields with no entry keep their current visibility.
        grid.FieldLayouts[0].Fields.Iterate((x, i, my) =>
        {
            int order = i + 1;
            if (my._columVisibleTypes.TryGetValue(order, out var visible))
            {
                x.Visibility = my.GetVisible(visible, my.HiddenMode.Value.HasFlag(Permissions.Technician)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }, this);

        // Groups are matched by their zero-based position among the FieldGroup items, unlike
        // fields. A Links order of 0 therefore controls the first group.
        grid.FieldLayouts[0].FieldItems.Where(x => x is FieldGroup).Iterate((x, i, my) =>
        {
            if (my._groupVisibleTypes.TryGetValue(i, out VisibleType visibleType))
            {
                x.Visibility = my.GetVisible(visibleType, my.HiddenMode.Value.HasFlag(Permissions.Technician)) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            }
        }, this);
    }

    /// <summary>
    /// 表示定義情報に定義された表示ラベルを付与
    /// </summary>
    /// <param name="grid">データグリッド表示部</param>
    public void SetLabel(XamDataGrid grid)
    {
        var items = Parameter.Indications.GetEntityByName(entityName).Items;
        var columns = new Dictionary<int, string>();
        var groupColumns = new Dictionary<int, string>();
        // TryAdd keeps the first title for each ColumnIndex or group order, matching how
        // Initialize records visibility.
        items.Iterate((x, st) =>
        {
            if (x.Links.Contains(groupKey))
            {
                if (int.TryParse(x.Links[1], out var order))
                {
                    st.Item2.TryAdd(order, x.Title);
                }
            }
            else
            {
                st.Item1.TryAdd(x.ColumnIndex, x.Title);
            }
        }, (columns, groupColumns));

        grid.FieldLayouts[0].Fields.Iterate((x, i, fields) =>
        {
            int order = i + 1;
            if (fields.TryGetValue(order, out var value))
            {
                // Only a field whose Label still matches its Name through IsKeyword is relabelled;
                // a field whose label already differs keeps it.
                if (x.Name.IsKeyword(x.Label?.ToString()))
                {
                    // Looks up the localized text under "IndoorDataListWindow_" plus the title,
                    // and uses the title itself when Localize returns null.
                    string text = L10n.Localize("IndoorDataListWindow_" + value) ?? value;
                    x.Label = text;
                }
            }
        }, columns);

        grid.FieldLayouts[0].FieldItems.Where(x => x is FieldGroup).Iterate((x, col, groups) =>
        {
            if (groups.TryGetValue(col, out string value))
            {
                // Group labels are replaced whatever they currently hold, unlike field labels.
                x.Label = L10n.Localize("IndoorDataListWindow_" + value) ?? value;
            }
        }, groupColumns);
    }

    /// <summary>
    /// 非表示処理実行
    /// </summary>
    private void SetVisible()
    {
        //グループ及び項目加配属性でのカラム非表示化の発行
        Messenger.Raise(new Livet.Messaging.TransitionMessage("ColumnCollapsed"));
    }

    /// <summary>
    /// ラベル表示処理実行
    /// </summary>
    private void SetFieldLabel()
    {
        Messenger.Raise(new Livet.Messaging.TransitionMessage("SetLabel"));
    }

    /// <summary>
    /// 属性に応じた表示判定を行う
    /// </summary>
    /// <param name="visibleType">定義情報属性</param>
    /// <param name="hiddenMode">隠しモード</param>
    /// <returns></returns>
    private bool GetVisible(VisibleType visibleType, bool hiddenMode)
    {
        if (visibleType == VisibleType.AlwaysVisible) return true;
        if (visibleType == VisibleType.AlwaysCollapsed) return false;

        // VisibleIfPermitted shows only when the Technician flag is set, and VisibleIfForbidden
        // only when it is not. Any other VisibleType hides the column.
        return (visibleType == VisibleType.VisibleIfPermitted && hiddenMode) || (visibleType == VisibleType.VisibleIfForbidden && !hiddenMode);
    }

}
