// Stand-in for Livet's InteractionMessenger: the view model's channel to its view.
namespace Livet.Messaging;

/// <summary>Passes messages from a view model to the message triggers of its view.</summary>
public class InteractionMessenger
{
    /// <summary>Raised for each message; the view's triggers handle it before <see cref="Raise"/> returns.</summary>
    public event EventHandler<InteractionMessage>? Raised;

    /// <summary>
    /// Sends <paramref name="message"/> to the view and returns it once the view has handled it,
    /// so a Response set by the view can be read. Triggers run on their own (UI) thread.
    /// </summary>
    public T Raise<T>(T message) where T : InteractionMessage
    {
        Raised?.Invoke(this, message);
        return message;
    }
}
