// Stand-in for Microsoft.Xaml.Behaviors: TriggerBase, which runs its actions when it fires.
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media.Animation;

namespace Microsoft.Xaml.Behaviors;

/// <summary>Runs its <see cref="Actions"/> when it fires.</summary>
[ContentProperty(nameof(Actions))]
public abstract class TriggerBase : Animatable, IAttachedObject
{
    private static readonly DependencyPropertyKey ActionsPropertyKey = DependencyProperty.RegisterReadOnly(
        nameof(Actions), typeof(TriggerActionCollection), typeof(TriggerBase), new FrameworkPropertyMetadata());

    /// <summary>Identifies <see cref="Actions"/>.</summary>
    public static readonly DependencyProperty ActionsProperty = ActionsPropertyKey.DependencyProperty;

    /// <summary>Creates the trigger with an empty action list.</summary>
    protected TriggerBase()
    {
        // A dependency property, so the actions share the trigger's DataContext for bindings.
        SetValue(ActionsPropertyKey, new TriggerActionCollection());
    }

    /// <summary>The actions run when the trigger fires.</summary>
    public TriggerActionCollection Actions => (TriggerActionCollection)GetValue(ActionsProperty);

    /// <summary>The element attached to, or null.</summary>
    protected DependencyObject? AssociatedObject { get; private set; }

    DependencyObject? IAttachedObject.AssociatedObject => AssociatedObject;

    /// <inheritdoc />
    public void Attach(DependencyObject obj)
    {
        AssociatedObject = obj;
        Actions.Attach(obj);
        OnAttached();
    }

    /// <inheritdoc />
    public void Detach()
    {
        OnDetaching();
        Actions.Detach();
        AssociatedObject = null;
    }

    /// <summary>Runs every action with <paramref name="parameter"/>.</summary>
    protected void InvokeActions(object? parameter)
    {
        foreach (var action in Actions)
        {
            action.CallInvoke(parameter);
        }
    }

    /// <summary>Called after the trigger is attached to <see cref="AssociatedObject"/>.</summary>
    protected virtual void OnAttached()
    {
    }

    /// <summary>Called before the trigger is detached from <see cref="AssociatedObject"/>.</summary>
    protected virtual void OnDetaching()
    {
    }

    /// <inheritdoc />
    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType())!;
}

/// <summary>A trigger for elements of type <typeparamref name="T"/>.</summary>
public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
{
    /// <summary>The element attached to.</summary>
    protected new T AssociatedObject => (T)base.AssociatedObject!;
}
