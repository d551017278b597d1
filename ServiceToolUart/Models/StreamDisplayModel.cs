/*
 * Drives the system-data diagram view on top of a SystemDiagramModel built from the same
 * parameter. The constructor loads the "SystemData" indications, registers the matching layout
 * images and designs with that diagram model, and exposes its reactive properties read-only. The
 * Change*Order methods pick the indications for the current outdoor number and indoor scroll
 * position, refresh their visibility, value text and motions, and assign the results to the
 * diagram model, which the read-only views then reflect. DrawAnimation and DebugView hand a
 * filtered subset of the same indications back to the diagram model.
 */
using Livet;
using Reactive.Bindings;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;
using System.Drawing;

namespace ServiceToolUart.Models
{
    public class StreamDisplayModel : NotificationObject
    {
        /// <summary>
        /// システム画像の表示項目
        /// </summary>
        DiagramSystemIndication[] SystemIndications { get; set; }

        /// <summary>
        /// アプリケーション機器情報
        /// </summary>
        public IParameter Parameter { get; set; }

        /// <summary>
        /// システム図共通処理
        /// </summary>
        SystemDiagramModel baseModel { get; set; }

        /// <summary>ユニットの表示位置を取得</summary>
        public ReadOnlyReactivePropertySlim<LayoutImageModel[]> SystemImages { get; }

        /// <summary>ユニットの表示位置を取得</summary>
        public ReadOnlyReactivePropertySlim<LayoutDesignModel[]> SystemDesigns { get; }

        /// <summary>室外機数量表示項目</summary>
        public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> OutdoorIndication { get; }

        /// <summary>室内機数量表示項目</summary>
        public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> IndoorIndication { get; }

        /// <summary>強制運転表示項目</summary>
        public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> ManualIndication { get; }

        /// <summary>その他表示項目</summary>
        public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> OtherIndication { get; }

        /// <summary>室内機スクロールバー最小値</summary>
        public readonly double IndoorHScrollBarMinimum = 1d;

        /// <summary>室内機スクロールバー最大値</summary>
        public double IndoorHScrollBarMaximum { get; set; } = 48d;

        /// <summary>室内機スクロールバー値</summary>
        public double IndoorHScrollBarValue { get; set; } = 1d;

        /// <summary>
        /// This is the one-based outdoor unit number whose indications are shown; GetManualValue
        /// also returns it for "outdoorno".
        /// </summary>
        public int OutdoorOrder { get; set; } = 1;

        public StreamDisplayModel(IParameter parameter)
        {
            // The diagram model is always null at this point, so a new one is created here from
            // the same parameter.
            baseModel ??= new SystemDiagramModel(parameter);
            Parameter = parameter;

            // Every item of the "SystemData" indication entity is wrapped once, and all later
            // filtering works on this fixed array.
            SystemIndications = Parameter.Indications.GetEntityByName("SystemData").Items
                .Select(x => new DiagramSystemIndication(x)).ToArray();

            var layout = baseModel.Layouts;

            baseModel.SetSystemImages(layout.Images
                .Where(x => x.Type.IsKeyword("SystemData")).Select(x =>
                {
                    // The layout entry's Path is rewritten in place to an application file path
                    // before it is wrapped.
                    x.Path = AppUtils.GetAppFilePath(x.Path);
                    return new LayoutImageModel(x);
                }));

            baseModel.SetSystemDesigns(layout.Designs
                .Where(x => x.Group.IsKeyword("SystemData")).Select(x => new LayoutDesignModel(x)));

            // These read-only views follow the diagram model's properties, so assigning those
            // properties later, as the Change*Order methods do, updates them.
            SystemImages = baseModel.SystemImages.ToReadOnlyReactivePropertySlim();
            SystemDesigns = baseModel.SystemDesigns.ToReadOnlyReactivePropertySlim();

            OutdoorIndication = baseModel.OutdoorIndication.ToReadOnlyReactivePropertySlim();
            IndoorIndication = baseModel.IndoorIndication.ToReadOnlyReactivePropertySlim();
            ManualIndication = baseModel.ManualIndication.ToReadOnlyReactivePropertySlim();
            OtherIndication = baseModel.OtherIndication.ToReadOnlyReactivePropertySlim();

            // This replaces the initial maximum of 48 with the diagram model's indoor count.
            IndoorHScrollBarMaximum = baseModel.MaximumIndoorCount;
        }

        /// <summary>
        /// 運転状態表示のアニメーションの変更
        /// </summary>
        public void DrawAnimation()
        {
            // Only indications with an animation are kept: outdoor ones at the current
            // OutdoorOrder that have a point or are visible, indoor ones at the current scroll
            // value, and every indication with neither prefix, manual ones included.
            var animations = SystemIndications
                .Where(x =>
                {
                    IndicationItem indication = x.Indication;
                    if (!string.IsNullOrEmpty(indication.Animation))
                    {
                        // Point.Empty is (0, 0); an outdoor item with no point passes only while
                        // it is visible.
                        if ((indication.Title.IsKeyStart("outdoor") && indication.Order == OutdoorOrder && (indication.Point != Point.Empty || x.Visibility.Value == System.Windows.Visibility.Visible))
                            || (indication.Title.IsKeyStart("indoor") && indication.Order == IndoorHScrollBarValue)
                            || (!indication.Title.IsKeyStart("outdoor") && !indication.Title.IsKeyStart("indoor")))
                        {
                            return true;
                        }
                    }
                    return false;
                });

            baseModel.DrawAnimation(animations);
        }

        #region 室内機・室外機の表示項目の接続有りの表示制御

