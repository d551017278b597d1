// Stand-in for Livet's FolderSelectionMessage: a folder dialog whose chosen folder comes back
// in Response.
namespace Livet.Messaging.IO;

/// <summary>Asks the view for a folder; Response holds it, null if the dialog was cancelled.</summary>
public class FolderSelectionMessage : ResponsiveInteractionMessage<string[]?>
{
}
