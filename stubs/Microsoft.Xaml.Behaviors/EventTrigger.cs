// Stand-in for Microsoft.Xaml.Behaviors: EventTrigger, which fires on an event of its element.
using System.Reflection;
using System.Windows;

namespace Microsoft.Xaml.Behaviors;

/// <summary>Runs its actions, with the event's arguments, each time the element raises <see cref="EventName"/>.</summary>
public class EventTrigger : TriggerBase<DependencyObject>
{
    /// <summary>Identifies <see cref="EventName"/>.</summary>
    public static readonly DependencyProperty EventNameProperty = DependencyProperty.Register(
        nameof(EventName), typeof(string), typeof(EventTrigger), new FrameworkPropertyMetadata("Loaded", OnEventNameChanged));

    private static readonly MethodInfo OnEventMethod = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance)!;

    private (EventInfo Event, Delegate Handler)? subscription;

    /// <summary>The name of an event of the element (default Loaded).</summary>
    public string EventName
    {
        get => (string)GetValue(EventNameProperty);
        set => SetValue(EventNameProperty, value);
    }

    /// <inheritdoc />
    protected override void OnAttached() => Subscribe();

    /// <inheritdoc />
    protected override void OnDetaching() => Unsubscribe();

    private static void OnEventNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var trigger = (EventTrigger)d;
        trigger.Unsubscribe();
        trigger.Subscribe();
    }

    private void Subscribe()
    {
        // This stub always listens on the trigger's own element, unlike the library's
        // EventTrigger, which can also take its event source from SourceObject or SourceName.
        var source = base.AssociatedObject;
        if (source is null || string.IsNullOrEmpty(EventName))
        {
            return;
        }
        var eventInfo = source.GetType().GetEvent(EventName)
            ?? throw new ArgumentException($"{source.GetType().Name} has no event {EventName}.");
        var handler = Delegate.CreateDelegate(eventInfo.EventHandlerType!, this, OnEventMethod);
        eventInfo.AddEventHandler(source, handler);
        subscription = (eventInfo, handler);
    }

    private void Unsubscribe()
    {
        if (subscription is { } s && base.AssociatedObject is { } source)
        {
            s.Event.RemoveEventHandler(source, s.Handler);
        }
        subscription = null;
    }

    private void OnEvent(object? sender, EventArgs e) => InvokeActions(e);
}
