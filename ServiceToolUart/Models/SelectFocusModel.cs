/*
 * Describes a rectangular focus outline for the view: its position as a left/top margin, its size,
 * and its border style, each as a bindable reactive property. It starts collapsed and ignores hit
 * testing, so a caller must set Visibility before it appears.
 */
using System.Reactive.Linq;
using System.Windows;
using Reactive.Bindings;
using Livet;

using ServiceToolUart.Common.Utils;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Models;
public class SelectFocusModel : NotificationObject
{
    public ReactivePropertySlim<Thickness> Margin { get; set; } = new ReactivePropertySlim<Thickness>(new Thickness { Left = 0, Top = 0 });
    public ReactivePropertySlim<double> Height { get; set; } = new ReactivePropertySlim<double>(0);
    public ReactivePropertySlim<double> Width { get; set; } = new ReactivePropertySlim<double>(0);

    public ReactivePropertySlim<Visibility> Visibility { get; set; } = new ReactivePropertySlim<Visibility>(System.Windows.Visibility.Collapsed);
    public ReactivePropertySlim<bool> IsHitTestVisible { get; set; } = new ReactivePropertySlim<bool>(false);
    public ReactivePropertySlim<System.Windows.Media.Brush> BorderBrush { get; set; } = new ReactivePropertySlim<System.Windows.Media.Brush>(System.Windows.Media.Brushes.Black);
    public ReactivePropertySlim<Thickness> BorderThickness { get; set; } = new ReactivePropertySlim<Thickness>(new Thickness(3));
    /// <summary>
    /// Left and top alignment make the margin act as an offset from the container's top-left
    /// corner.
    /// </summary>
    public ReactivePropertySlim<System.Windows.HorizontalAlignment> HorizontalAlignment { get; set; } = new ReactivePropertySlim<System.Windows.HorizontalAlignment>(System.Windows.HorizontalAlignment.Left);
    public ReactivePropertySlim<System.Windows.VerticalAlignment> VerticalAlignment { get; set; } = new ReactivePropertySlim<System.Windows.VerticalAlignment>(System.Windows.VerticalAlignment.Top);
    /// <summary>
    /// The Height and Width parameters hide the properties of the same name, so the properties are
    /// reached through this.
    /// </summary>
    public SelectFocusModel(int Left, int Top, double Height, double Width)
    {
        Margin.Value = new Thickness { Left = Left, Top = Top };
        this.Height.Value = Height;
        this.Width.Value = Width;
    }

}
