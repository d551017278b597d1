/*
 * Identifies a data file's type by opening it as each candidate type in turn and returning the
 * first whose header is valid, or FileType.None.
 */
using ServiceToolUart.Extensions;

namespace ServiceToolUart.File
{
    public class FileTypeRecognizer
    {
        public static FileType Recognize(string filePath)
        {
            FileStreamFactory factory = new FileStreamFactory();
            // Order matters, because the first type that accepts the header wins; each trial
            // stream is disposed before the next is opened.
            FileType[] types = { FileType.SWRT, FileType.DD5, FileType.Hws, FileType.DD4 };

            foreach (FileType type in types)
            {
                using (var fileStream = factory.GetFileStream(type, 0, CommunicationFormat.Serial, filePath))
                {
                    if (((DataFileStream)fileStream).HasValidHeader(filePath)) return type;
                }
            }

            return FileType.None;
        }
    }
}
