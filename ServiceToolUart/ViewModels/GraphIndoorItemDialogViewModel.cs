/*
 * Backs a dialog where the user picks connected indoor units (at most 20) and graph contents, then
 * turns those choices into a graph setting. Initialize must run after Unity injects Parameter. It
 * loads defaults, builds the model and filters the indoor list to connected units. Each check
 * handler passes the toggle to the model, then recomputes which contents are enabled and whether
 * OK is enabled. The shared canCheck flag lets a selection toggle only after a preview mouse-down,
 * and a key press blocks it. Setting reads the checked items and builds one graph item per linked
 * section.
 */
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Manager;
using ServiceToolUart.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Linq;
using Unity;

namespace ServiceToolUart.ViewModels
{
    public class GraphIndoorItemDialogViewModel : ViewModel
    {        
        /// <summary>
        /// Cap on checked indoor units, enforced in CheckItemInformation and passed to
        /// Model.MaxSelectItem.
        /// </summary>
        private const int IndoorMaxCount = 20;

        /// <summary>
        /// Shared gate for both check handlers. Only the preview mouse-down handlers set it true;
        /// each accepted toggle and PreviewKeyDown set it false, so one mouse press yields at most
        /// one toggle.
        /// </summary>
        private bool canCheck = true;

        /// <summary>
        /// Defaults for the current system unit, set in LoadDefaultSetting; ChangeConttentsEnable
        /// reads its HotwaterTypeCode, so Initialize must load it first.
        /// </summary>
        private DefaultsEntity defaultSetting;

        /// <summary>
        /// Injected by Unity and required before Initialize, which reads it throughout.
        /// </summary>
        [Dependency]
        public IParameter Parameter { get; set; }
        
        public GraphIndoorItemModel Model { get; set; }

        /// <summary>
        /// Set true only by OKAction, so the caller can tell an OK close from any other close.
        /// </summary>
        public bool Response { get; set; }

        #region Property        
        /// <summary>
        /// Initialize replaces this instance with a filtered projection of the model, which is why
        /// it raises PropertyChanged for it.
        /// </summary>
        public ReactiveProperty<GraphIndoor[]> GraphIndoors { get; set; } = new ReactiveProperty<GraphIndoor[]>();

        public ReactivePropertySlim<GraphIndoorContents[]> GraphIndoorContents { get; set; } = new ReactivePropertySlim<GraphIndoorContents[]>();

        public ReactiveProperty<GraphIndoor> SelectedItem { get; set; } = new ReactiveProperty<GraphIndoor>();

        public ReactivePropertySlim<GraphIndoorContents> SelectedContentsItem { get; set; } = new ReactivePropertySlim<GraphIndoorContents>();

        public ReactivePropertySlim<bool> OKButtonIsEnable { get; set; } = new ReactivePropertySlim<bool>(false);

        #region キャパシティ単位ラベル内容
        public ReactivePropertySlim<string> CapacityUnitLabel { get; private set; } = new ReactivePropertySlim<string>();
        #endregion

