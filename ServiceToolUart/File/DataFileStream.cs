using System;
using System.Collections.Generic;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    /// <summary>
    /// 記録データファイルストリーム抽象クラス
    /// Path-only overloads default to opening an existing file read-only with shared read access and
    /// a buffer size of 8.
    /// </summary>
    public abstract class DataFileStream : AbstractFileStream
    {
        /// <summary>
        /// Bytes read per call when the rest of the file is read in one go.
        /// </summary>
        private const int ReadSize = 0x10000;

        /// <summary>
        /// Frames read so far by GetRecordCount and GetRecord, the records they make (one per
        /// cycle), and the file position where the next pass resumes.
        /// </summary>
        private readonly List<FrameBuffer> _frames = new();
        private List<FrameBuffer> _records = new();
        private long _recordsPosition = -1L;

        /// <summary>
        /// 読込途中のレコードのバイト
        /// </summary>
        protected List<byte> TemporaryBuffer { get; } = new();

        /// <summary>
        /// このストリームで書き込んだレコード数
        /// </summary>
        public int RecordCount { get; protected set; }

        #region コンストラクタ
        public DataFileStream(string path) : this(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public DataFileStream(string path, System.IO.FileMode mode) : this(path, mode, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public DataFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : this(path, mode, access, System.IO.FileShare.Read, 8, System.IO.FileOptions.None) { }

        public DataFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : this(path, mode, access, share, 8, System.IO.FileOptions.None) { }

        public DataFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : this(path, mode, access, share, bufferSize, System.IO.FileOptions.None) { }

        public DataFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        public DataFileStream(System.IO.Stream stream) : base(stream) { }
        #endregion

        #region Read
        /// <summary>
        /// Reads count bytes and parses the whole records among them into bufferPool.Frame, which is
        /// cleared first. Returns the byte count read.
        /// </summary>
        public abstract int Read(BufferPool bufferPool, int offset, int count);

        /// <summary>
        /// Reads every frame from the current position to the end of the file into
        /// bufferPool.Frame. Returns the byte count read.
        /// </summary>
        public int Read(BufferPool bufferPool)
        {
            // Each call of the three-argument Read clears Frame, so the frames of every chunk are
            // gathered first and put back at the end.
            var frames = new List<FrameBuffer>();
            int total = 0;
            int size;
            while ((size = this.Read(bufferPool, 0, ReadSize)) > 0)
            {
                frames.AddRange(bufferPool.Frame);
                total += size;
            }
            bufferPool.Frame.Clear();
            bufferPool.Frame.AddRange(frames);
            return total;
        }

        /// <summary>
        /// Formats whose header holds nothing to read keep this, which reads nothing and returns 0.
        /// </summary>
        public virtual int Read(AbstractFileHeader header)
        {
            return 0;
        }
        #endregion

        #region Seek
        public abstract long Seek(long offset, SeekMode mode);
        #endregion

        #region Write
        public abstract void Write(FrameBuffer entity);

        public abstract void Write(AbstractFileHeader header);
        #endregion

        #region GetRecords
        /// <summary>
        /// レコードの件数を取得して返す
        /// By default a record is one cycle of the frames Read(BufferPool) gives, compacted as the
        /// replay compacts them (BufferPool.Compaction).
        /// </summary>
        public virtual int GetRecordCount()
        {
            this.ReadRecords();
            return _records.Count;
        }

        /// <summary>
        /// By default the cycle at index, compacted into one frame. An index past the last record
        /// throws.
        /// </summary>
        public virtual FrameBuffer GetRecord(int index)
        {
            if (_records.Count <= index) this.ReadRecords();
            return _records[index];
        }

        /// <summary>
        /// 先頭と末尾のレコードの時刻を取得する。レコードがなければfalse
        /// </summary>
        public bool GetRange(ref DateTime startDate, ref DateTime finalDate)
        {
            int count = this.GetRecordCount();
            if (count == 0) return false;

            startDate = this.GetRecord(0).Time;
            finalDate = this.GetRecord(count - 1).Time;
            return true;
        }

        /// <summary>
        /// Reads the frames appended since the last pass and compacts all of them again, so a cycle
        /// split between passes stays whole. A partial record at the end is read again on the next
        /// pass, once it is complete.
        /// </summary>
        private void ReadRecords()
        {
            this.TemporaryBuffer.Clear();
            if (_recordsPosition < 0L)
                this.Seek(0L, SeekMode.DataStart);
            else
                this.Position = _recordsPosition;

            var bufferPool = new BufferPool();
            this.Read(bufferPool);
            _frames.AddRange(bufferPool.Frame);
            bufferPool.Frame.Clear();
            bufferPool.Frame.AddRange(_frames);
            bufferPool.Compaction();
            _records = bufferPool.Frame;

            _recordsPosition = this.Position - this.TemporaryBuffer.Count;
            this.TemporaryBuffer.Clear();
        }
        #endregion

        #region ParseDate
        /// <summary>
        /// Timestamp of a parallel record at TemporaryBuffer[248..255], read before the bytes are
        /// masked.
        /// </summary>
        protected DateTime ParseDateParallel()
        {
            return this.ParseDate((int)ParallelSwrtDataIndex.Year);
        }

        /// <summary>
        /// Timestamp of a serial record at TemporaryBuffer[126..133].
        /// </summary>
        protected DateTime ParseDateSerial()
        {
            return this.ParseDate((int)SerialSwrtDataIndex.Year);
        }

        /// <summary>
        /// ParseDateParallel that returns false instead of throwing when the bytes are no date.
        /// </summary>
        protected bool TryParseDateParallel(ref DateTime date)
        {
            try
            {
                date = this.ParseDateParallel();
                return true;
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// The inverse of the record writers: year as two little-endian bytes, month and day as
        /// plain bytes, then hour, minute, second and hundredths of a second as BCD, e.g.
        /// 0xE0,0x07,0x08,0x17,0x14,0x37,0x05,0x42 -&gt; 2016/08/23 14:37:05.420.
        /// </summary>
        private DateTime ParseDate(int index)
        {
            int year = this.TemporaryBuffer[index] + this.TemporaryBuffer[index + 1] * 256;
            int month = this.TemporaryBuffer[index + 2];
            int day = this.TemporaryBuffer[index + 3];
            int hour = FromBcd(this.TemporaryBuffer[index + 4]);
            int minute = FromBcd(this.TemporaryBuffer[index + 5]);
            int second = FromBcd(this.TemporaryBuffer[index + 6]);
            int millisecond = FromBcd(this.TemporaryBuffer[index + 7]) * 10;

            return new DateTime(year, month, day, hour, minute, second, millisecond);
        }

        private static int FromBcd(byte value)
        {
            return (value >> 4) * 10 + (value & 0x0F);
        }
        #endregion
    }
}
