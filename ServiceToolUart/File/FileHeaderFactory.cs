/*
 * Chooses the header class that matches a file type, so callers can build or read a header without
 * knowing the concrete class.
 */
using FastEnumUtility;

namespace ServiceToolUart.File
{
    public class FileHeaderFactory
    {
        /// <summary>
        /// DD4 and Hws share one header layout. Only DD5 uses systemType and only SWRT uses format.
        /// Any other type returns null, which callers must check.
        /// </summary>
        public AbstractFileHeader GetFileHeader(FileType fileType, SystemType systemType, CommunicationFormat format)
        {
            AbstractFileHeader fileHeader = null;

            switch (fileType)
            {
                case FileType.DD4:
                case FileType.Hws:
                    fileHeader = new Dd4FileHeader();
                    break;
                case FileType.DD5:
                    fileHeader = new Dd5FileHeader(systemType);
                    break;
                case FileType.DDCustom:
                    fileHeader = new DdCustomFileHeader();
                    break;
                case FileType.SWRT:
                    fileHeader = new SwrtFileHeader(format);
                    break;
                case FileType.SWRT2k:
                    fileHeader = new Swrt2kFileHeader();
                    break;
                default:
                    break;
            }

            return fileHeader;
        }
    }
}
