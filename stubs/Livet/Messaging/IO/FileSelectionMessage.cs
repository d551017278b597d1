// Stand-in for Livet's file selection messages: open/save file dialogs whose chosen paths come
// back in Response.
namespace Livet.Messaging.IO;

/// <summary>Asks the view for file paths; Response holds them, null if the dialog was cancelled.</summary>
public abstract class FileSelectionMessage : ResponsiveInteractionMessage<string[]?>
{
    /// <summary>A message with no key (a message written in XAML).</summary>
    protected FileSelectionMessage()
    {
    }

    /// <summary>A message for the triggers whose MessageKey is <paramref name="messageKey"/>.</summary>
    protected FileSelectionMessage(string? messageKey) : base(messageKey)
    {
    }

    /// <summary>The file type filter ("Text|*.txt|All|*.*").</summary>
    public string? Filter { get; set; }

    /// <summary>The file name proposed.</summary>
    public string? FileName { get; set; }

    /// <summary>The dialog's title.</summary>
    public string? Title { get; set; }
}

/// <summary>Asks for files to open.</summary>
public class OpeningFileSelectionMessage : FileSelectionMessage
{
    /// <summary>A message with no key (a message written in XAML).</summary>
    public OpeningFileSelectionMessage()
    {
    }

    /// <summary>A message for the triggers whose MessageKey is <paramref name="messageKey"/>.</summary>
    public OpeningFileSelectionMessage(string? messageKey) : base(messageKey)
    {
    }
}

/// <summary>Asks for a file to save to.</summary>
public class SavingFileSelectionMessage : FileSelectionMessage
{
    /// <summary>A message with no key (a message written in XAML).</summary>
    public SavingFileSelectionMessage()
    {
    }

    /// <summary>A message for the triggers whose MessageKey is <paramref name="messageKey"/>.</summary>
    public SavingFileSelectionMessage(string? messageKey) : base(messageKey)
    {
    }
}
