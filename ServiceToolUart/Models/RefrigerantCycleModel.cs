/*
 * Builds and drives the refrigerant cycle diagram. The constructor picks the Cycle indications and
 * the cycle layout images and designs, and hands them to a SystemDiagramModel. It then exposes
 * filtered outdoor, indoor and other views of them, and works out the indoor grid geometry from
 * the indoor image. SetIndication refreshes value texts and motion for each connected unit.
 * SetLayoutVisible hides the indoor designs of disconnected units, and the animation calls are
 * passed on to the diagram model.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using Reactive.Bindings;
using Livet;

using ServiceToolUart.Common.Utils;
using ServiceToolUart.Extensions;
using ServiceToolUart.ViewModels;
using ServiceToolUart.Entity;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;

namespace ServiceToolUart.Models;
public class RefrigerantCycleModel : NotificationObject
{
    #region Property
    public IParameter Parameter { get; set; }
    private SystemDiagramModel baseModel { get; set; }

    public ReadOnlyReactivePropertySlim<LayoutImageModel[]> OutdoorImages { get; }
    public ReadOnlyReactivePropertySlim<LayoutImageModel[]> IndoorImages { get; }
    public ReadOnlyReactivePropertySlim<LayoutImageModel[]> OtherImages { get; }

    public ReadOnlyReactivePropertySlim<LayoutDesignModel[]> SystemOutdoorDesigns { get; }
    public ReadOnlyReactivePropertySlim<LayoutDesignModel[]> SystemIndoorDesigns { get; }

    public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> OutdoorIndications { get; }
    public ReadOnlyReactivePropertySlim<DiagramSystemIndication[]> IndoorIndications { get; }

    private DiagramSystemIndication[] SystemIndications;
    /// <summary>
    /// Only indications that have an animation and whose title starts with outdoor or indoor.
    /// DrawAnimation chooses its targets from these.
    /// </summary>
    private DiagramSystemIndication[] HasAnimationIndications;
    private const int IndoorColumnCount = 5;
    private int IndoorColumnWidth;
    private int IndoorRowCount = 26;
    public int IndoorHeight = 147;
    public int IndoorWidth = 730;
    public readonly int MaximumIndoorCount = 128;

    public ReactivePropertySlim<Visibility> DrawDesign { get; set; } = new ReactivePropertySlim<Visibility>(Visibility.Collapsed);
    public ReactivePropertySlim<Visibility> DrawIndication { get; set; } = new ReactivePropertySlim<Visibility>(Visibility.Visible);
    #endregion

    public RefrigerantCycleModel(IParameter parameter)
    {
        Parameter = parameter;
        // The field is always null here, so each instance creates its own diagram model.
        baseModel ??= new SystemDiagramModel(parameter);
        SystemIndications = Parameter.Indications.GetEntityByName("Cycle").Items
                                    .Select(x => new DiagramSystemIndication(x)).ToArray();
        HasAnimationIndications = SystemIndications.Where(x => !string.IsNullOrEmpty(x.Indication.Animation) && (x.Indication.Title.IsKeyStart("outdoor") || x.Indication.Title.IsKeyStart("indoor"))).ToArray();

        baseModel.IndoorIndication.Value = SystemIndications
                    .Where(x => x.Indication.Title.IsKeyStart("Indoor")).ToArray();
        baseModel.OutdoorIndication.Value = SystemIndications
                    .Where(x => x.Indication.Title.IsKeyStart("Outdoor")).ToArray();

        var layout = baseModel.Layouts;
        var images = new List<LayoutImageModel>();
        var designs = new List<LayoutDesignModel>();

        /* 冷媒系統図の表示に必要なUIデータを生成 */
        layout.Images.Iterate(x =>
        {
            // The image path is resolved to an application file path in the layout entity itself.
            // Visibility uses the outdoor slot: with a maximum outdoor count of 3, slots 1 to 3
            // show and slots 4 and 5 are hidden.
            if (x.Type.IsKeyword("Cycle"))
            {
                x.Path = AppUtils.GetAppFilePath(x.Path);
                var Item = new LayoutImageModel(x);
                Item.SetVisible(baseModel.MaximumOutdoorCount >= Item.CycleOutdoorOrder);
                images.Add(Item);
            }
        });

        layout.Designs.Iterate(x =>
        {
            if (x.Group.IsKeyword("cycle"))
            {
                var Item = new LayoutDesignModel(x);
                Item.SetVisible(baseModel.MaximumOutdoorCount >= Item.CycleOutdoorOrder);
                designs.Add(Item);
            }
        });

        // Images must be registered before the views below are built. Those views are projections
        // of the diagram model's image list and are recomputed whenever that list publishes a new
        // value.
        baseModel.SetSystemImages(images);

        OutdoorImages = baseModel.SystemImages
                                        .Select(x => x.Where(y => y.Key.IsKeyStart("cycle_header") || y.Key.IsKeyStart("cycle_follower")).ToArray())
                                        .ToReadOnlyReactivePropertySlim();
        
        IndoorImages = baseModel.SystemImages
                                        .Select(x => x.Where(y => y.Key.IsKeyStart("cycle_indoor") || y.Key.IsKeyStart("cycle_indoor_fan0")).ToArray())
                                        .ToReadOnlyReactivePropertySlim();

        // Takes every image not matched by the outdoor or indoor prefixes used above.
        OtherImages = baseModel.SystemImages
                                        .Select(x => x.Where(y => !y.Key.IsKeyStart("cycle_indoor")
                                                    && !y.Key.IsKeyStart("cycle_header")
                                                    && !y.Key.IsKeyStart("cycle_follower")).ToArray())
                                        .ToReadOnlyReactivePropertySlim();

        baseModel.SetSystemDesigns(designs);
        SystemOutdoorDesigns = baseModel.SystemDesigns
                                        .Select(x => x.Where(y => y.Key.IsKeyStart("outdoor")
                                                        || y.Key.IsKeyStart("cycle_header")
                                                        || y.Key.IsKeyStart("cycle_follower")).ToArray())
                                        .ToReadOnlyReactivePropertySlim();

        SystemIndoorDesigns = baseModel.SystemDesigns
                                        .Select(x => x.Where(y => y.Key.IsKeyStart("indoor")).ToArray())
                                        .ToReadOnlyReactivePropertySlim();

        OutdoorIndications = baseModel.OutdoorIndication
                                        .ToReadOnlyReactivePropertySlim();
        IndoorIndications = baseModel.IndoorIndication
                                        .ToReadOnlyReactivePropertySlim();

        // Indoor units sit five per row, so a count of 128 gives 128 / 5 = 25, plus 1, for 26
        // rows. The layout must contain an image keyed cycle_indoor, or FirstOrDefault returns
        // null and construction throws. That image's height divided by the row count gives the row
        // height (3822 / 26 = 147). Its width divided by five gives the column width (730 / 5 =
        // 146).
        MaximumIndoorCount = baseModel.MaximumIndoorCount;
        IndoorRowCount = MaximumIndoorCount / IndoorColumnCount + 1;
        var graph = IndoorImages.Value.FirstOrDefault(x => x.Key.IsKeyword("cycle_indoor")).ImageEntity.Bounds;
        IndoorHeight = graph.Height / IndoorRowCount;
        IndoorWidth = graph.Width;
        IndoorColumnWidth = IndoorWidth / IndoorColumnCount;
    }

    public void SetIndication()
    {
        // An outdoor unit counts as connected if its own flag or GetOutdoorConnect for its index
        // is set. Each indication's Order is a 1-based unit number used to index these arrays, so
        // an Order outside 1 to the unit count throws.
        var outdoorConect = Parameter.UnitStatus.Outdoors.Select((x, i) => x.Connect || Parameter.UnitStatus.GetOutdoorConnect(i)).ToArray();
        var indoorConect = Parameter.UnitStatus.Indoors.Select(x => x.Connect.Value).ToArray();

        /* OutdoorIndication設定 */
        baseModel.OutdoorIndication.Value.Iterate(x =>
        {
            var indication = x.Indication;
            bool drawAnimation = true;
            // For a connected unit, the analyzer value is formatted with the current culture.
            // Motion is rebuilt only when the text changes; otherwise the existing MotionEntities
            // are kept. A disconnected unit gets empty text, and its motion is rebuilt from that
            // empty text on every call.
            if (outdoorConect[x.Indication.Order - 1])
            {
                string value = string.Format(null, indication.CompositedFormat, Parameter.Analyzer.Analyze(indication.Address, indication.Type, indication.SubParameter));
                drawAnimation = !x.ValueText.Value.IsKeyword(value);
                x.UpdateValueText(value);
            }
            else
            {
                x.UpdateValueText(string.Empty);
            }

            if (drawAnimation && !string.IsNullOrEmpty(indication.Animation))
            {
                x.MotionEntities = Parameter.Animation.GetMotionCollection(indication.Animation, x.ValueText.Value);
            }
            x.SetVisible();
        });

        /* IndoorIndication設定 */
        baseModel.IndoorIndication.Value.Iterate(x =>
        {
            var indication = x.Indication;
            bool drawAnimation = true;
            // Same rules as the outdoor loop, using the indoor connection flags.
            if (indoorConect[x.Indication.Order - 1])
            {
                string value = string.Format(null, indication.CompositedFormat, Parameter.Analyzer.Analyze(indication.Address, indication.Type, indication.SubParameter));
                drawAnimation = !x.ValueText.Value.IsKeyword(value);
                x.UpdateValueText(value);
            }
            else
            {
                x.UpdateValueText(string.Empty);
            }
            if (drawAnimation && !string.IsNullOrEmpty(indication.Animation))
            {
                x.MotionEntities = Parameter.Animation.GetMotionCollection(indication.Animation, x.ValueText.Value);
            }
            x.SetVisible();
        });

    }

    /// <summary>
    /// Only animated indications that are visible right now are passed on. The filter is lazy and
    /// runs when the diagram model enumerates it.
    /// </summary>
    public void DrawAnimation()
    {
        var drawTargets = HasAnimationIndications.Where(x => x.Visibility.Value == Visibility.Visible);
        baseModel.DrawAnimation(drawTargets);
    }

    public void DisposeRotate()
    {
        baseModel.DisposeRotate();
    }

    /// <summary>
    /// Ignores connection state. Every indication whose Order is within the maximum outdoor count
    /// gets a freshly formatted value, and new motion if animated, before the set goes to the
    /// diagram model's debug view.
    /// </summary>
    public void DebugView(bool view)
    {
        var data = SystemIndications.Where(x => baseModel.MaximumOutdoorCount >= x.Indication.Order)
                                    .Select(x =>
                                    {
                                        var indication = x.Indication;
                                        x.UpdateValueText(string.Format(null, indication.CompositedFormat, Parameter.Analyzer.Analyze(indication.Address, indication.Type, indication.SubParameter)));
                                        if (!string.IsNullOrEmpty(indication.Animation))
                                        {
                                            x.MotionEntities = Parameter.Animation.GetMotionCollection(indication.Animation, x.ValueText.Value);
                                        }
                                        return x;
                                    })
                                    .ToArray();
        
        baseModel.DebugView(data);
    }

    public void SetLayoutVisible()
    {
        var indoorConect = Parameter.UnitStatus.Indoors.Select(x => x.Connect.Value).ToArray();
        // Each indoor design is shown only when the indoor unit at its grid position is connected.
        SystemIndoorDesigns.Value.Iterate(x =>
        {
            x.SetVisible(indoorConect[GetLayoutOrder(x) - 1]);
        });
    }

    #region Pipebyte
    /// <summary>
    /// Turns a design's pixel location into a 1-based unit number, counted row by row with five per
    /// row. With a column width of 146 and a row height of 147, location (300, 150) is column 2,
    /// row 1, which gives 2 + 1 * 5 + 1 = 8.
    /// </summary>
    public int GetLayoutOrder(LayoutDesignModel layout)
    {
        var columnNo = GetColumnNo(layout.Location.X);
        var rowNo = GetRowNo(layout.Location.Y);

        return (columnNo + rowNo * IndoorColumnCount) + 1;
    }

    /// <summary>
    /// Integer division, so any pixel inside a cell maps to that cell.
    /// </summary>
    public int GetColumnNo(int position) => position / IndoorColumnWidth;
    public int GetRowNo(int position) => position / IndoorHeight;

    #endregion
}
