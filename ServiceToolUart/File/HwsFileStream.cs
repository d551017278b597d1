/*
 * Reads and writes a file made of a header block followed by fixed-size records, each carrying
 * five interleaved frames plus an ASCII date and time. Read splits each record into five frames
 * with timestamps one millisecond apart, keeping a partial record in TemporaryBuffer for the next
 * call. The header is cached in _header on the first header read or write. Appending a record with
 * Write updates the cached counts and rewrites the header at the start of the file, then returns
 * to the end. GetRecordCount takes its result from those header counts, not from the file length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ServiceToolUart.Entity;

namespace ServiceToolUart.File
{
    public class HwsFileStream : DataFileStream
    {
        /// <summary>
        /// The first header read or written. Write(FrameBuffer) and GetRecordCount depend on it,
        /// and later header reads do not replace it.
        /// </summary>
        Dd4FileHeader _header;

        #region コンストラクタ
        public HwsFileStream(string path) : base(path) { }

        public HwsFileStream(string path, System.IO.FileMode mode) : base(path, mode) { }

        public HwsFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : base(path, mode, access) { }

        public HwsFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : base(path, mode, access, share) { }

        public HwsFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : base(path, mode, access, share, bufferSize) { }

        public HwsFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        public HwsFileStream(System.IO.Stream stream) : base(stream) { }
        #endregion

        #region Read
        /// <summary>
        /// Returns the number of bytes read from the stream. The pool is cleared first and gets
        /// five frames for each complete record.
        /// </summary>
        public override int Read(BufferPool bufferPool, int offset, int count)
        {
            bufferPool.Frame.Clear();
            DateTime retValue = DateTime.MinValue;
            const int RECORD_SIZE = (int)DataLength.HwsFile; // 638bytes

            byte[] buffer = new byte[count];
            int preRead = this.Read(buffer);

            // Bytes are appended to TemporaryBuffer, so a record split across calls is completed
            // by the next call.
            for (int i = 0; i <= preRead - 1; i++)
            {
                this.TemporaryBuffer.Add(buffer[i]);
            }

            // The date (10 ASCII characters at the Year index, in the yyyy/MM/dd form that Write
            // produces) and the time (8 characters at the Hour index) are joined and parsed with
            // DateTime.Parse. Parsing follows the current culture, and an unparsable record throws
            // FormatException.
            while (this.TemporaryBuffer.Count >= RECORD_SIZE)
            {
                // この記録ファイルは時間データがまとめて
                // Index620〜 time
                // Index628〜 date
                // で記録されているため
                retValue = DateTime.Parse($"{Encoding.ASCII.GetString(this.TemporaryBuffer.ToArray(), (int)HwsDataIndex.Year, 10)} {Encoding.ASCII.GetString(this.TemporaryBuffer.ToArray(), (int)HwsDataIndex.Hour, 8)}");

                // Five channels of 134 bytes each; the first two bytes of every channel serve as
                // its frame header.
                byte[,] multiplexingBuffer = new byte[5, 134];// buffer[620]
                const int LENGTH = 620; // ヘッダー2byte消すと620。間違いではない。

                // Bytes are interleaved by channel: byte i goes to channel i % 5 at column i / 5 +
                // 2, so byte 7 lands in channel 2, column 3. The 620 bytes fill columns 2 to 125,
                // leaving columns 126 to 133 zero.
                for (int i = 0; i <= LENGTH - 1; i++)
                {
                    int index = i % 5;
                    int line = i / 5; // int型で割るため小数点以下切り捨てとなる。
                    multiplexingBuffer[index, line + 2] = this.TemporaryBuffer[i]; // 2はヘッダー部オフセット
                }

                for (int j = 0; j <= multiplexingBuffer.GetLength(0) - 1; j++)
                {
                    byte[] value = new byte[134];
                    for (int i = 0; i <= multiplexingBuffer.GetLength(1) - 1; i++)
                    {
                        value[i] = multiplexingBuffer[j, i];
                    }
                    value[1] = Convert.ToByte(j);// ヘッダーのindex部を書き換える。

                    // The five frames get times t, t+1 ms, up to t+4 ms, which keeps them distinct
                    // and in channel order when frames are sorted by time.
                    FrameBuffer item = new FrameBuffer(retValue, value);
                    bufferPool.Frame.Add(item);

                    // 　1ms加算
                    retValue = retValue.AddMilliseconds(1);
                }

                // Drops the whole record, including the time bytes that follow the 620 data bytes.
                this.TemporaryBuffer.RemoveRange(0, RECORD_SIZE);
            }

            return preRead;
        }

        /// <summary>
        /// Reads the header fields in file order from the current position, so the caller must
        /// first put the stream at byte 0. The Int16 values use BitConverter's machine byte order.
        /// Returns the total bytes read, which is 128 for a full header.
        /// </summary>
        public override int Read(AbstractFileHeader header)
        {
            int subValue = 0;
            Dd4FileHeader fileHeader = (Dd4FileHeader)header;

            byte[] bufferRecordStart = new byte[2];
            subValue += this.Read(bufferRecordStart);
            fileHeader.RecordStart = BitConverter.ToInt16(bufferRecordStart, 0);

            byte[] bufferRecordEnd = new byte[2];
            subValue += this.Read(bufferRecordEnd);
            fileHeader.RecordEnd = BitConverter.ToInt16(bufferRecordEnd, 0);

            byte[] bufferRecordMax = new byte[2];
            subValue += this.Read(bufferRecordMax);
            fileHeader.RecordMax = BitConverter.ToInt16(bufferRecordMax, 0);

            byte[] bufferInterval = new byte[2];
            subValue += this.Read(bufferInterval);
            fileHeader.Interval = BitConverter.ToInt16(bufferInterval, 0);

            byte[] bufferComment = new byte[100];
            subValue += this.Read(bufferComment);
            // The comment, refrigerant and reserve strings keep any leading spaces that Write
            // added as padding.
            fileHeader.Comment = Encoding.ASCII.GetString(bufferComment);

            byte[] bufferFileVersion = new byte[2];
            subValue += this.Read(bufferFileVersion);
            fileHeader.FileVersion = BitConverter.ToInt16(bufferFileVersion, 0);

            byte[] bufferReserve1 = new byte[2];
            subValue += this.Read(bufferReserve1);
            fileHeader.Reserve1 = BitConverter.ToInt16(bufferReserve1, 0);

            byte[] bufferRefrigerant = new byte[4];
            subValue += this.Read(bufferRefrigerant);
            fileHeader.Refrigerant = Encoding.ASCII.GetString(bufferRefrigerant);

            byte[] bufferReserve2 = new byte[12];
            subValue += this.Read(bufferReserve2);
            fileHeader.Reserve2 = Encoding.ASCII.GetString(bufferReserve2);

            // Only the first header read is cached; the object passed in is filled either way.
            if (this._header == null) this._header = fileHeader;

            return subValue;
        }
        #endregion

        #region Seek
        /// <summary>
        /// DataStart skips the header block, which Write(Dd4FileHeader) writes at full record
        /// length, so offset 0 means the first record. Current returns 0 without moving.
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
                    retVal = base.Seek((int)DataLength.HwsFile + offset, System.IO.SeekOrigin.Begin);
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
        /// Requires _header to have been set by an earlier header read or write. Stamps the date
        /// and time into the record and appends it at the current position. It then increments
        /// RecordEnd and RecordMax and rewrites the header, which leaves the position at the end
        /// for the next append.
        /// </summary>
        public override void Write(FrameBuffer entity)
        {
            const int BUFFER_SIZE = (int)DataLength.HwsFile; // 638bytes

            byte[] buffer = new byte[BUFFER_SIZE];
            // CopyTo throws if the value is longer than the record; a shorter value leaves the
            // remaining bytes zero.
            entity.Value.CopyTo(buffer);

            // In custom formats '/' and ':' stand for the current culture's date and time
            // separators; Read parses them back with DateTime.Parse.
            byte[] temporaryBuffer = Encoding.ASCII.GetBytes(entity.Time.ToString("yyyy/MM/dd"));
            for (int i = 0; i <= temporaryBuffer.Length - 1; i++)
            {
                buffer[(int)HwsDataIndex.Year + i] = temporaryBuffer[i];
            }

            temporaryBuffer = Encoding.ASCII.GetBytes(entity.Time.ToString("HH:mm:ss"));
            for (int i = 0; i <= temporaryBuffer.Length - 1; i++)
            {
                buffer[(int)HwsDataIndex.Hour + i] = temporaryBuffer[i];
            }

            this.Write(buffer);
            this._header.RecordEnd += 1;
            this._header.RecordMax += 1;
            this.Write(this._header);
            this.RecordCount += 1;
        }

        public override void Write(AbstractFileHeader header)
        {
            if (header is Dd4FileHeader fileHeader) Write(fileHeader);
        }

        /// <summary>
        /// Builds a header block of full record length, with fields at offsets 0, 2, 4, 6, 8, 108,
        /// 110, 112 and 116, in the same order that Read(AbstractFileHeader) expects.
        /// </summary>
        public void Write(Dd4FileHeader header)
        {
            byte[] buffer = new byte[(int)DataLength.HwsFile];

            byte[] value1 = BitConverter.GetBytes(header.RecordStart);
            for (int i = 0; i <= value1.Length - 1; i++)
            {
                buffer[0 + i] = value1[i];
            }

            byte[] value2 = BitConverter.GetBytes(header.RecordEnd);
            for (int i = 0; i <= value2.Length - 1; i++)
            {
                buffer[2 + i] = value2[i];
            }

            byte[] value3 = BitConverter.GetBytes(header.RecordMax);
            for (int i = 0; i <= value3.Length - 1; i++)
            {
                buffer[4 + i] = value3[i];
            }

            byte[] value4 = BitConverter.GetBytes(header.Interval);
            for (int i = 0; i <= value4.Length - 1; i++)
            {
                buffer[6 + i] = value4[i];
            }

            // PadLeft right-aligns each string in its fixed field with leading spaces; a string
            // that is already at or over the width is not shortened.
            byte[] value5 = Encoding.ASCII.GetBytes(header.Comment.PadLeft(100, ' '));
            for (int i = 0; i <= value5.Length - 1; i++)
            {
                buffer[8 + i] = value5[i];
            }

            byte[] value6 = BitConverter.GetBytes(header.FileVersion);
            for (int i = 0; i <= value6.Length - 1; i++)
            {
                buffer[108 + i] = value6[i];
            }

            byte[] value7 = BitConverter.GetBytes(header.Reserve1);
            for (int i = 0; i <= value7.Length - 1; i++)
            {
                buffer[110 + i] = value7[i];
            }

            byte[] value8 = Encoding.ASCII.GetBytes(header.Refrigerant.PadLeft(4, ' '));
            for (int i = 0; i <= value8.Length - 1; i++)
            {
                buffer[112 + i] = value8[i];
            }

            byte[] value9 = Encoding.ASCII.GetBytes(header.Reserve2.PadLeft(12, ' '));
            for (int i = 0; i <= value9.Length - 1; i++)
            {
                buffer[116 + i] = value9[i];
            }

            // The header is always rewritten at byte 0, so it must stay the first block of the
            // file.
            this.Seek(0L, System.IO.SeekOrigin.Begin);
            this.Write(buffer);
            this.Seek(0L, System.IO.SeekOrigin.End); // 念のため末尾に戻しておく
            if (this._header == null) this._header = header;
        }
        #endregion

        /// <summary>
        /// If no header is cached, loads it from byte 0, which moves the stream position.
        /// </summary>
        public override int GetRecordCount()
        {
            if (this._header == null)
            {
                this.Seek(0L, SeekMode.Begin);
                this.Read(new Dd4FileHeader());
            }

            int result;
            // When RecordStart < RecordEnd the count is RecordMax; otherwise it is RecordMax +
            // RecordEnd - RecordStart. For example, RecordMax 100, RecordStart 40 and RecordEnd 10
            // give 70.
            if (this._header.RecordStart < this._header.RecordEnd)
            {
                result = this._header.RecordMax;
            }
            else
            {
                result = this._header.RecordMax + this._header.RecordEnd - this._header.RecordStart;
            }
            return result;
        }
    }
}
