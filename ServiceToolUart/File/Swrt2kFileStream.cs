/*
 * Reads and writes the older SWRT2K data file: a 512-byte Swrt2kFileHeader followed by fixed
 * records of DataLength.ParallelSwrtFile bytes, each carrying one data nibble per byte and a
 * timestamp. Read adds the bytes it gets to TemporaryBuffer, cuts whole records off the front into
 * bufferPool.Frame, and leaves any partial record there for the next call. Format decides whether
 * a record is handed over as is or repacked into serial command and data bytes, and
 * Write(FrameBuffer) reverses that packing. Writing the header leaves the position at 512, the
 * same point that Seek with SeekMode.DataStart goes to.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.File
{
    /// <summary>
    /// SWRT2K旧型式のデータファイルストリーム
    /// </summary>
    public class Swrt2kFileStream : DataFileStream
    {
        /// <summary>
        /// ファイル資格
        /// </summary>
        public int FileVersion { get; set; }

        /// <summary>
        /// データ変換モード
        /// </summary>
        public CommunicationFormat Format { get; set; }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        public Swrt2kFileStream(string path)
            : base(path)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        public Swrt2kFileStream(string path, FileMode mode)
            : base(path, mode)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        public Swrt2kFileStream(string path, FileMode mode, FileAccess access)
            : base(path, mode, access)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        public Swrt2kFileStream(string path, FileMode mode, FileAccess access, FileShare share)
            : base(path, mode, access, share)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        public Swrt2kFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
            : base(path, mode, access, share, bufferSize)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT2K旧型式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        /// <param name="options">その他のファイル オプションを表す FileOptions の値</param>
        public Swrt2kFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// データファイルストリームを初期化する
        /// </summary>
        /// <param name="stream">基になるストリーム</param>
        public Swrt2kFileStream(Stream stream)
            : base(stream)
        {
        }

        /// <summary>
        /// フレームの読込
        /// </summary>
        /// <param name="bufferPool">読込先のバッファープール</param>
        /// <param name="offset">オフセット</param>
        /// <param name="count">読込数</param>
        /// <returns>バイト数</returns>
        public override int Read(BufferPool bufferPool, int offset, int count)
        {
            // Frame holds only the frames decoded by this call.
            bufferPool.Frame.Clear();
            // This is a local, so duplicate timestamps are spotted only within one call, and each
            // date is compared only with the previous frame's date.
            DateTime lastDate = DateTime.MinValue;
            byte[] buffer = new byte[count];
            var len = base.Read(buffer, offset, count);
            for (int j = 0; j <= len - 1; j++)
            {
                TemporaryBuffer.Add(buffer[j]);
            }

            // Each pass consumes one full record; if fewer bytes than a record remain, they stay
            // buffered.
            while (TemporaryBuffer.Count >= (int)DataLength.ParallelSwrtFile)
            {
                DateTime date = default;
                // Records whose date does not parse are skipped, but their bytes are still removed
                // below. The date is read before the mask below rewrites TemporaryBuffer in place.
                if (TryParseDateParallel(ref date))
                {
                    // 書込み日時が重複した場合は、10ミリ秒加算する
                    if (DateTime.Equals(date, lastDate))
                    {
                        // For example, two frames stamped 10:00:00.000 become 10:00:00.000 and
                        // 10:00:00.010.
                        date = date.AddMilliseconds(10);
                    }
                    lastDate = date;

                    // Serial keeps bytes 0–3 whole because their high nibbles carry the command
                    // bytes rebuilt below; the loop needs a record of at least 256 bytes.
                    for (int j = Format == CommunicationFormat.Serial ? 4 : 0; j <= 255; j++)
                    {
                        TemporaryBuffer[j] = Convert.ToByte(TemporaryBuffer[j] & 0x0F);
                    }

                    List<byte> work;
                    if (Format == CommunicationFormat.Serial)
                    {
                        work = [];

                        // TH2 and TH3 rebuild the bytes that Write splits into the high nibbles of
                        // work[0..1] and work[2..3]. TH4 and TH5 rebuild the first two data bytes
                        // from the low nibbles. For example, 0x1A, 0x2B, 0x3C, 0x4D give TH2 0x21,
                        // TH3 0x43, TH4 0xBA and TH5 0xDC.
                        byte TH2 = Convert.ToByte((((TemporaryBuffer[0] & 0xF0) / 16) + (TemporaryBuffer[1] & 0xF0)));
                        byte TH3 = Convert.ToByte((((TemporaryBuffer[2] & 0xF0) / 16) + (TemporaryBuffer[3] & 0xF0)));
                        byte TH4 = Convert.ToByte((TemporaryBuffer[0] & 0x0F) + ((TemporaryBuffer[1] & 0x0F) * 16));
                        byte TH5 = Convert.ToByte((TemporaryBuffer[2] & 0x0F) + ((TemporaryBuffer[3] & 0x0F) * 16));

                        work.AddRange([TH2, TH3, TH4, TH5]);

                        // Each pair of masked bytes from 4–255 becomes one byte, low nibble first:
                        // 0x05 then 0x0A give 0xA5. This yields 126 bytes, so a serial frame is
                        // 130 bytes long.
                        for (int j = 4; j <= 255; j += 2)
                        {
                            byte D5 = Convert.ToByte(TemporaryBuffer[j] + (TemporaryBuffer[j + 1] * 16));
                            work.Add(D5);
                        }
                    }
                    else
                    {
                        // Parallel frames keep the whole record, including the timestamp bytes,
                        // with bytes 0–255 already masked.
                        work = TemporaryBuffer.GetRange(0, (int)DataLength.ParallelSwrtFile);
                    }

                    bufferPool.Frame.Add(new FrameBuffer(date, work.ToArray()));
                }
                // Runs even when the date fails to parse, so a bad record is dropped instead of
                // blocking the buffer.
                TemporaryBuffer.RemoveRange(0, (int)DataLength.ParallelSwrtFile);
            }
            // Returns the number of bytes read from the stream, not the number of frames.
            return len;
        }

        /// <summary>
        /// フレームのシーク
        /// </summary>
        /// <param name="offset">オフセット位置</param>
        /// <param name="mode">開始位置</param>
        /// <returns>オフセットの位置</returns>
        public override long Seek(long offset, SeekMode mode)
        {
            // A mode not listed below leaves the position alone and returns 0.
            long position = 0;
            switch (mode)
            {
                case SeekMode.Begin:
                    position = base.Seek(offset, SeekOrigin.Begin);
                    break;
                case SeekMode.DataStart:
                    // The offset is counted from the end of the 512-byte header.
                    position = base.Seek(512 + offset, SeekOrigin.Begin);
                    break;
                case SeekMode.End:
                    position = base.Seek(offset, SeekOrigin.End);
                    break;
            }
            return position;
        }

        /// <summary>
        /// フレームの書込
        /// </summary>
        /// <param name="entity">フレームエンティティ</param>
        public override void Write(FrameBuffer entity)
        {
            // The record starts zeroed, so any bytes the frame does not fill are written as 0.
            byte[] work = new byte[(int)DataLength.ParallelSwrtFile];

            if (Format == CommunicationFormat.Serial)
            {
                // The first two bytes of Value are skipped; the command nibbles set below take
                // their place.
                var span = entity.Value.Slice(2, entity.Value.Length - 2);
                // The loop runs loopCount - 1 times, and each span byte becomes two bytes with its
                // nibble repeated: 0xA5 gives 0x55, then 0xAA.
                int loopCount = Math.Min(span.Length - 1, Convert.ToInt32(work.Length / 2));
                for (int i = 0; i <= loopCount - 2; i++)
                {
                    int lowIndex = i * 2;
                    int lowNibble = span[i] & 0x0F;
                    work[lowIndex] = Convert.ToByte((lowNibble * 16) + lowNibble);

                    int highIndex = (i * 2) + 1;
                    int highNibble = (span[i] & 0xF0) >> 4;
                    work[highIndex] = Convert.ToByte((highNibble * 16) + highNibble);
                }

                // Overwrites the high nibbles of work[0..3] with the command bytes while keeping
                // the data nibbles, which Read masks out. For example, UpperCommand 0x21 puts 1 in
                // the high nibble of work[0] and 2 in the high nibble of work[1].
                work[0] = Convert.ToByte(((entity.UpperCommand & 0x0F) * 16) + (work[0] & 0x0F));
                work[1] = Convert.ToByte((entity.UpperCommand & 0xF0) + (work[1] & 0x0F));
                work[2] = Convert.ToByte(((entity.LowerCommand & 0x0F) * 16) + (work[2] & 0x0F));
                work[3] = Convert.ToByte((entity.LowerCommand & 0xF0) + (work[3] & 0x0F));
            }
            else
            {
                // Each Value byte keeps only its low nibble, duplicated, so 0x07 becomes 0x77;
                // Value must not be longer than the record.
                for (int i = 0; i <= entity.Value.Length - 1; i++)
                {
                    int val = entity.Value[i] & 0x0F;
                    work[i] = Convert.ToByte((val * 16) + val);
                }
            }

            // ファイル出力ヘッダー部
            work[(int)ParallelSwrtDataIndex.Year] = Convert.ToByte(entity.Time.Year % 256);
            // The timestamp is written after the data, so it overwrites any data at these indices;
            // the year's low byte goes at Year and its high byte here at 249.
            work[249] = Convert.ToByte(entity.Time.Year / 256);
            work[(int)ParallelSwrtDataIndex.Month] = Convert.ToByte(entity.Time.Month);
            work[(int)ParallelSwrtDataIndex.Day] = Convert.ToByte(entity.Time.Day);
            // Hour, minute and second are stored as BCD, so 14:37:05 gives 0x14, 0x37 and 0x05.
            work[(int)ParallelSwrtDataIndex.Hour] = Convert.ToByte(((entity.Time.Hour / 10) * 16) + (entity.Time.Hour % 10));  //WDATA
            work[(int)ParallelSwrtDataIndex.Minute] = Convert.ToByte(((entity.Time.Minute / 10) * 16) + (entity.Time.Minute % 10));
            work[(int)ParallelSwrtDataIndex.Second] = Convert.ToByte(((entity.Time.Second / 10) * 16) + (entity.Time.Second % 10));
            // Hundredths of a second are stored as BCD: 460 ms and 469 ms both give 46, stored as
            // 0x46.
            int msec = entity.Time.Millisecond / 10;//25msec以下切り捨て
            work[(int)ParallelSwrtDataIndex.MilliSecond] = Convert.ToByte(((msec / 10) * 16) + (msec % 10));

            // 書込み
            Write(work);
            // Counts only frame records; writing the header does not touch it.
            RecordCount++;
        }

        /// <summary>
        /// ヘッダーの書込
        /// </summary>
        /// <param name="header">ヘッダーエンティティ</param>
        public override void Write(AbstractFileHeader header)
        {
            // Header types other than Swrt2kFileHeader are ignored without error.
            if (header is Swrt2kFileHeader data)
            {
                Write(data);
            }
        }

        /// <summary>
        /// ヘッダーの書込
        /// </summary>
        /// <param name="header">ヘッダーエンティティ</param>
        public void Write(Swrt2kFileHeader header)
        {
            // Rewinds to the start, writes the 512-byte header over whatever is there, and stays
            // just after it, so the next record starts at 512.
            Seek(0, SeekOrigin.Begin);
            Write(header.Data);
            Seek(0, SeekOrigin.Current);
        }
    }
}
