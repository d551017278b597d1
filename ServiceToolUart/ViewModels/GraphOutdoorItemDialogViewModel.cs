/*
 * Backs a dialog for choosing which outdoor-unit graph items to plot, with a header group and up
 * to four follower groups, and turns the checked items into graph settings. Initialize must run
 * after Parameter is injected: it builds the model, binds each group's item array and sets the
 * enable and visibility flags. The view then routes mouse and key events through
 * PreviewMouseDownItem, PreviewKeyDown and CheckItem, which share the canCheck flag. After
 * OKAction sets Response, the caller reads Setting, which is rebuilt on every read from the
 * currently checked items in the order they were checked.
 */
using System.Collections.Generic;
using System.Linq;
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using Unity;
using L10n = ServiceToolUart.L10n;

namespace ServiceToolUart.ViewModels
{
    public class GraphOutdoorItemDialogViewModel : ViewModel
    {
        /// <summary>
        /// Limit on checked items across all groups; CheckItem refuses to add a tenth item.
        /// </summary>
        private const int outdoorMaxCount = 9;

        // 親から引き渡されるインスタンス
        [Dependency] public IParameter Parameter { get; set; }
        public GraphOutdoorItemModel Model { get; set; }

        /// <summary>
        /// Stays false until OKAction runs.
        /// </summary>
        public bool Response { get; set; }
        /// <summary>
        /// Reads Model, so it is only valid after Initialize. Each link of each checked item
        /// produces one GraphSettingItem, so two checked items with three links in total give three
        /// graph items.
        /// </summary>
        public GraphSettingEntity Setting
        {
            get
            {
                var setting = new GraphSettingEntity();
                foreach (var item in GetCheckItems())
                {
                    foreach (string link in item.Links)
                    {
                        // The link is used as a section key to find the indication entity whose
                        // items become the series.
                        var entity = Parameter.Indications.GetEntityBySection(link);
                        var settingItem = new GraphSettingItem(entity.Name);

                        // DEMO1-59852 戸建・リビングなしなど左軸が指示値と一致しないためOFFにする
                        settingItem.LeftAxis.AutoMatic = false;

                        foreach (var indication in entity.Items)
                        {
                            // 非表示指示値のみのシリーズを除外
                            if (indication.Title.IsKeyword("Hidden") && !string.IsNullOrEmpty(indication.Animation))
                            {
                                settingItem.HiddenIndications.Add(indication);
                            }
                            else
                            {
                                // Only indications without a custom axis and with a real range set
                                // the left axis, and each one overwrites the last. The left axis
                                // takes the range of the last such item in entity.Items, or keeps
                                // its defaults if there is none.
                                if (!indication.SeriesAppearance.UseCustomAxis && indication.SeriesAppearance.Minimum != indication.SeriesAppearance.Maximum)
                                {
                                    settingItem.LeftAxis.Minimum = indication.SeriesAppearance.Minimum;
                                    settingItem.LeftAxis.Maximum = indication.SeriesAppearance.Maximum;
                                    settingItem.LeftAxis.DivideCount = indication.SeriesAppearance.DefaultDivide;
                                }
                                settingItem.Series.Add(new SeriesSetting(indication.Name, indication.Order, entity.Section));
                            }
                        }
                        // 下軸
                        settingItem.BottomAxis.AutoMatic = Parameter.IsOperationRecord;
                        settingItem.BottomAxis.Minimum = 0;
                        // The axis spans every sample index in the view buffer, so a 600-sample
                        // buffer gives 0 to 599.
                        settingItem.BottomAxis.Maximum = Parameter.Recorder.ViewBuffer.Count - 1;
                        settingItem.BottomAxis.ValidMinimum = 0;
                        settingItem.BottomAxis.ValidMaximum = Parameter.Recorder.ViewBuffer.Count - 1;
                        // Operation records label time to hundredths of a second; otherwise only
                        // the minute is shown.
                        settingItem.BottomAxis.DateTimeFormat = Parameter.IsOperationRecord ? "HH:mm:ss.ff" : "%m";
                        settingItem.BottomAxis.DateTimeStep = DateTimeSteps.Default;
                        settingItem.BottomAxis.DivideCount = 10;

                        setting.Items.Add(settingItem);
                    }
                }
                return setting;
            }
        }

