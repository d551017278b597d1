/*
 * Picks the AbstractFileStream subclass for a FileType, either opening it on a path with
 * FileStream-style arguments or wrapping an existing Stream. Each of the five shorter path
 * overloads supplies the trailing arguments it lacks and calls the next longer one, so every path
 * request ends in the nine-argument overload and its single switch. Format and FileVersion are set
 * through object initializers, only on the types that use them. The factory keeps no fields, so
 * its methods need no particular call order.
 */
using FastEnumUtility;
using System.IO;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    /// <summary>
    /// Creates the stream class that fits each file type. Callers must handle a null result for
    /// unlisted types.
    /// </summary>
    public class FileStreamFactory
    {
        /// <summary>
        /// This starts the overload chain, in which each longer overload takes one more argument
        /// from the caller and defaults the rest.
        /// </summary>
        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path)
        {
            // Defaults: open an existing file read-only, with shared read access and a buffer size
            // of 8.
            return this.GetFileStream(fileType, fileVersion, format, path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None);
        }

        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path, System.IO.FileMode mode)
        {
            return this.GetFileStream(fileType, fileVersion, format, path, mode, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None);
        }

        /// <summary>
        /// For example, mode Create and access Write end up as Create, Write, FileShare.Read,
        /// buffer size 8 and FileOptions.None.
        /// </summary>
        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path, System.IO.FileMode mode, System.IO.FileAccess access)
        {
            return this.GetFileStream(fileType, fileVersion, format, path, mode, access, System.IO.FileShare.Read, 8, System.IO.FileOptions.None);
        }

        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share)
        {
            return this.GetFileStream(fileType, fileVersion, format, path, mode, access, share, 8, System.IO.FileOptions.None);
        }

        /// <summary>
        /// bufferSize is passed on as given, because the factory sets no range for it and leaves
        /// any limits to the stream constructors.
        /// </summary>
        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize)
        {
            return this.GetFileStream(fileType, fileVersion, format, path, mode, access, share, bufferSize, System.IO.FileOptions.None);
        }

        /// <summary>
        /// fileVersion only reaches DDCustom. format only reaches DD5, DDCustom, SWRT and SWRT2k.
        /// An unlisted type returns null.
        /// </summary>
        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options)
        {
            // Starting at null lets the default branch fall through to the return with no stream
            // built.
            AbstractFileStream fileStream = null;

            switch (fileType)
            {
                case FileType.DD4:
                    fileStream = new Dd4FileStream(path, mode, access, share, bufferSize, options);
                    break;
                case FileType.DD5:
                    // The initializer runs after the constructor, so Format is not yet set while
                    // the Dd5FileStream constructor executes.
                    fileStream = new Dd5FileStream(path, mode, access, share, bufferSize, options) { Format = format };
                    break;
                case FileType.DDCustom:
                    // DDCustom is the only type that takes both values, so version 2 with a given
                    // format sets FileVersion to 2 and that Format once construction completes.
                    fileStream = new DdCustomFileStream(path, mode, access, share, bufferSize, options) { FileVersion = fileVersion, Format = format };
                    break;
                case FileType.SWRT:
                    fileStream = new SwrtFileStream(path, mode, access, share, bufferSize, options) { Format = format };
                    break;
                case FileType.SWRT2k:
                    fileStream = new Swrt2kFileStream(path, mode, access, share, bufferSize, options) { Format = format };
                    break;
                // The Binary, Text, Source and Hws streams get only the open arguments, and
                // fileVersion and format are dropped for them.
                case FileType.Binary:
                    fileStream = new BinaryTableFileStream(path, mode, access, share, bufferSize, options);
                    break;
                case FileType.Text:
                    fileStream = new TextTableFileStream(path, mode, access, share, bufferSize, options);
                    break;
                case FileType.Source:
                    fileStream = new SourceTableFileStream(path, mode, access, share, bufferSize, options);
                    break;
                case FileType.Hws:
                    fileStream = new HwsFileStream(path, mode, access, share, bufferSize, options);
                    break;
                // Any FileType value without a case, such as an integer cast to the enum, leaves
                // fileStream null.
                default:
                    break;
            }
            return fileStream;
        }

        /// <summary>
        /// Stream overload: the stream passed in is wrapped as it is. DD5, DDCustom and SWRT get
        /// format. SWRT2k has no case and returns null.
        /// </summary>
        public AbstractFileStream GetFileStream(FileType fileType, int fileVersion, CommunicationFormat format, Stream baseStream)
        {
            // This starts at null like the path overload, so unmatched types return null here too.
            AbstractFileStream fileStream = null;

            switch (fileType)
            {
                case FileType.DD4:
                    // The Stream constructors take no mode, access, share or buffer arguments, so
                    // none of these are chosen here.
                    fileStream = new Dd4FileStream(baseStream);
                    break;
                case FileType.DD5:
                    fileStream = new Dd5FileStream(baseStream) { Format = format };
                    break;
                case FileType.DDCustom:
                    fileStream = new DdCustomFileStream(baseStream) { FileVersion = fileVersion, Format = format };
                    break;
                case FileType.SWRT:
                    fileStream = new SwrtFileStream(baseStream) { Format = format };
                    break;
                case FileType.Binary:
                    fileStream = new BinaryTableFileStream(baseStream);
                    break;
                case FileType.Text:
                    fileStream = new TextTableFileStream(baseStream);
                    break;
                case FileType.Source:
                    fileStream = new SourceTableFileStream(baseStream);
                    break;
                case FileType.Hws:
                    fileStream = new HwsFileStream(baseStream);
                    break;
                default:
                    break;
            }
            // On a null result baseStream is not wrapped and stays with the caller.
            return fileStream;
        }
    }
}
