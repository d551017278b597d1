// Stand-in for Microsoft.Xaml.Behaviors: TriggerAction, what a trigger does when it fires.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

/// <summary>An action that a trigger runs.</summary>
public abstract class TriggerAction : Animatable, IAttachedObject
{
    /// <summary>The element of the trigger, or null.</summary>
    protected DependencyObject? AssociatedObject { get; private set; }

    DependencyObject? IAttachedObject.AssociatedObject => AssociatedObject;

    /// <inheritdoc />
    public void Attach(DependencyObject obj) => AssociatedObject = obj;

    /// <inheritdoc />
    public void Detach() => AssociatedObject = null;

    internal void CallInvoke(object? parameter) => Invoke(parameter);

    /// <summary>Does the action; <paramref name="parameter"/> is what the trigger fired with.</summary>
    protected abstract void Invoke(object? parameter);

    /// <inheritdoc />
    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}

/// <summary>An action on elements of type <typeparamref name="T"/>.</summary>
public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
{
    /// <summary>The element of the trigger.</summary>
    protected new T AssociatedObject => (T)base.AssociatedObject!;
}