        // チェックされた日付の系統グラフ表示項目
        public ReactiveProperty<GraphOutdoor[]> GraphHeader { get; set; } = new ReactiveProperty<GraphOutdoor[]>();
        public ReactiveProperty<GraphOutdoor[]> GraphFollower1 { get; set; } = new ReactiveProperty<GraphOutdoor[]>();
        public ReactiveProperty<GraphOutdoor[]> GraphFollower2 { get; set; } = new ReactiveProperty<GraphOutdoor[]>();
        public ReactiveProperty<GraphOutdoor[]> GraphFollower3 { get; set; } = new ReactiveProperty<GraphOutdoor[]>();
        public ReactiveProperty<GraphOutdoor[]> GraphFollower4 { get; set; } = new ReactiveProperty<GraphOutdoor[]>();

        //選択中の系統グラフ表示項目
        public ReactiveProperty<GraphOutdoor> SelectedItem { get; set; } = new ReactiveProperty<GraphOutdoor>();
        public ReactiveProperty<GraphOutdoor> SelectedItemFollower1 { get; set; } = new ReactiveProperty<GraphOutdoor>();
        public ReactiveProperty<GraphOutdoor> SelectedItemFollower2 { get; set; } = new ReactiveProperty<GraphOutdoor>();
        public ReactiveProperty<GraphOutdoor> SelectedItemFollower3{ get; set; } = new ReactiveProperty<GraphOutdoor>();
        public ReactiveProperty<GraphOutdoor> SelectedItemFollower4{ get; set; } = new ReactiveProperty<GraphOutdoor>();