        /// <summary>
        /// システム図情報の表示項目情報を変更する
        /// </summary>
        public void SetSystemIndication()
        {
            // The scroll value is truncated to an int, so 3.7 selects indoor order 3.
            ChangeOutdoorOrder(OutdoorOrder);
            ChangeIndoorOrder((int)IndoorHScrollBarValue);
            ChangeOtherOrder();
        }

        /// <summary>
        /// 室外機の表示制御を有効に
        /// </summary>
        /// <param name="order"></param>
        public void ChangeOutdoorOrder(int order)
        {
            // ChangeSystemIndication updates each item in place and returns it, and assigning the
            // new array here pushes it to OutdoorIndication.
            baseModel.OutdoorIndication.Value = SystemIndications
                .Where(x => x.Indication.Title.IsKeyStart("outdoor") &&
                            x.Indication.Order == order)
                .Select(x => ChangeSystemIndication(x))
                .ToArray();
        }

        /// <summary>
        /// 室内機の表示制御を有効に
        /// </summary>
        /// <param name="order"></param>
        public void ChangeIndoorOrder(int order)
        {
            baseModel.IndoorIndication.Value = SystemIndications
                .Where(x => x.Indication.Title.IsKeyStart("indoor") &&
                            x.Indication.Order == order)
                .Select(x => ChangeSystemIndication(x))
                .ToArray();
        }

        /// <summary>
        /// その他の表示制御を有効に
        /// </summary>
        public void ChangeOtherOrder()
        {
            // "Other" excludes the outdoor, indoor and manual prefixes; manual items get their own
            // group below.
            baseModel.OtherIndication.Value = SystemIndications
                .Where(x => !x.Indication.Title.IsKeyStart("outdoor") &&
                            !x.Indication.Title.IsKeyStart("indoor") &&
                            !x.Indication.Title.IsKeyStart("manual"))
                .Select(x => ChangeSystemIndication(x))
                .ToArray();

            baseModel.ManualIndication.Value = SystemIndications
                .Where(x => x.Indication.Title.IsKeyStart("manual"))
                .Select(x => ChangeSystemIndication(x))
                .ToArray();
        }
        #endregion

        #region 画像のアニメーションの有効・無効

        /// <summary>
        /// 回転ポインタの無効
        /// </summary>
        public void DisposeRotate() => baseModel.DisposeRotate();
        #endregion

        /// <summary>デバッグ情報を追加する
        /// 
        /// アニメーションと値の表示に制限する
        /// </summary>
        public void DebugView()
        {
            // This uses the DrawAnimation filter without the point or visibility test on outdoor
            // items, and builds the array before it is passed on.
            var diagram = SystemIndications.Where(x =>
            {
                if (!string.IsNullOrEmpty(x.Indication.Animation))
                {
                    if ((x.Indication.Title.IsKeyStart("outdoor") && x.Indication.Order == OutdoorOrder)
                        || (x.Indication.Title.IsKeyStart("indoor") && x.Indication.Order == IndoorHScrollBarValue)
                        || (!x.Indication.Title.IsKeyStart("outdoor") && !x.Indication.Title.IsKeyStart("indoor")))
                    {
                        return true;
                    }
                }
                return false;
            }).ToArray();

            baseModel.DebugView(diagram);
        }

        /// <summary>
        /// 強制運転の制御値を取得
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetManualValue(string name)
        {
            // For "indoorno", the scroll value is a one-based position among connected indoor
            // units. For example, with three connected units, a value of 2 returns the second
            // unit's No, while a value of 4, or no connected units, returns -1.
            if (name.IsKeyword("indoorno"))
            {
                var indoors = Parameter.UnitStatus.GetConnectedIndoors();
                if (indoors.Count <= 0) { return -1; }
                if (indoors.Count < IndoorHScrollBarValue) { return -1; }
                return indoors[(int)IndoorHScrollBarValue - 1].No;
            }
            else if (name.IsKeyword("outdoorno"))
            {
                return OutdoorOrder;
            }

            // Names other than the two keywords yield 0.
            return 0;
        }

        /// <summary>
        /// 隠れモード表示用のモードを変更する
        /// </summary>
        /// <param name="hiddenMode"></param>
        public void SetHiddenMode(bool hiddenMode)
        {
            // Every indication gets the same permission flag.
            SystemIndications.Iterate(x => x.Permission = hiddenMode);
        }

        /// <summary>
        /// システム図上で変動する状態を更新する
        /// </summary>
        /// <param name="diagram"></param>
        /// <returns></returns>
        private DiagramSystemIndication ChangeSystemIndication(DiagramSystemIndication diagram)
        {
            var title = diagram.Indication.Title;
            var indication = diagram.Indication;

            // Only titles exactly equal to "indoor" or "outdoor" have their visibility tied to the
            // connection state of unit Order-1, because Order is one-based.
            if (title.IsKeyword("indoor"))
            {
                diagram.SetVisible(Parameter.UnitStatus.Indoors[indication.Order - 1].Connect.Value);
            }
            else if (title.IsKeyword("outdoor"))
            {
                diagram.SetVisible(Parameter.UnitStatus.Outdoors[indication.Order - 1].Connect);
            }

            // Manual items format a GetManualValue result, and all others format the analyzer's
            // decoded value at the indication's address, each with the indication's composite
            // format.
            diagram.UpdateValueText(title.IsKeyStart("manual") ?
                    $"{string.Format(null, indication.CompositedFormat, GetManualValue(indication.Name))}" :
                    $"{string.Format(null, indication.CompositedFormat, Parameter.Analyzer.Analyze(indication.Address, indication.Type, indication.SubParameter))}");

            if (!string.IsNullOrEmpty(indication.Animation))
            {
                // Motions are chosen from the value text set just above, so the text has to be
                // updated first.
                diagram.MotionEntities = Parameter.Animation.GetMotionCollection(indication.Animation, diagram.ValueText.Value);
            }
            return diagram;
        }
    }
}
