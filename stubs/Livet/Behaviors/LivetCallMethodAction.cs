// Stand-in for Livet's LivetCallMethodAction: calls a method by name when its trigger fires.
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Livet.Behaviors;

/// <summary>
/// Calls <see cref="MethodTarget"/>.<see cref="MethodName"/>() by reflection, or
/// MethodName(<see cref="MethodParameter"/>) when MethodParameter is set.
/// </summary>
public class LivetCallMethodAction : TriggerAction<DependencyObject>
{
    /// <summary>Identifies <see cref="MethodTarget"/>.</summary>
    public static readonly DependencyProperty MethodTargetProperty = DependencyProperty.Register(
        nameof(MethodTarget), typeof(object), typeof(LivetCallMethodAction));

    /// <summary>Identifies <see cref="MethodName"/>.</summary>
    public static readonly DependencyProperty MethodNameProperty = DependencyProperty.Register(
        nameof(MethodName), typeof(string), typeof(LivetCallMethodAction));

    /// <summary>Identifies <see cref="MethodParameter"/>.</summary>
    public static readonly DependencyProperty MethodParameterProperty = DependencyProperty.Register(
        nameof(MethodParameter), typeof(object), typeof(LivetCallMethodAction));

    /// <summary>The object whose method is called, such as {Binding} or {Binding ElementName=x}.</summary>
    public object? MethodTarget
    {
        get => GetValue(MethodTargetProperty);
        set => SetValue(MethodTargetProperty, value);
    }

    /// <summary>The name of the public method.</summary>
    public string? MethodName
    {
        get => (string?)GetValue(MethodNameProperty);
        set => SetValue(MethodNameProperty, value);
    }

    /// <summary>The one argument; when not set, the method with no parameter is called.</summary>
    public object? MethodParameter
    {
        get => GetValue(MethodParameterProperty);
        set => SetValue(MethodParameterProperty, value);
    }

    /// <inheritdoc />
    protected override void Invoke(object? parameter)
    {
        if (MethodTarget is not { } target || MethodName is not { } name)
        {
            return;
        }
        object?[] arguments = ReadLocalValue(MethodParameterProperty) == DependencyProperty.UnsetValue ? [] : [MethodParameter];
        var method = target.GetType().GetMethods()
            .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments.Length)
            ?? throw new MissingMethodException(target.GetType().FullName, name);
        method.Invoke(target, arguments);
    }
}
