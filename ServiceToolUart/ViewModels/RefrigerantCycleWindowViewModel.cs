/*
 * Drives the refrigerant-cycle diagram. It mirrors images, layout designs and unit indications
 * from a RefrigerantCycleModel built over the shared IParameter, and redraws them when the record
 * number changes while the analyze tab is open. Clicks on the indoor grid or the outdoor column
 * become selected unit orders stored in IParameter. Initialize must complete before DrawValue,
 * ChangeDraw, the click handlers or DebugClick run, because they use CycleModel and the indication
 * lists it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Livet;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using ServiceToolUart.Models;
using Unity;
using static ServiceToolUart.Properties.Resources;

#nullable disable

namespace ServiceToolUart.ViewModels
{
    public class RefrigerantCycleWindowViewModel : ViewModel
    {
        /// <summary>
        /// Makes the first Initialize call do nothing except clear this flag, so setup and drawing
        /// start on the second call.
        /// </summary>
        private bool IsContentReload = true;
        /// <summary>
        /// True while the indication layer is shown and false while the design layer is shown;
        /// ChangeDraw flips it.
        /// </summary>
        private bool dataView = true;
        /// <summary>
        /// Default indoor cell size, replaced by the model's values on the first full Initialize;
        /// one column is a fifth of the width, so 730 / 5 = 146.
        /// </summary>
        private int IndoorHeight = 147, IndoorWidth = 730;
        private const int IndoorColumnCount = 5, IndoorMarginTop = 12, IndoorMarginLeft = 17;
        private const int OutdoorMarginTop = 19, OutdoorHeight = 400;
        private readonly int MaximumOutdoorCount = 5;
        private int MaximumIndoorCount = 128; // コントローラーからの指定も無く、ユニットアドレスの上限=ユニット号機の上限となっている
        [Dependency]
        public IParameter Parameter { get; set; }
        public RefrigerantCycleModel CycleModel { get; set; }
        public ReactivePropertySlim<LayoutImageModel[]> OutdoorImages { get; set; } = new([]);
        public ReactivePropertySlim<LayoutImageModel[]> IndoorImages { get; set; } = new([]);
        public ReactivePropertySlim<LayoutImageModel[]> OtherImages { get; set; } = new([]);
        public ReactivePropertySlim<LayoutDesignModel[]> SystemOutdoorDesigns { get; set; } = new([]);
        public ReactivePropertySlim<LayoutDesignModel[]> SystemIndoorDesigns { get; set; } = new([]);
        public ReactivePropertySlim<Visibility> DrawDesign { get; set; } = new(Visibility.Collapsed);
        public ReactivePropertySlim<Visibility> DrawIndication { get; set; } = new(Visibility.Visible);
        public SelectFocusModel IndoorFocus { get; set; } = new SelectFocusModel(0, 0, 147, 146);
        public SelectFocusModel OutdoorFocus { get; set; } = new SelectFocusModel(0, 0, 400, 250);
        public ReactiveProperty<DiagramSystemIndication[]> OutdoorIndicationList { get; set; }
        public ReactiveProperty<DiagramSystemIndication[]> IndoorIndicationList { get; set; }
        /// <summary>
        /// Recomputed on every read, which is why DrawValue raises its change. Slots past
        /// OutdoorCount collapse, connected slots are Hidden and unconnected ones Visible. With two
        /// units where only the first is connected, the result is Hidden, Visible, then three
        /// Collapsed.
        /// </summary>
        public IEnumerable<Visibility> IsEnablePanelsVisibility => Enumerable.Range(0, MaximumOutdoorCount).Select((x, i) =>
            {
                return i + 1 > Parameter.UnitStatus.OutdoorCount ? Visibility.Collapsed
                    : Parameter.UnitStatus.GetOutdoorConnect(i) ? Visibility.Hidden : Visibility.Visible;
            });
        public ReactivePropertySlim<Visibility> IsDebug { get; set; } = new(Visibility.Collapsed);
        /// <summary>
        /// Each read builds a new read-only wrapper over Parameter.RecordNo and registers it for
        /// disposal with this view model.
        /// </summary>
        public ReadOnlyReactivePropertySlim<int> RecordNo => Parameter.RecordNo.ToReadOnlyReactivePropertySlim().AddTo(CompositeDisposable);

        public RefrigerantCycleWindowViewModel() { }

        public void Initialize()
        {
            if (IsContentReload)
            {
                IsContentReload = false;
                return;
            }
            // Subscriptions and the model are created once; later calls only redraw and restore
            // focus. The model comes first: the subscription draws the current record at once.
            if (CycleModel is null)
            {
                CycleModel ??= new(Parameter);
                RecordNo.Subscribe(_ =>
                {
                    if (Parameter.CurrentTabPage is TabPageIndex.AnalyzeTab) DrawValue();
                }).AddTo(CompositeDisposable);

                OutdoorIndicationList = CycleModel.OutdoorIndications.ToReactiveProperty();
                IndoorIndicationList = CycleModel.IndoorIndications.ToReactiveProperty();

                // Focus placement and click hit-testing both use the model's cell size, so they
                // line up with the drawn layout.
                IndoorHeight = CycleModel.IndoorHeight;
                IndoorWidth = CycleModel.IndoorWidth;
                IndoorFocus.Height.Value = IndoorHeight;
                IndoorFocus.Width.Value = IndoorWidth / IndoorColumnCount; // 最大列数（5列を超えることはない）で固定

                OutdoorImages.Value = CycleModel.OutdoorImages.Value;
                OtherImages.Value = CycleModel.OtherImages.Value;
                SystemOutdoorDesigns.Value = CycleModel.SystemOutdoorDesigns.Value;

                IndoorImages.Value = CycleModel.IndoorImages.Value;
                SystemIndoorDesigns.Value = CycleModel.SystemIndoorDesigns.Value;
            }
            DrawValue();
            // Orders are 1-based and fill rows of five. With default sizes, order 7 is index 6,
            // which is column 1 and row 1, giving margins of 163 left and 159 top.
            if (Parameter.SelectedIndoorOrder.Value > 0)
            {
                int targetIndex = Parameter.SelectedIndoorOrder.Value - 1;
                int targetX = targetIndex % IndoorColumnCount, targetY = targetIndex / IndoorColumnCount;
                IndoorFocus.Margin.Value = new(targetX * (IndoorWidth / IndoorColumnCount) + IndoorMarginLeft, targetY * IndoorHeight + IndoorMarginTop, 0, 0);
                IndoorFocus.Visibility.Value = Visibility.Visible;
            }
            if (Parameter.SelectedOutdoorOrder.Value > 0)
            {
                int targetIndex = Parameter.SelectedOutdoorOrder.Value - 1;
                OutdoorFocus.Margin.Value = new(0, targetIndex * OutdoorHeight + OutdoorMarginTop, 0, 0);
                OutdoorFocus.Visibility.Value = Visibility.Visible;
            }
        }

        /// <summary>
        /// Recomputes the analysis values, then the indications and layout visibility, then raises
        /// change notices for both indication lists and the panel visibility before restarting the
        /// animation.
        /// </summary>
        public void DrawValue()
        {
            try
            {
                Parameter.SetAnalyze();
                CycleModel.SetIndication();
                CycleModel.SetLayoutVisible();
                MaximumIndoorCount = CycleModel.MaximumIndoorCount;
                RaisePropertyChanged(nameof(OutdoorIndicationList));
                RaisePropertyChanged(nameof(IndoorIndicationList));
                RaisePropertyChanged(nameof(IsEnablePanelsVisibility));
                CycleModel.DrawAnimation();
            }
            catch (FormatException e)
            {
                // A FormatException is shown only once status values exist, while any other
                // exception is always shown.
                if (Parameter.HasStatusValue)
                    this.RaiseExceptionMessage(e, nameof(InformationMessage));
            }
            catch (Exception e)
            {
                this.RaiseExceptionMessage(e, nameof(InformationMessage));
            }
        }

        /// <summary>
        /// Keeps DrawDesign and DrawIndication opposite to each other, then has the model lay out
        /// and redraw for the new mode.
        /// </summary>
        public void ChangeDraw()
        {
            dataView = !dataView;
            DrawDesign.Value = dataView ? Visibility.Collapsed : Visibility.Visible;
            DrawIndication.Value = dataView ? Visibility.Visible : Visibility.Collapsed;
            CycleModel.SetLayoutVisible();
            try { CycleModel.DrawAnimation(); }
            catch (Exception e) { this.RaiseExceptionMessage(e, nameof(InformationMessage)); }
        }

        /// <summary>ウインドウ画像の屋内回路部クリック時</summary>
        public void IndoorClick(object e)
        {
            var p = Mouse.GetPosition((IInputElement)e);
            if (p.X < 20) return;

            // Hit-testing uses raw coordinates without the focus margins. A click at (300, 200)
            // with default sizes lands in column 2, row 1, which gives target 7 and order 8.
            int y = (int)(p.Y / IndoorHeight),
                x = (int)(p.X / (IndoorWidth / IndoorColumnCount));
            int target = x + IndoorColumnCount * y, selectOrder = target + 1;
            if (MaximumIndoorCount <= target) return; // 範囲外への選択は不可
            Parameter.SelectedIndoorOrder.Value = selectOrder;
            IndoorFocus.Visibility.Value = Visibility.Visible;
            IndoorFocus.Margin.Value = new(x * (IndoorWidth / IndoorColumnCount) + IndoorMarginLeft, y * IndoorHeight + IndoorMarginTop, 0, 0);
        }

        /// <summary>ウインドウ画像の屋外回路部クリック時</summary>
        public void OutdoorClick(object e)
        {
            var p = Mouse.GetPosition((IInputElement)e);
            // The cast applies to the difference before the integer division, so a click at Y =
            // 450 gives 431 / 400 = 1, which is order 2.
            int target = (int)(p.Y - OutdoorMarginTop) / OutdoorHeight, selectOrder = target + 1;
            if (MaximumOutdoorCount <= target) return; // 範囲外への選択は不可
            // The unit must be shown (Visibility.Visible) and must be connected, in both forms,
            // before it can be selected.
            if (OutdoorIndicationList.Value.Any(x => x.Visibility.Value == Visibility.Visible && x.Indication.Order == selectOrder) is false) return;
            if (Parameter.UnitStatus.Outdoors[target].Connect is false) return;
            if (!Parameter.UnitStatus.GetOutdoorConnect(target)) return;
            Parameter.SelectedOutdoorOrder.Value = selectOrder;
            OutdoorFocus.Visibility.Value = Visibility.Visible;
            OutdoorFocus.Margin.Value = new(0, target * OutdoorHeight + OutdoorMarginTop, 0, 0);
        }

        /// <summary>
        /// Shows the design layer, leaves the indication layer as the current mode sets it and
        /// leaves dataView unchanged, then has the model draw its debug view for that mode.
        /// </summary>
        public void DebugClick()
        {
            DrawDesign.Value = Visibility.Visible;
            DrawIndication.Value = dataView ? Visibility.Visible : Visibility.Collapsed;
            CycleModel.DebugView(dataView);
        }

        /// <summary>
        /// CycleModel is null until the first full Initialize. Only the focus frames are hidden
        /// here; the selected orders stay in IParameter, so the next Initialize puts the frames
        /// back.
        /// </summary>
        public void DisposeRotate()
        {
            CycleModel?.DisposeRotate();
            IndoorFocus.Visibility.Value = Visibility.Collapsed;
            OutdoorFocus.Visibility.Value = Visibility.Collapsed;
        }
    }
}
