/*
 * Reads and writes DD4 record files: a 128-byte header followed by fixed 8638-byte records, each
 * holding outdoor data spread five ways, 64 indoor blocks and the record's date and time as ASCII
 * text. Reading appends raw bytes to TemporaryBuffer and turns each whole record into frames in a
 * BufferPool; DataFileStream also reads TemporaryBuffer to find where a partial record starts.
 * Writing a record needs a cached header, because each record write increments the header's
 * counters and rewrites the header at offset 0 before moving back to the end.
 */
using System;
using System.Text;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    /// <summary>
    /// A 128-byte header is followed by 8638-byte records: 620 bytes of outdoor data interleaved
    /// five ways, 64 indoor blocks of 125 bytes from 620, the time at 8620 and the date at 8628.
    /// _header caches the first header read or written, and record writes update it.
    /// </summary>
    public class Dd4FileStream : DataFileStream
    {
        /// <summary>
        /// Null until the first Read(header) or Write(Dd4FileHeader); later headers do not replace
        /// it, so it stays the object whose RecordEnd and RecordMax each record write increments.
        /// </summary>
        Dd4FileHeader? _header;

        #region コンストラクタ
        public Dd4FileStream(string path) : base(path) { }

        public Dd4FileStream(string path, System.IO.FileMode mode) : base(path, mode) { }

        public Dd4FileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : base(path, mode, access) { }

        public Dd4FileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : base(path, mode, access, share) { }

        public Dd4FileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : base(path, mode, access, share, bufferSize) { }

        public Dd4FileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        public Dd4FileStream(System.IO.Stream stream) : base(stream) { }
        #endregion

        #region Read
        /// <summary>
        /// Each whole record becomes five 134-byte outdoor frames (LowerCommand 0-4) and one frame
        /// per indoor block that ends in 0xFF (LowerCommand 0x08 + block number), the reverse of
        /// ConvertController.WriteOccationFrames. A partial tail stays in TemporaryBuffer for the
        /// next call.
        /// </summary>
        public override int Read(BufferPool bufferPool, int offset, int count)
        {
            // Frame holds only this call's records; DataFileStream.Read(BufferPool) collects them
            // from each chunk before the next call clears Frame.
            bufferPool.Frame.Clear();
            const int RECORD_SIZE = (int)DataLength.Dd4File;
            const int OUTDOOR_LENGTH = (int)DataLength.OutUnit * 5; // 620
            // With the time text at 8620, (8620 - 620) / 125 gives the 64 indoor blocks between
            // the outdoor data and the time.
            const int INDOOR_COUNT = ((int)Dd4DataIndex.Hour - OUTDOOR_LENGTH) / (int)DataLength.InUnit; // 64

            // Up to count bytes are read from the current position; at end of file preRead is 0,
            // nothing is added and the chunk loop in DataFileStream.Read(BufferPool) stops.
            byte[] buffer = new byte[count];
            int preRead = this.Read(buffer);

            for (int i = 0; i <= preRead - 1; i++)
            {
                this.TemporaryBuffer.Add(buffer[i]);
            }

            // Only whole records are parsed; the bytes of a record still being read stay in
            // TemporaryBuffer, and ReadRecords moves the position back by their count.
            while (this.TemporaryBuffer.Count >= RECORD_SIZE)
            {
                byte[] record = this.TemporaryBuffer.GetRange(0, RECORD_SIZE).ToArray();
                // The 10-character date text at Year (e.g. 2016/08/23) and the 8-character time
                // text at Hour (e.g. 14:37:05), as Write stores them, are joined and parsed; text
                // that is no date makes DateTime.Parse throw a FormatException.
                DateTime retValue = DateTime.Parse($"{Encoding.ASCII.GetString(record, (int)Dd4DataIndex.Year, 10)} {Encoding.ASCII.GetString(record, (int)Dd4DataIndex.Hour, 8)}");

                // Outdoor bytes are interleaved round-robin, e.g. byte 7 -> frame 2, position 3.
                for (int j = 0; j <= 4; j++)
                {
                    // Byte 0 stays 0, byte 1 carries the lower command, and data starts at byte 2.
                    byte[] value = new byte[(int)DataLength.SerialSwrtFile];
                    value[1] = Convert.ToByte(j);
                    for (int i = j; i <= OUTDOOR_LENGTH - 1; i += 5)
                    {
                        value[i / 5 + 2] = record[i]; // 2はヘッダー部オフセット
                    }
                    bufferPool.Frame.Add(new FrameBuffer(retValue, value));
                    // Each following frame is 1 ms later than the one before it, so the frames of
                    // one record keep distinct, ordered times.
                    retValue = retValue.AddMilliseconds(1);
                }

                // An indoor block holds 124 data bytes and 0xFF when it was written.
                for (int n = 0; n <= INDOOR_COUNT - 1; n++)
                {
                    int blockOffset = OUTDOOR_LENGTH + (int)DataLength.InUnit * n;
                    // A block whose 125th byte is not 0xFF gives no frame, so one record yields
                    // from 5 to 69 frames.
                    if (record[blockOffset + 124] != 0xFF) continue;

                    byte[] value = new byte[(int)DataLength.SerialSwrtFile];
                    value[1] = Convert.ToByte(0x08 + n);
                    Array.Copy(record, blockOffset, value, 2, 124);
                    bufferPool.Frame.Add(new FrameBuffer(retValue, value));
                    retValue = retValue.AddMilliseconds(1);
                }

                // The parsed record is removed only after all its frames are added, so the next
                // loop pass starts at the following record.
                this.TemporaryBuffer.RemoveRange(0, RECORD_SIZE);
            }

            // Returns the bytes read from the stream, not the number of frames made; this can be
            // positive while no whole record is ready yet.
            return preRead;
        }

        /// <summary>
        /// Reads the 128-byte header at the current position. Throws InvalidCastException for a
        /// non-Dd4FileHeader.
        /// </summary>
        public override int Read(AbstractFileHeader header)
        {
            Dd4FileHeader fileHeader = (Dd4FileHeader)header;

            byte[] buffer = new byte[(int)DataLength.Dd4FileHeader];
            // subValue is the byte count read; the fields are parsed from the buffer even when
            // fewer than 128 bytes arrive.
            int subValue = this.Read(buffer);

            fileHeader.RecordStart = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.RecordStart);
            fileHeader.RecordEnd = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.RecordEnd);
            fileHeader.RecordMax = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.RecordMax);
            fileHeader.Interval = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.Interval);
            fileHeader.Comment = Encoding.ASCII.GetString(buffer, (int)Dd4FileHeaderIndex.Comment, 100);
            fileHeader.FileVersion = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.FileVersion);
            fileHeader.Reserve1 = BitConverter.ToInt16(buffer, (int)Dd4FileHeaderIndex.Reserve1);
            fileHeader.Refrigerant = Encoding.ASCII.GetString(buffer, (int)Dd4FileHeaderIndex.Refrigerant, 4);
            fileHeader.Reserve2 = Encoding.ASCII.GetString(buffer, (int)Dd4FileHeaderIndex.Reserve2, 12);

            // Only the first header read is cached; a later Read(header) fills the object passed
            // in but leaves the cached one in place.
            if (this._header == null) this._header = fileHeader;

            return subValue;
        }
        #endregion

        #region Seek
        public override long Seek(long offset, SeekMode mode)
        {
            long retVal = 0L;

            // DataStart counts from the first record, e.g. offset 0 lands at byte 128; Current and
            // any mode not listed return 0 and leave the position unchanged.
            switch (mode)
            {
                case SeekMode.Begin:
                    retVal = base.Seek(offset, System.IO.SeekOrigin.Begin);
                    break;
                case SeekMode.Current:
                    retVal = 0L;
                    break;
                case SeekMode.DataStart:
                    retVal = base.Seek((int)DataLength.Dd4FileHeader + offset, System.IO.SeekOrigin.Begin);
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
        /// A header must already be cached through Read(header) or Write(header), or this throws.
        /// Value may be at most 8638 bytes, and bytes 8620-8637 are overwritten by the time text.
        /// </summary>
        public override void Write(FrameBuffer entity)
        {
            // Bytes that the value does not fill stay 0 before the time text is written over its
            // fixed positions.
            byte[] buffer = new byte[(int)DataLength.Dd4File];
            entity.Value.CopyTo(buffer);

            Encoding.ASCII.GetBytes(entity.Time.ToString("yyyy/MM/dd")).CopyTo(buffer, (int)Dd4DataIndex.Year);
            Encoding.ASCII.GetBytes(entity.Time.ToString("HH:mm:ss")).CopyTo(buffer, (int)Dd4DataIndex.Hour);

            // The record goes to the current position, which Write(Dd4FileHeader) leaves at the
            // end of the file, so records are appended.
            this.Write(buffer);
            // Throws if no header is cached; the header is rewritten after each record so its
            // counts match the records written.
            this._header!.RecordEnd += 1;
            this._header.RecordMax += 1;
            this.Write(this._header);
            this.RecordCount += 1;
        }

        public override void Write(AbstractFileHeader header)
        {
            // A header of any other type is ignored without error.
            if (header is Dd4FileHeader fileHeader) Write(fileHeader);
        }

        /// <summary>
        /// Field offsets match Read(header). Strings are left-padded with spaces, as HWS writes
        /// them.
        /// </summary>
        public void Write(Dd4FileHeader header)
        {
            byte[] buffer = new byte[(int)DataLength.Dd4FileHeader];

            BitConverter.GetBytes(header.RecordStart).CopyTo(buffer, (int)Dd4FileHeaderIndex.RecordStart);
            BitConverter.GetBytes(header.RecordEnd).CopyTo(buffer, (int)Dd4FileHeaderIndex.RecordEnd);
            BitConverter.GetBytes(header.RecordMax).CopyTo(buffer, (int)Dd4FileHeaderIndex.RecordMax);
            BitConverter.GetBytes(header.Interval).CopyTo(buffer, (int)Dd4FileHeaderIndex.Interval);
            // The comment is right-aligned in its 100-byte field by padding spaces on the left,
            // and so are the two shorter strings below.
            Encoding.ASCII.GetBytes(header.Comment.PadLeft(100, ' ')).CopyTo(buffer, (int)Dd4FileHeaderIndex.Comment);
            BitConverter.GetBytes(header.FileVersion).CopyTo(buffer, (int)Dd4FileHeaderIndex.FileVersion);
            BitConverter.GetBytes(header.Reserve1).CopyTo(buffer, (int)Dd4FileHeaderIndex.Reserve1);
            Encoding.ASCII.GetBytes(header.Refrigerant.PadLeft(4, ' ')).CopyTo(buffer, (int)Dd4FileHeaderIndex.Refrigerant);
            Encoding.ASCII.GetBytes(header.Reserve2.PadLeft(12, ' ')).CopyTo(buffer, (int)Dd4FileHeaderIndex.Reserve2);

            // The header always goes to offset 0; the position then moves to the end, so the next
            // record write appends after the last record.
            this.Seek(0L, System.IO.SeekOrigin.Begin);
            this.Write(buffer);
            this.Seek(0L, System.IO.SeekOrigin.End);
            // As in Read(header), only the first header is cached, so Write(FrameBuffer) keeps
            // updating that same object.
            if (this._header == null) this._header = header;
        }
        #endregion
    }
}
