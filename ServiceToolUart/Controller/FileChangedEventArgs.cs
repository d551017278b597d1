/*
 * Carries the name of a changed file for an event handler.
 */
namespace ServiceToolUart.Controller;
public class FileChangedEventArgs : EventArgs
{
    public string FileName { get; } = string.Empty;
    public FileChangedEventArgs(string fileName)
    {
        FileName = fileName;
    }
}