        [Browsable(false)]
        public GraphSettingEntity Setting
        {
            get
            {
                GraphSettingEntity setting = new GraphSettingEntity();
                // Stores RowIndex + 1 to match indication item Order: checking row 0 selects items
                // with Order 1, while Order 0 items are added for any selection.
                var checkedItems = new List<int>(GraphIndoors.Value.Where(x => x.Check).Select(x => x.RowIndex + 1));
                var indication = new IndicationCollection();

                foreach (var item in GraphIndoorContents.Value.Where(x => x.Check))
                {
                    foreach (var section in item.Links)
                    {
                        // Before series are built, animation rules are applied to the indication
                        // returned here, changing its items' VisibleType from the current analyzed
                        // values.
                        var graphIndication = Parameter.Indications.GetEntityBySection(section);
                        graphIndication.Items.Where(x => !string.IsNullOrEmpty(x.Animation)).Iterate(x =>
                        {
                            // Formats the analyzed value with the item's composite format and
                            // looks up its motions; items whose animation has no collection are
                            // skipped.
                            var value = string.Format(null, x.CompositedFormat, Parameter.Analyzer.Analyze(x.Address, x.Type, x.SubParameter));
                            var collections = Parameter.Animation.GetMotionCollection(x.Animation, value);
                            if (collections is null) return;

                            collections.Where(entity => entity.Motion == Motion.Show).Iterate(entity =>
                            {
                                // The motion value is parsed as a boolean: "True" gives Visible,
                                // "False" gives AlwaysHide, and any other text throws
                                // FormatException.
                                var type = bool.Parse(entity.Value) ? VisibleType.Visible : VisibleType.AlwaysHide;
                                graphIndication.Items.Where(c => c.Key.IsKeyword(entity.Key)).Iterate(e => { e.VisibleType = type; });
                            });
                        });

                        GraphSettingItem graphsettingitem = new GraphSettingItem(graphIndication.Name);
                        // The left axis is fixed, and each qualifying visible series overwrites
                        // its range, so the last series without a custom axis and with Minimum
                        // differing from Maximum sets it.
                        graphsettingitem.LeftAxis.AutoMatic = false;
                        foreach(var indicationItem in graphIndication.Items)
                        {
                            if(checkedItems.Contains(indicationItem.Order) || indicationItem.Order == 0)
                            {
                                if (indicationItem.GetVisible(false))
                                {
                                    if(!indicationItem.SeriesAppearance.UseCustomAxis && indicationItem.SeriesAppearance.Minimum != indicationItem.SeriesAppearance.Maximum)
                                    {
                                        graphsettingitem.LeftAxis.Minimum = indicationItem.SeriesAppearance.Minimum;
                                        graphsettingitem.LeftAxis.Maximum = indicationItem.SeriesAppearance.Maximum;
                                        graphsettingitem.LeftAxis.DivideCount = indicationItem.SeriesAppearance.DefaultDivide;
                                    }
                                    graphsettingitem.Series.Add(new SeriesSetting(indicationItem.Name, indicationItem.Order, graphIndication.Section));
                                }
                            }
                        }
                        // Only Immediate mode scales the bottom axis automatically and shows clock
                        // time; other modes use the "%m" format.
                        graphsettingitem.BottomAxis.AutoMatic = (Parameter.RecordSetting.Value.OperatingMode == OperatingMode.Immediate);
                        graphsettingitem.BottomAxis.Minimum = 0;
                        // The axis spans view buffer indices, so 600 buffered samples give 0 to
                        // 599.
                        graphsettingitem.BottomAxis.Maximum = Parameter.Recorder.ViewBuffer.Count - 1;
                        graphsettingitem.BottomAxis.ValidMinimum = 0;
                        graphsettingitem.BottomAxis.ValidMaximum = Parameter.Recorder.ViewBuffer.Count - 1;
                        graphsettingitem.BottomAxis.DateTimeFormat = Parameter.RecordSetting.Value.OperatingMode == OperatingMode.Immediate ? "HH:mm:ss.ff" : "%m";
                        graphsettingitem.BottomAxis.DateTimeStep = DateTimeSteps.Milli;
                        graphsettingitem.BottomAxis.DivideCount = 10;
                        setting.Items.Add(graphsettingitem);
                    }
                }
                return setting;

            }
        }

        public GraphAttribute SelectGraphAttribute
        {
            // Attribute of the first checked content, or Normal when none is checked.
            get => GraphIndoorContents.Value.FirstOrDefault(x => x.Check)?.GraphAttribute ?? GraphAttribute.Normal;
        }
        #endregion

        #region Constructor
        public GraphIndoorItemDialogViewModel() { }
        #endregion

        #region Initialize
        public void Initialize()
        {
            LoadDefaultSetting();

            // The model needs Parameter, and the filter below drops indoor rows whose Connect
            // value is false.
            Model = new GraphIndoorItemModel(Parameter);

            // view側にデータバインドする項目を修正する
            GraphIndoors = Model.GraphIndoors
                .Select(x => x.Where(y => Parameter.UnitStatus.Indoors[y.RowIndex].Connect.Value).ToArray())
                .ToReactiveProperty();

            GraphIndoorContents = Model.GraphIndoorContents;

            // Both properties were replaced rather than given new values, so bindings must be told
            // to read them again.
            RaisePropertyChanged(nameof(GraphIndoors));
            RaisePropertyChanged(nameof(GraphIndoorContents));

            // Runs after GraphIndoors is assigned, because it counts the checked units in it.
            ChangeConttentsEnable();

            // キャパシティ単位
            CapacityUnitLabel.Value = Parameter.CapacityUnit switch
            {
                PowerUnits.TenRTON => L10n.Localize("GraphIndoorItemDialog_HP"),
                PowerUnits.Ton => L10n.Localize("GraphIndoorItemDialog_Ton"),
                PowerUnits.kBtu => L10n.Localize("GraphIndoorItemDialog_kBtu"),
                _ => L10n.Localize("GraphIndoorItemDialog_HP"),
            };
        }
        #endregion

        #region GraphIndoors及びGraphIndoorContents - アイテム選択時イベント
        /// <summary>
        /// GraphIndoors - アイテム選択時イベント
        /// </summary>
        /// <param name="selectedItem"></param>
        public void CheckItemInformation(GraphIndoor selectedItem)
        {
            // プレビューイベントからの処理によるチェック処理防止
            if (!canCheck || SelectedItem.Value == null || selectedItem == null) return;

            // チェック数制限
            if (GraphIndoors.Value.Count(x => x.Check) >= IndoorMaxCount
                && !selectedItem.Check) return;

            // The cap check above still lets a checked item through when 20 are checked, so
            // unchecking stays possible while any new check is refused.
            Model.ItemChecked(selectedItem);
            ChangeConttentsEnable();

            // プレビューイベントのチェック防止
            canCheck = false;

            // 選択アイテムを無しに戻す
            SelectedItem.Value = null;
        }

