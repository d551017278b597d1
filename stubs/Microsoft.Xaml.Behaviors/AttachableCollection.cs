// Stand-in for Microsoft.Xaml.Behaviors: the collections that attach their items to the element
// they are attached to.
using System.Collections.Specialized;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

/// <summary>An object that is attached to one element at a time.</summary>
public interface IAttachedObject
{
    /// <summary>The element attached to, or null.</summary>
    DependencyObject? AssociatedObject { get; }

    /// <summary>Attaches to <paramref name="obj"/>.</summary>
    void Attach(DependencyObject obj);

    /// <summary>Detaches from the element.</summary>
    void Detach();
}

/// <summary>A collection whose items are attached to the collection's element, also when added later.</summary>
public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject
    where T : DependencyObject, IAttachedObject
{
    private readonly List<T> snapshot = new();

    internal AttachableCollection()
    {
        ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;
    }

    /// <inheritdoc />
    public DependencyObject? AssociatedObject { get; private set; }

    /// <inheritdoc />
    public void Attach(DependencyObject obj)
    {
        AssociatedObject = obj;
        foreach (var item in this)
        {
            item.Attach(obj);
        }
    }

    /// <inheritdoc />
    public void Detach()
    {
        foreach (var item in this)
        {
            item.Detach();
        }
        AssociatedObject = null;
    }

    /// <inheritdoc />
    protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType(), true)!;

    private void OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (AssociatedObject is { } obj)
        {
            foreach (var removed in snapshot.Except(this).ToList())
            {
                removed.Detach();
            }
            foreach (var added in this.Except(snapshot).ToList())
            {
                added.Attach(obj);
            }
        }
        snapshot.Clear();
        snapshot.AddRange(this);
    }
}

/// <summary>The triggers of an element (<see cref="Interaction.GetTriggers"/>).</summary>
public sealed class TriggerCollection : AttachableCollection<TriggerBase>
{
    internal TriggerCollection()
    {
    }
}

/// <summary>The actions of a trigger.</summary>
public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
{
    internal TriggerActionCollection()
    {
    }
}

/// <summary>The behaviours of an element (<see cref="Interaction.GetBehaviors"/>).</summary>
public sealed class BehaviorCollection : AttachableCollection<Behavior>
{
    internal BehaviorCollection()
    {
    }
}
