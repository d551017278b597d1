// Stand-in for Livet's ConfirmationMessage: a message box whose choice comes back in Response.
using System.Windows;

namespace Livet.Messaging;

/// <summary>
/// Asks the view for a choice: Response is true for OK or Yes, false for No, null for Cancel
/// or a box closed without a choice.
/// </summary>
public class ConfirmationMessage : ResponsiveInteractionMessage<bool?>
{
    /// <summary>A box with <paramref name="text"/>, <paramref name="image"/> and <paramref name="button"/>.</summary>
    public ConfirmationMessage(string text, string caption, MessageBoxImage image, MessageBoxButton button, string messageKey)
        : base(messageKey)
    {
        Text = text;
        Caption = caption;
        Image = image;
        Button = button;
    }

    /// <summary>The text.</summary>
    public string Text { get; }

    /// <summary>The title.</summary>
    public string Caption { get; }

    /// <summary>The icon.</summary>
    public MessageBoxImage Image { get; }

    /// <summary>The buttons.</summary>
    public MessageBoxButton Button { get; }
}
