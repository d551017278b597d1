// Stand-in for Livet's WindowInteractionMessageAction: closes the trigger's window.
using System.Windows;
using Livet.Messaging;

namespace Livet.Behaviors.Messaging.Windows;

/// <summary>
/// Closes the trigger's window for a WindowActionMessage (Close, the one action there is) and
/// for any other message (such as TransitionMessage("WindowClose")).
/// </summary>
public class WindowInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message) => Window.GetWindow(AssociatedObject)?.Close();
}
