/*
 * Base for file streams that hold table entities instead of frames; subclasses supply how a single
 * entity is read and written. The shorter constructors fill in defaults (open for reading, shared
 * reading, an 8-byte buffer, no options) and chain to the full constructor, which passes
 * everything to the base.
 */
using System.Collections.Generic;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    public abstract class MasterFileStream : AbstractFileStream
    {
        /// <summary>
        /// The file type this stream's contents conform to; callers set it, and nothing in this
        /// class does.
        /// </summary>
        public FileType CompliantFileType { get; set; }

        public MasterFileStream(string path) : this(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public MasterFileStream(string path, System.IO.FileMode mode) : this(path, mode, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public MasterFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : this(path, mode, access, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public MasterFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : this(path, mode, access, share, 8, System.IO.FileOptions.None) { }

        public MasterFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : this(path, mode, access, share, bufferSize, System.IO.FileOptions.None) { }

        public MasterFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        public MasterFileStream(System.IO.Stream stream) : base(stream) { }

        #region Read
        public abstract int Read(List<TableEntity> collection);
        #endregion

        #region Write
        public abstract void Write(TableEntity entity);

        /// <summary>
        /// Writes the entities one by one in list order through the abstract Write; an empty list
        /// writes nothing.
        /// </summary>
        public void Write(List<TableEntity> collection)
        {
            foreach (var layout in collection)
            {
                this.Write(layout);
            }
        }
        #endregion
    }
}
