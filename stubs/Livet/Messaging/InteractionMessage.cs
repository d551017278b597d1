// Stand-in for Livet's InteractionMessage and ResponsiveInteractionMessage: a keyed message
// to the view, and one the view answers.
namespace Livet.Messaging;

/// <summary>A message to the view; triggers with the same key handle it.</summary>
public class InteractionMessage
{
    /// <summary>A message with no key (a message written in XAML).</summary>
    protected InteractionMessage()
    {
    }

    /// <summary>A message for the triggers whose MessageKey is <paramref name="messageKey"/>.</summary>
    public InteractionMessage(string? messageKey)
    {
        MessageKey = messageKey;
    }

    /// <summary>The key that selects the triggers.</summary>
    public string? MessageKey { get; }
}

/// <summary>A message the view answers through <see cref="Response"/>.</summary>
public class ResponsiveInteractionMessage<TResponse> : InteractionMessage
{
    /// <summary>A message with no key (a message written in XAML).</summary>
    protected ResponsiveInteractionMessage()
    {
    }

    /// <summary>A message for the triggers whose MessageKey is <paramref name="messageKey"/>.</summary>
    public ResponsiveInteractionMessage(string? messageKey) : base(messageKey)
    {
    }

    /// <summary>The view's answer; default until the view handles the message.</summary>
    public TResponse? Response { get; set; }
}