        /// <summary>
        /// GraphIndoors - 対象内容へのPreviewMouseDown発生時イベント
        /// </summary>
        public void PreviewMouseDownItemInformation()
        {
            // 最大選択時にもプレビューイベントが動くため、本処理後に相当するチェック処理防止
            SelectedItem.Value = null;
            // Re-arms the gate so that the selection change that follows this press can toggle one
            // item.
            canCheck = true;
        }

        /// <summary>
        /// GraphIndoorContents - アイテム選択時イベント
        /// </summary>
        /// <param name="selectedItem"></param>
        public void CheckContentsInformation(GraphIndoorContents selectedItem)
        {
            // プレビューイベントからの処理によるチェック処理防止
            if (!canCheck || SelectedContentsItem.Value == null || selectedItem == null) return;

            // Contents have no count cap; only the gate and null checks apply.
            Model.ItemChecked(selectedItem);
            ChangeConttentsEnable();

            // プレビューイベントのチェック防止
            canCheck = false;

            // 選択アイテムを無しに戻す
            SelectedContentsItem.Value = null;
        }

        /// <summary>
        /// GraphIndoorContents - 対象内容へのPreviewMouseDown発生時イベント
        /// </summary>
        public void PreviewMouseDownContentsInformation()
        {
            // 最大選択時にもプレビューイベントが動くため、本処理後に相当するチェック処理防止
            SelectedContentsItem.Value = null;
            // Same re-arm as for the indoor list, for the contents list.
            canCheck = true;
        }

        /// <summary>
        /// PreviewKeyDown - 確定処理防止
        /// </summary>
        public void PreviewKeyDown()
        {
            // スペースキーによるチェック処理操作防止
            canCheck = false;
        }
        #endregion

        #region 全選択ボタン
        /// <summary>
        /// Checks units up to the same cap through the model, then refreshes the dependent enable
        /// states.
        /// </summary>
        public void MaxSelectItem()
        {
            Model.MaxSelectItem(IndoorMaxCount);
            ChangeConttentsEnable();
        }
        #endregion

        #region クリアボタン
        /// <summary>
        /// Clears the model's checks, then recomputes contents and OK enablement, which becomes
        /// false with no unit checked.
        /// </summary>
        public void AllClearItem()
        {
            Model.AllClearItem();
            ChangeConttentsEnable();
        }
        #endregion

        #region OKボタン
        /// <summary>
        /// Only records acceptance; the Setting and SelectGraphAttribute getters compute their
        /// results each time they are read.
        /// </summary>
        public void OKAction()
        {
            Response = true;
        }
        #endregion

        #region LoadDefaultSetting - 初期設定読み込み
        private void LoadDefaultSetting()
        {
            // Reads the defaults collection anew on every call and keeps only the entry for the
            // current system unit number.
            DefaultsCollection collection = new DefaultsManager().Read();
            defaultSetting = collection.GetDefault(Parameter.SystemUnit.No);
        }
        #endregion

        #region ChangeConttentsEnable - 出力内容チェック可否切り替え
        /// <summary>
        /// Counts checked units once and derives three flags. One unit checked makes the first two
        /// true. Heating support needs at least one checked unit, and every checked unit's type
        /// must be in HotwaterTypeCode.
        /// </summary>
        private void ChangeConttentsEnable()
        {
            // 条件
            var checkedItemCount = GraphIndoors.Value.Count(x => x.Check);
            // 室内機1台だけチェックした
            var isSelectedOneItem = checkedItemCount == 1;
            // 室内機1台でもチェックした
            var isSelectedAnyItem = checkedItemCount > 0;
            // チェックされたすべての室内機が昇温運転対応
            var isSupportedHeatingOperation = checkedItemCount > 0
                && GraphIndoors.Value.Where(x => x.Check).Select(x => Parameter.UnitStatus.Indoors[x.RowIndex]).All(x => this.defaultSetting.HotwaterTypeCode.Contains(x.Type));
            
            // 適用
            Model.ChangeConttentsEnable(isSelectedOneItem, isSelectedAnyItem, isSupportedHeatingOperation);
            // OK needs at least one checked unit and one checked content, after the model has
            // updated contents for the new flags.
            OKButtonIsEnable.Value = checkedItemCount > 0 && GraphIndoorContents.Value.Count(x => x.Check) > 0;
        }
        #endregion

    }
}
