// Stand-in for Livet's WindowActionMessage: asks the view to close its window.
namespace Livet.Messaging.Windows;

/// <summary>What WindowInteractionMessageAction does to the window.</summary>
public enum WindowAction
{
    /// <summary>Close it.</summary>
    Close,
}

/// <summary>Asks the view to do <see cref="Action"/> to its window.</summary>
public class WindowActionMessage : InteractionMessage
{
    /// <summary>A window action with no key (a message written in XAML).</summary>
    public WindowActionMessage()
    {
    }

    /// <summary>A message for <paramref name="action"/>.</summary>
    public WindowActionMessage(WindowAction action, string messageKey) : base(messageKey)
    {
        Action = action;
    }

    /// <summary>The action.</summary>
    public WindowAction Action { get; set; }
}
