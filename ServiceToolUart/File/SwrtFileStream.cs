/*
 * Reads and writes SWRT data files: a header from SwrtFileHeader followed by fixed records whose
 * size depends on Format. Serial records are DataLength.SerialSwrtFile bytes, passed through
 * unchanged apart from the timestamp. Parallel records are DataLength.ParallelSwrtFile bytes
 * holding one nibble per byte, masked on read and duplicated into both nibbles on write. Read adds
 * incoming bytes to TemporaryBuffer, turns each whole record into a FrameBuffer in
 * bufferPool.Frame, and keeps any partial record for the next call. Seek with SeekMode.DataStart
 * skips the header, 268 or 768 bytes depending on the format.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.File
{
    /// <summary>
    /// SWRT形式のデータファイルストリーム
    /// </summary>
    public class SwrtFileStream : DataFileStream
    {
        /// <summary>
        /// データ変換モード
        /// </summary>
        public CommunicationFormat Format { get; set; }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        public SwrtFileStream(string path)
            : base(path)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        public SwrtFileStream(string path, FileMode mode)
            : base(path, mode)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        public SwrtFileStream(string path, FileMode mode, FileAccess access)
            : base(path, mode, access)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式データファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        public SwrtFileStream(string path, FileMode mode, FileAccess access, FileShare share)
            : base(path, mode, access, share)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式ファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        public SwrtFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize)
            : base(path, mode, access, share, bufferSize)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// SWRT形式ファイルストリームを初期化する
        /// </summary>
        /// <param name="path">データファイルのパス</param>
        /// <param name="mode">ファイルを開く方法を指定</param>
        /// <param name="access">ファイルにアクセスする方法を示すオプションを定数</param>
        /// <param name="share">同じファイルに対して開かれる可能性のある他のハンドルの共有方法を決定するオプションを定数</param>
        /// <param name="bufferSize">ストリームのバッファーのサイズ。 既定のバッファー サイズは 8 です。</param>
        /// <param name="options">その他のファイル オプションを表す FileOptions の値</param>
        public SwrtFileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options)
            : base(path, mode, access, share, bufferSize, options)
        {
        }

        /// <summary>
        /// コンストラクタ
        /// ファイルストリームを初期化する
        /// </summary>
        /// <param name="stream">基になるストリーム</param>
        public SwrtFileStream(Stream stream)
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
            // Frame holds only the frames from this call.
            bufferPool.Frame.Clear();
            byte[] buffer = new byte[count];
            // Up to count bytes are read; any bytes left over from the previous call are still at
            // the front of TemporaryBuffer.
            var len = base.Read(buffer);
            for (int j = 0; j <= len - 1; j++)
            {
                TemporaryBuffer.Add(buffer[j]);
            }
            // This is a local, so duplicate timestamps are adjusted only within one call, and only
            // against the previous frame.
            DateTime lastDate = DateTime.MinValue;

            //Serial mode
            if (Format == CommunicationFormat.Serial)
            {
                // Serial records keep all their bytes and get no duplicate-time adjustment.
                while (TemporaryBuffer.Count >= (int)DataLength.SerialSwrtFile)
                {
                    DateTime date = ParseDateSerial();

                    // The frame copies the record before it is removed, so later changes to
                    // TemporaryBuffer do not reach it.
                    bufferPool.Frame.Add(new FrameBuffer(date, TemporaryBuffer.GetRange(0, (int)DataLength.SerialSwrtFile).ToArray()));
                    TemporaryBuffer.RemoveRange(0, (int)DataLength.SerialSwrtFile);
                }
                return len;
            }
            else
            {
                // Parallel mode
                while (TemporaryBuffer.Count >= (int)DataLength.ParallelSwrtFile)
                {
                    // The date is parsed before the mask below rewrites TemporaryBuffer in place.
                    DateTime date = ParseDateParallel();

                    // 書込み日時が重複した場合は、10ミリ秒加算する
                    if (DateTime.Equals(date, lastDate))
                    {
                        // For example, two frames stamped 10:00:00.000 become .000 and .010.
                        date = date.AddMilliseconds(10);
                    }
                    lastDate = date;

                    //上位ビットクリア
                    for (int j = 0; j <= 255; j++)
                    {
                        TemporaryBuffer[j] = Convert.ToByte(TemporaryBuffer[j] & 0x0F);
                    }

                    // The frame is the whole record after masking, timestamp bytes included.
                    bufferPool.Frame.Add(new FrameBuffer(date, TemporaryBuffer.GetRange(0, (int)DataLength.ParallelSwrtFile).ToArray()));
                    TemporaryBuffer.RemoveRange(0, (int)DataLength.ParallelSwrtFile);
                }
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
            long position = 0;
            switch (mode)
            {
                case SeekMode.Begin:
                    position = base.Seek(offset, SeekOrigin.Begin);
                    break;
                case SeekMode.DataStart:
                    // 268 and 768 are the serial and parallel header sizes built by
                    // SwrtFileHeader.Data; any other SeekMode returns 0 without moving.
                    if (Format == CommunicationFormat.Serial)
                    {
                        position = base.Seek(268 + offset, SeekOrigin.Begin);
                    }
                    else
                    {
                        position = base.Seek(768 + offset, SeekOrigin.Begin);
                    }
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
            // Starts empty and is then sized by format, so any bytes the frame does not cover are
            // 0.
            byte[] work = [];
            if (Format == CommunicationFormat.Serial)
            {
                Array.Resize(ref work, (int)DataLength.SerialSwrtFile);

                // Value must fit in the record; its bytes go in unchanged before the timestamp
                // overwrites its fields.
                entity.Value.CopyTo(work);
                // The year's low byte goes at Year and its high byte at 127; hour, minute and
                // second are BCD, so 14:37:05 gives 0x14, 0x37 and 0x05.
                work[(int)SerialSwrtDataIndex.Year] = Convert.ToByte(entity.Time.Year % 256);
                work[127] = Convert.ToByte(entity.Time.Year / 256);
                work[(int)SerialSwrtDataIndex.Month] = Convert.ToByte(entity.Time.Month);
                work[(int)SerialSwrtDataIndex.Day] = Convert.ToByte(entity.Time.Day);
                work[(int)SerialSwrtDataIndex.Hour] = Convert.ToByte(((entity.Time.Hour / 10) * 16) + (entity.Time.Hour % 10));  //WDATA
                work[(int)SerialSwrtDataIndex.Minute] = Convert.ToByte(((entity.Time.Minute / 10) * 16) + (entity.Time.Minute % 10));
                work[(int)SerialSwrtDataIndex.Second] = Convert.ToByte(((entity.Time.Second / 10) * 16) + (entity.Time.Second % 10));
                // Hundredths of a second are stored as BCD: 460 ms and 469 ms both store 0x46.
                int msec = entity.Time.Millisecond / 10;//25msec以下切り捨て
                work[(int)SerialSwrtDataIndex.MilliSecond] = Convert.ToByte(((msec / 10) * 16) + (msec % 10));
            }
            else
            {
                Array.Resize(ref work, (int)DataLength.ParallelSwrtFile);

                // The loop below rewrites each copied byte, duplicating its low nibble: 0x07
                // becomes 0x77, and 0x3A becomes 0xAA.
                entity.Value.CopyTo(work);

                for (int i = 0; i <= entity.Value.Length - 1; i++)
                {
                    int val = entity.Value[i] & 0x0F;
                    work[i] = Convert.ToByte((val * 16) + val);
                }

                // ファイル出力ヘッダー部
                work[(int)ParallelSwrtDataIndex.Year] = Convert.ToByte(entity.Time.Year % 256);
                // Written after the data, so the timestamp replaces data at these indices; the
                // year's high byte goes at 249.
                work[249] = Convert.ToByte(entity.Time.Year / 256);
                work[(int)ParallelSwrtDataIndex.Month] = Convert.ToByte(entity.Time.Month);
                work[(int)ParallelSwrtDataIndex.Day] = Convert.ToByte(entity.Time.Day);
                work[(int)ParallelSwrtDataIndex.Hour] = Convert.ToByte(((entity.Time.Hour / 10) * 16) + (entity.Time.Hour % 10));  //WDATA
                work[(int)ParallelSwrtDataIndex.Minute] = Convert.ToByte(((entity.Time.Minute / 10) * 16) + (entity.Time.Minute % 10));
                work[(int)ParallelSwrtDataIndex.Second] = Convert.ToByte(((entity.Time.Second / 10) * 16) + (entity.Time.Second % 10));
                int msec = entity.Time.Millisecond / 10;//25msec以下切り捨て
                work[(int)ParallelSwrtDataIndex.MilliSecond] = Convert.ToByte(((msec / 10) * 16) + (msec % 10));
            }

            // 書込み
            Write(work);
            // Counts frame records only.
            RecordCount++;
        }

        /// <summary>
        /// ヘッダーの書込
        /// </summary>
        /// <param name="header">ヘッダーエンティティ</param>
        public override void Write(AbstractFileHeader header)
        {
            // Header types other than SwrtFileHeader are ignored.
            if (header is SwrtFileHeader data)
            {
                Write(data);
            }
        }

        /// <summary>
        /// ヘッダーの書込
        /// </summary>
        /// <param name="header">ヘッダーエンティティ</param>
        public void Write(SwrtFileHeader header)
        {
            // Writes header.Data, not NewData, at offset 0 and stays just after it, so records
            // follow the header. The header's own Format fixes its length, while DataStart uses
            // this stream's Format, so the two must match for the first record to land where
            // DataStart points.
            Seek(0, SeekOrigin.Begin);
            Write(header.Data);
            Seek(0, SeekOrigin.Current);
        }
    }
}
