// Stand-in for Livet's WindowInteractionMessageAction: closes (minimizes, ...) the trigger's window.
using System.Windows;
using Livet.Messaging;
using Livet.Messaging.Windows;

namespace Livet.Behaviors.Messaging.Windows;

/// <summary>
/// Does the action of a WindowActionMessage to the trigger's window; any other message
/// (such as TransitionMessage("WindowClose")) closes the window.
/// </summary>
public class WindowInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        var window = Window.GetWindow(AssociatedObject);
        if (window is null)
        {
            return;
        }
        switch (message is WindowActionMessage windowAction ? windowAction.Action : WindowAction.Close)
        {
            case WindowAction.Close:
                window.Close();
                break;
            case WindowAction.Maximize:
                window.WindowState = WindowState.Maximized;
                break;
            case WindowAction.Minimize:
                window.WindowState = WindowState.Minimized;
                break;
            case WindowAction.Normal:
                window.WindowState = WindowState.Normal;
                break;
            case WindowAction.Active:
                window.Activate();
                break;
        }
    }
}
