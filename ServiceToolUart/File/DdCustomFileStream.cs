/*
 * Reads and writes a headerless file of fixed-size records, each holding one frame, converting
 * between record bytes that keep one nibble per byte and FrameBuffer values. Read collects stream
 * bytes in TemporaryBuffer, cuts out every complete record, stamps it with a time and adds a frame
 * to the pool, leaving a partial record for the next call. Write does the reverse: it spreads each
 * value nibble into its own byte and stores the timestamp at fixed indices. Format and FileVersion
 * choose the packing in both directions, so they must be set before either is used. GetRecordCount
 * and GetRecord find records by record length counted from byte 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.File
{
    public class DdCustomFileStream : DataFileStream
    {
        /// <summary>
        /// Zero gives Parallel frames two extra leading bytes: Read prepends two zero bytes and
        /// Write skips the first two value bytes.
        /// </summary>
        public int FileVersion { get; set; }
        /// <summary>
        /// Parallel packs pairs of nibble bytes into one value byte; every other format takes the
        /// whole record unpacked.
        /// </summary>
        public CommunicationFormat Format { get; set; }

        #region コンストラクタ
        public DdCustomFileStream(string path) : base(path) { }

        public DdCustomFileStream(string path, System.IO.FileMode mode) : base(path, mode) { }

        public DdCustomFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : base(path, mode, access) { }

        public DdCustomFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : base(path, mode, access, share) { }

        public DdCustomFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : base(path, mode, access, share, bufferSize) { }

        public DdCustomFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        public DdCustomFileStream(System.IO.Stream stream) : base(stream) { }
        #endregion

        #region Read
        /// <summary>
        /// Returns the number of bytes read from the stream, not the number of frames. The pool is
        /// emptied first, so it holds only the frames completed by this call, possibly none.
        /// </summary>
        public override int Read(BufferPool bufferPool, int offset, int count)
        {
            bufferPool.Frame.Clear();
            DateTime preTime = DateTime.MinValue;

            byte[] buffer = new byte[count];
            int preRead = base.Read(buffer, offset, count);// baseread

            // Appending to TemporaryBuffer carries an incomplete record over to the next call.
            for (int i = 0; i <= preRead - 1; i++)
            {
                this.TemporaryBuffer.Add(buffer[i]);
            }

            while (this.TemporaryBuffer.Count >= (int)DataLength.ParallelSwrtFile)
            {
                // The time is parsed before the masking below, so it sees the raw record bytes.
                DateTime time = this.ParseDateParallel();
                // preTime is local, so only consecutive frames within one call are compared; a
                // clash with the last frame of an earlier call is not adjusted.
                if (DateTime.Equals(time, preTime)) time = time.AddMilliseconds(10.0); // 前回と時間が重複した場合は１０足す_2016/08/23
                preTime = time;
                // Keeps only the low nibble of the first 256 bytes, undoing Write, which stores
                // each nibble in both halves of a byte (0xAA becomes 0x0A).
                for (int j = 0; j <= 255; j++)
                {
                    this.TemporaryBuffer[j] = Convert.ToByte(this.TemporaryBuffer[j] & 15);
                }

                List<byte> value = null;

                switch (this.Format)
                {
                    case CommunicationFormat.Parallel:
                        value = new List<byte>();
                        if (this.FileVersion == 0)
                        {
                            value.AddRange(new byte[2]);
                        }
                        // Each byte pair becomes one byte, low nibble first: masked bytes 0x05 and
                        // 0x0A give 5 + 10*16 = 0xA5. The 256 bytes therefore yield 128 value
                        // bytes, or 130 with the version 0 prefix.
                        for (int j = 0; j <= 255; j += 2)
                        {
                            value.Add(Convert.ToByte(this.TemporaryBuffer[j] + this.TemporaryBuffer[j + 1] * 16));
                        }
                        break;

                    default:
                        // GetRange returns a copy, so the RemoveRange below does not change this
                        // value.
                        value = this.TemporaryBuffer.GetRange(0, (int)DataLength.ParallelSwrtFile);
                        break;
                }

                FrameBuffer item = new FrameBuffer(time, value.ToArray());
                bufferPool.Frame.Add(item);

                // Removing the consumed record lets the loop reach the next one; fewer than a
                // record's bytes are left for the next call.
                this.TemporaryBuffer.RemoveRange(0, (int)DataLength.ParallelSwrtFile);
            }

            return preRead;
        }


        #endregion

        #region Seek
        /// <summary>
        /// Records start at byte 0, so DataStart behaves like Begin. Current returns 0 without
        /// moving the position.
        /// </summary>
        public override long Seek(long offset, SeekMode mode)
        {
            long retVal = 0L;

            switch (mode)
            {
                case SeekMode.Begin:
                    retVal = base.Seek(offset, System.IO.SeekOrigin.Begin);
                    break;
                case SeekMode.Current:
                    retVal = 0L;
                    break;
                case SeekMode.DataStart:
                    retVal = base.Seek(offset, System.IO.SeekOrigin.Begin);
                    break;
                case SeekMode.End:
                    retVal = base.Seek(offset, System.IO.SeekOrigin.End);
                    break;
            }
            return retVal;
        }
        #endregion

        #region Write
        /// <summary>
        /// Builds one record in a zeroed buffer of record length, payload first. The timestamp is
        /// then written over its fixed indices, so any payload bytes at those indices are lost.
        /// </summary>
        public override void Write(FrameBuffer entity)
        {
            byte[] buffer = new byte[(int)DataLength.ParallelSwrtFile];

            switch (this.Format)
            {
                case CommunicationFormat.Parallel:
                    // Each value byte fills two record bytes, so at most half the buffer can be
                    // used, and the loop stops at length - 2. With a 130-byte value and a 256-byte
                    // record, length is min(129, 128) = 128 and 127 source bytes are copied.
                    int length = Math.Min(entity.Value.Length - 1, Convert.ToInt32(buffer.Length / 2.0)); // 書き込み長さ
                    int offset = this.FileVersion == 0 ? 2 : 0; // オフセット
                    for (int i = 0; i <= length - 2; i++)
                    {
                        int sourceIndex = i + offset;
                        int lowIndex = i * 2;
                        // The low nibble goes to the even byte and the high nibble to the odd
                        // byte, each duplicated in both halves: 0xA5 writes 0x55, then 0xAA.
                        int lowNibble = entity.Value[sourceIndex] & 15;
                        buffer[lowIndex] = Convert.ToByte(lowNibble * 16 + lowNibble);
                        int highIndex = i * 2 + 1;
                        int highNibble = (entity.Value[sourceIndex] & 240) >> 4;
                        buffer[highIndex] = Convert.ToByte(highNibble * 16 + highNibble);

                    }
                    break;
                default:
                    for (int i = 0; i <= entity.Value.Length - 1; i++)
                    {
                        int tmp = entity.Value[i] & 15;
                        buffer[i] = Convert.ToByte(tmp * 16 + tmp);
                    }
                    break;
            }

            // Year is split into a low byte and a high byte at index 249 (2016 gives 0xE0 and
            // 0x07); month and day are stored as plain binary.
            buffer[(int)ParallelSwrtDataIndex.Year] = Convert.ToByte(entity.Time.Year % 256);
            buffer[249] = Convert.ToByte(entity.Time.Year / 256);
            buffer[(int)ParallelSwrtDataIndex.Month] = Convert.ToByte(entity.Time.Month);
            buffer[(int)ParallelSwrtDataIndex.Day] = Convert.ToByte(entity.Time.Day);
            // Hour, minute and second are stored as BCD: 23 becomes 2*16 + 3 = 0x23.
            buffer[(int)ParallelSwrtDataIndex.Hour] = Convert.ToByte(entity.Time.Hour / 10 * 16 + entity.Time.Hour % 10);
            buffer[(int)ParallelSwrtDataIndex.Minute] = Convert.ToByte(entity.Time.Minute / 10 * 16 + entity.Time.Minute % 10);
            buffer[(int)ParallelSwrtDataIndex.Second] = Convert.ToByte(entity.Time.Second / 10 * 16 + entity.Time.Second % 10);
            // Milliseconds are cut to hundredths before BCD: 567 ms gives 56, stored as 0x56.
            int msec = entity.Time.Millisecond / 10;
            buffer[(int)ParallelSwrtDataIndex.MilliSecond] = Convert.ToByte(msec / 10 * 16 + msec % 10);

            this.Write(buffer);
            this.RecordCount += 1;

            return;
        }

        public override void Write(AbstractFileHeader header)
        {
            if (header is DdCustomFileHeader entity) Write(entity);
        }

        /// <summary>
        /// Writes nothing, because the record layout used by GetRecord and GetRecordCount starts at
        /// byte 0.
        /// </summary>
        public void Write(DdCustomFileHeader header) { }
        #endregion

        /// <summary>
        /// Integer division drops a trailing partial record.
        /// </summary>
        public override int GetRecordCount()
        {
            return Convert.ToInt32(this.Length / (long)DataLength.ParallelSwrtFile);
        }

        /// <summary>
        /// Moves the stream position to the record, decodes it through Read into a fresh pool and
        /// leaves the position just after that record.
        /// </summary>
        public override FrameBuffer GetRecord(int index)
        {
            this.Position = index * (int)DataLength.ParallelSwrtFile;
            BufferPool preBufferPool = new BufferPool();
            this.Read(preBufferPool, 0, (int)DataLength.ParallelSwrtFile);
            return preBufferPool.Frame[0];
        }
    }
}
