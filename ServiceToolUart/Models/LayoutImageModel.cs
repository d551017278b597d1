/*
 * Wraps one layout image entry as bindable state for a diagram view: position, visibility, path
 * and rotation. Margin, Visibility and ImagePath each build a fresh one-value property from the
 * entity on every read, so the view only sees a change after a property-changed notification makes
 * it read again. The Set methods update the entity and queue the changed property names, and
 * nothing is raised until RaiseUpdatePropetiesChanged runs, so callers make their changes and then
 * flush once.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Media3D;
using Livet;
using Livet.Messaging;
using Livet.Messaging.IO;
using Livet.EventListeners;
using Livet.Messaging.Windows;

using ServiceToolUart.Models;
using ServiceToolUart.ViewModels;
using Reactive.Bindings;
using ServiceToolUart.Extensions;
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Models;

public sealed class LayoutImageModel : NotificationObject, IMotionActionModel
{
    public string Key => ImageEntity?.Key;

    public ImageEntity ImageEntity { get; }
    public ReadOnlyReactiveProperty<Thickness> Margin => Observable.Return(_margin).ToReadOnlyReactiveProperty();
    public ReadOnlyReactiveProperty<Visibility> Visibility => Observable.Return(ImageEntity.Visible.GetValueOrDefault(true) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed).ToReadOnlyReactiveProperty();
    public ReadOnlyReactiveProperty<string> ImagePath => Observable.Return(ImageEntity.Path).ToReadOnlyReactiveProperty();
    public ReactivePropertySlim<double> Angle { get; }

    /// <summary>
    /// Maps the key prefix to a 1-based outdoor unit slot, from the header at 1 to the fourth
    /// follower at 5. Any other key gives -1, so a check against a non-negative maximum unit count
    /// keeps that image shown.
    /// </summary>
    public int CycleOutdoorOrder
    {
        get
        {
            if (Key.IsKeyStart("cycle_header")) return 1;
            if (Key.IsKeyStart("cycle_follower1")) return 2;
            if (Key.IsKeyStart("cycle_follower2")) return 3;
            if (Key.IsKeyStart("cycle_follower3")) return 4;
            if (Key.IsKeyStart("cycle_follower4")) return 5;
            return -1;
        }
    }

    private Thickness _margin;
    /// <summary>
    /// Names of properties changed since the last flush. TryAdd keeps one entry per name, so a
    /// property changed several times is raised once.
    /// </summary>
    private readonly Dictionary<string, bool> _updatePropertyKeys = new();

    /// <summary>
    /// image must not be null, because its Bounds are read here.
    /// </summary>
    public LayoutImageModel(ImageEntity image)
    {
        ImageEntity = image;

        _margin = new Thickness
        {
            Left = ImageEntity.Bounds.X,
            Top = ImageEntity.Bounds.Y,
        };
        RaisePropertyChanged(nameof(Margin));

        Angle = new ReactivePropertySlim<double>(0);
    }


    /// <summary>
    /// Works as a toggle: passing the current angle resets it to 0. On an image at 90, SetAngle(90)
    /// gives 0, and a second SetAngle(90) gives 90 again.
    /// </summary>
    public void SetAngle(double angle)
    {
        Angle.Value = Angle.Value == angle ? 0 : angle;
    }
    
    /// <summary>
    /// value holds X then Y as integer text. Fewer than two entries or non-numeric text throws. An
    /// unchanged position returns before anything is queued.
    /// </summary>
    public void SetMoveObject(string[] value) 
    {
        if (ImageEntity.Bounds.X == int.Parse(value[0]) && ImageEntity.Bounds.Y == int.Parse(value[1])) return;
        ImageEntity.Bounds.X = int.Parse(value[0]);
        ImageEntity.Bounds.Y = int.Parse(value[1]);
        _margin.Left = ImageEntity.Bounds.X;
        _margin.Top = ImageEntity.Bounds.Y;
        _updatePropertyKeys.TryAdd(nameof(Margin), true);
    }
    
    public void SetVisible(bool visible) 
    {
        ImageEntity.Visible = visible;
        _updatePropertyKeys.TryAdd(nameof(Visibility), true);
    }

    public void SetForeColor(string value) { }
    public void SetBackColor(string value) { }
    public void LineColor(string value) { }
    public void SetLayout(string imagePath, Rectangle rectangle)
    {
        if (ImageEntity.Path.IsKeyword(imagePath) && ImageEntity.Bounds.Rectangle == rectangle) return;
        ImageEntity.Path = imagePath;
        ImageEntity.Bounds.Rectangle = rectangle;
        _margin.Left = ImageEntity.Bounds.X;
        _margin.Top = ImageEntity.Bounds.Y;
        _updatePropertyKeys.TryAdd(nameof(ImagePath), true);
        _updatePropertyKeys.TryAdd(nameof(Margin), true);
    }

    /// <summary>
    /// Raises each queued name once, then clears the queue so the next flush only reports later
    /// changes.
    /// </summary>
    public void RaiseUpdatePropetiesChanged()
    {
        if (_updatePropertyKeys.Count == 0) return;

        foreach (var item in _updatePropertyKeys)
            RaisePropertyChanged(item.Key);

        _updatePropertyKeys.Clear();
    }

}
