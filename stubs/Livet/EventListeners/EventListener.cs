// Stand-in for Livet's EventListener: a subscription to an event that Dispose removes.
namespace Livet.EventListeners;

/// <summary>Adds a handler to an event at once and removes it on <see cref="Dispose"/>.</summary>
public class EventListener<THandler> : IDisposable where THandler : class
{
    private Action<THandler>? remove;
    private readonly THandler handler;

    /// <summary>Subscribes <paramref name="handler"/> through <paramref name="add"/>.</summary>
    public EventListener(Action<THandler> add, Action<THandler> remove, THandler handler)
    {
        this.remove = remove;
        this.handler = handler;
        add(handler);
    }

    /// <summary>Unsubscribes the handler through the remove action, once.</summary>
    public void Dispose()
    {
        remove?.Invoke(handler);
        remove = null;
    }
}
