// Stand-in for Livet's InformationMessage: a message box with an OK button.
using System.Windows;

namespace Livet.Messaging;

/// <summary>Asks the view to show a text in a message box.</summary>
public class InformationMessage : InteractionMessage
{
    /// <summary>A box with <paramref name="text"/> and no icon.</summary>
    public InformationMessage(string text, string caption, string messageKey)
        : this(text, caption, MessageBoxImage.None, messageKey)
    {
    }

    /// <summary>A box with <paramref name="text"/> and <paramref name="image"/>.</summary>
    public InformationMessage(string text, string caption, MessageBoxImage image, string messageKey) : base(messageKey)
    {
        Text = text;
        Caption = caption;
        Image = image;
    }

    /// <summary>The text.</summary>
    public string Text { get; }

    /// <summary>The title.</summary>
    public string Caption { get; }

    /// <summary>The icon.</summary>
    public MessageBoxImage Image { get; }
}
