// Stand-in for Livet's OpenFileDialogInteractionMessageAction, SaveFileDialogInteractionMessageAction
// and FolderBrowserDialogInteractionMessageAction: Microsoft.Win32 dialogs whose choice goes
// into the message's Response (null on cancel).
using System.Windows;
using Livet.Messaging;
using Livet.Messaging.IO;
using Microsoft.Win32;

namespace Livet.Behaviors.Messaging.IO;

/// <summary>Shows an open file dialog for an OpeningFileSelectionMessage; Response = the chosen files.</summary>
public class OpenFileDialogInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is OpeningFileSelectionMessage selection)
        {
            var dialog = new OpenFileDialog();
            selection.Response = FileDialogs.Show(dialog, selection, AssociatedObject) ? dialog.FileNames : null;
        }
    }
}

/// <summary>Shows a save file dialog for a SavingFileSelectionMessage; Response = the chosen file.</summary>
public class SaveFileDialogInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is SavingFileSelectionMessage selection)
        {
            var dialog = new SaveFileDialog();
            selection.Response = FileDialogs.Show(dialog, selection, AssociatedObject) ? [dialog.FileName] : null;
        }
    }
}

/// <summary>Shows a folder dialog for a FolderSelectionMessage; Response = the chosen folder.</summary>
public class FolderBrowserDialogInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is FolderSelectionMessage selection)
        {
            var dialog = new OpenFolderDialog();
            selection.Response = FileDialogs.ShowDialog(dialog, AssociatedObject) ? dialog.FolderNames : null;
        }
    }
}

internal static class FileDialogs
{
    internal static bool Show(FileDialog dialog, FileSelectionMessage selection, DependencyObject element)
    {
        dialog.Filter = selection.Filter ?? string.Empty;
        dialog.FileName = selection.FileName ?? string.Empty;
        dialog.Title = selection.Title ?? string.Empty;
        return ShowDialog(dialog, element);
    }

    internal static bool ShowDialog(CommonDialog dialog, DependencyObject element)
        => (Window.GetWindow(element) is { } owner ? dialog.ShowDialog(owner) : dialog.ShowDialog()) == true;
}
