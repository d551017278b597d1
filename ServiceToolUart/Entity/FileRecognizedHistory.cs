
/*
 * Extends a history record with the FileType recognized for that file.
 */
namespace ServiceToolUart.Entity;

public class FileRecognizedHistory : HistoryEntity
{
    public FileType FileType { get; set; }
}