        // 系統名をアクティブにするかどうか
        public ReactivePropertySlim<string> HeaderText { get; set; } = new ReactivePropertySlim<string>();
        public ReactivePropertySlim<bool> HeaderIsEnable { get; set; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool> Follower1IsEnable { get; set; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool> Follower2IsEnable { get; set; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool> Follower3IsEnable { get; set; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool> Follower4IsEnable { get; set; } = new ReactivePropertySlim<bool>();
        public ReactivePropertySlim<bool>[] FollowerVisible { get; set; } = {
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true),
            new ReactivePropertySlim<bool>(true) 
        };

        // チェックを入れられるかどうか
        public ReactivePropertySlim<bool> OKButtonIsEnable { get; set; } = new ReactivePropertySlim<bool>();

        // NOTE: チェックを維持するためにマウスホイールでの操作を不能とする
        private bool canCheck = true;
        private static readonly string textHeader = L10n.Localize("GraphOutdoorItemDialog_Header");
        private static readonly string textFollower = L10n.Localize("GraphOutdoorItemDialog_Follower");
        public GraphOutdoorItemDialogViewModel()
        {

        }

        public void Initialize()
        {
            Model = new GraphOutdoorItemModel(Parameter);
            // Iterate passes each group with its index: index 0 is the header and 1 to 4 are the
            // followers. Entries past index 4 are ignored.
            Model.GraphOutdoors.Iterate((x, i) =>
            {
                switch (i)
                {
                    case 0:
                        // The property object itself is replaced, so RaisePropertyChanged is
                        // needed for bindings to pick up the new instance.
                        GraphHeader = x.ToReactiveProperty();
                        RaisePropertyChanged(nameof(GraphHeader));
                        break;
                    case 1:
                        GraphFollower1 = x.ToReactiveProperty();
                        RaisePropertyChanged(nameof(GraphFollower1));
                        break;
                    case 2:
                        GraphFollower2 = x.ToReactiveProperty();
                        RaisePropertyChanged(nameof(GraphFollower2));
                        break;
                    case 3:
                        GraphFollower3 = x.ToReactiveProperty();
                        RaisePropertyChanged(nameof(GraphFollower3));
                        break;
                    case 4:
                        GraphFollower4 = x.ToReactiveProperty();
                        RaisePropertyChanged(nameof(GraphFollower4));
                        break;
                }
            });

            ChangeControlEnabled();

            // A follower group with no model entry keeps its initial property, whose Value is
            // null, so it stays hidden. With two groups, only FollowerVisible[0] can be true. All
            // four are hidden when this unit is itself a follower.
            FollowerVisible[0].Value = !Parameter.UnitStatus.IsFollower && GraphFollower1.Value != null;
            FollowerVisible[1].Value = !Parameter.UnitStatus.IsFollower && GraphFollower2.Value != null;
            FollowerVisible[2].Value = !Parameter.UnitStatus.IsFollower && GraphFollower3.Value != null;
            FollowerVisible[3].Value = !Parameter.UnitStatus.IsFollower && GraphFollower4.Value != null;
        }

        /// <summary>
        /// Runs only once per mouse press: it clears canCheck, and only PreviewMouseDownItem sets
        /// it again.
        /// </summary>
        public void CheckItem(GraphOutdoor selectedItem)
        {
            if (!canCheck) return;
            if (selectedItem == null) return;
            // When nine items are checked, an item that is already checked still gets through, but
            // a new one is refused.
            if (GetCheckItems().Length >= outdoorMaxCount && !selectedItem.Check) return;
            Model.ItemChecked(selectedItem);
            ChangeControlEnabled();
            canCheck = false;
            // All selections are cleared after a check so that no item stays selected in any
            // group.
            SelectedItem.Value = null;
            SelectedItemFollower1.Value = null;
            SelectedItemFollower2.Value = null;
            SelectedItemFollower3.Value = null;
            SelectedItemFollower4.Value = null;
        }

        /// <summary>
        /// A mouse press is the only event that re-arms checking.
        /// </summary>
        public void PreviewMouseDownItem()
        {
            SelectedItem.Value = null;
            SelectedItemFollower1.Value = null;
            SelectedItemFollower2.Value = null;
            SelectedItemFollower3.Value = null;
            SelectedItemFollower4.Value = null;
            canCheck = true;
        }

        /// <summary>
        /// A key press disarms checking, so keyboard selection changes check nothing.
        /// </summary>
        public void PreviewKeyDown()
        {
            canCheck = false;
        }
        /// <summary>
        /// Group n is enabled only when OutdoorCount exceeds n and outdoor n is connected. With
        /// OutdoorCount 3, Follower3 and Follower4 are false without calling GetOutdoorConnect. OK
        /// needs at least one checked item.
        /// </summary>
        public void ChangeControlEnabled()
        {
            HeaderIsEnable.Value = Parameter.UnitStatus.OutdoorCount >= 1 && Parameter.UnitStatus.GetOutdoorConnect(0);
            Follower1IsEnable.Value = Parameter.UnitStatus.OutdoorCount >= 2 && Parameter.UnitStatus.GetOutdoorConnect(1);
            Follower2IsEnable.Value = Parameter.UnitStatus.OutdoorCount >= 3 && Parameter.UnitStatus.GetOutdoorConnect(2);
            Follower3IsEnable.Value = Parameter.UnitStatus.OutdoorCount >= 4 && Parameter.UnitStatus.GetOutdoorConnect(3);
            Follower4IsEnable.Value = Parameter.UnitStatus.OutdoorCount >= 5 && Parameter.UnitStatus.GetOutdoorConnect(4);
            HeaderText.Value = Parameter.UnitStatus.IsFollower ? textFollower : textHeader;
            OKButtonIsEnable.Value = GetCheckItems().Length > 0;
        }

        public void OKAction()
        {
            Response = true;
        }

        /// <summary>
        /// Collects the checked items from every group and sorts them by CheckCount. OrderBy is
        /// stable, so items with equal counts keep their group order.
        /// </summary>
        private GraphOutdoor[] GetCheckItems()
        {
            List<GraphOutdoor> graphItems = new List<GraphOutdoor>();

            Model.GraphOutdoors.Iterate(x => 
            {
                graphItems.AddRange(x.Value.Where(y => y.Check));
            });
            return graphItems.OrderBy(x => x.CheckCount).ToArray();
        }
    }
}
