// Stand-in for Prism.Mvvm's ViewModelLocator: gives a view its view model from the container,
// found by name.
using System.Windows;
using Prism.Unity;
using Unity;

namespace Prism.Mvvm;

/// <summary>
/// AutoWireViewModel="True" sets the view's DataContext to the container's instance of the view
/// model named after it: N.Views.XWindow gets N.ViewModels.XWindowViewModel of the view's assembly.
/// </summary>
public static class ViewModelLocator
{
    /// <summary>Identifies the AutoWireViewModel attached property.</summary>
    public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
        "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

    /// <summary>Whether the view gets its view model from the container.</summary>
    public static bool GetAutoWireViewModel(DependencyObject obj) => (bool)obj.GetValue(AutoWireViewModelProperty);

    /// <summary>Sets whether the view gets its view model from the container.</summary>
    public static void SetAutoWireViewModel(DependencyObject obj, bool value) => obj.SetValue(AutoWireViewModelProperty, value);

    private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is not true || d is not FrameworkElement view)
        {
            return;
        }
        var viewType = view.GetType();
        var name = viewType.FullName!.Replace(".Views.", ".ViewModels.") + "ViewModel";
        var viewModelType = viewType.Assembly.GetType(name)
            ?? throw new InvalidOperationException($"{name} not found for {viewType.FullName}.");
        view.DataContext = ((PrismApplication)Application.Current).Extension.Instance.Resolve(viewModelType);
    }
}
