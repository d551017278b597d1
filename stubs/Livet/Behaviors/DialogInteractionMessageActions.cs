// Stand-in for Livet's InformationDialogInteractionMessageAction and
// ConfirmationDialogInteractionMessageAction: message boxes owned by the trigger's window.
using System.Windows;
using Livet.Messaging;

namespace Livet.Behaviors.Messaging;

/// <summary>Shows an InformationMessage in a message box with an OK button.</summary>
public class InformationDialogInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is InformationMessage information)
        {
            MessageBoxes.Show(Window.GetWindow(AssociatedObject), information.Text, information.Caption, MessageBoxButton.OK, information.Image);
        }
    }
}

/// <summary>
/// Shows a ConfirmationMessage in a message box and sets its Response: true for OK or Yes,
/// false for No, null for Cancel or a box closed without a choice.
/// </summary>
public class ConfirmationDialogInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is ConfirmationMessage confirmation)
        {
            confirmation.Response = MessageBoxes.Show(Window.GetWindow(AssociatedObject), confirmation.Text, confirmation.Caption, confirmation.Button, confirmation.Image) switch
            {
                MessageBoxResult.OK or MessageBoxResult.Yes => true,
                MessageBoxResult.No => false,
                _ => null,
            };
        }
    }
}

internal static class MessageBoxes
{
    internal static MessageBoxResult Show(Window? owner, string text, string caption, MessageBoxButton button, MessageBoxImage image)
        => owner is null ? MessageBox.Show(text, caption, button, image) : MessageBox.Show(owner, text, caption, button, image);
}
