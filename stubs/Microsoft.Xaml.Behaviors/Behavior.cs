// Stand-in for Microsoft.Xaml.Behaviors: Behavior and Behavior<T>, attached through
// Interaction.Behaviors.
using System.Windows;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

/// <summary>Adds behaviour to the element it is attached to.</summary>
public abstract class Behavior : Animatable, IAttachedObject
{
    /// <summary>The element attached to, or null.</summary>
    protected DependencyObject? AssociatedObject { get; private set; }

    DependencyObject? IAttachedObject.AssociatedObject => AssociatedObject;

    /// <inheritdoc />
    public void Attach(DependencyObject obj)
    {
        AssociatedObject = obj;
        OnAttached();
    }

    /// <inheritdoc />
    public void Detach()
    {
        OnDetaching();
        AssociatedObject = null;
    }

    /// <summary>Called after the behaviour is attached to <see cref="AssociatedObject"/>.</summary>
    protected virtual void OnAttached()
    {
    }

    /// <summary>Called before the behaviour is detached from <see cref="AssociatedObject"/>.</summary>
    protected virtual void OnDetaching()
    {
    }

    /// <inheritdoc />
    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}

/// <summary>A behaviour for elements of type <typeparamref name="T"/>.</summary>
public abstract class Behavior<T> : Behavior where T : DependencyObject
{
    /// <summary>The element attached to.</summary>
    protected new T AssociatedObject => (T)base.AssociatedObject!;
}
