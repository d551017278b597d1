/*
 * Reads and writes a binary file made of a header followed by framed records. The header holds a
 * 3-byte ASCII name, a 2-byte stored length, two packed version bytes, a system type byte, a data
 * type byte and a UTF-8 comment ending in 0xFF. Each record frame is STX, an 8-digit ASCII length,
 * a 16-character timestamp, the inverted data bytes as hex text, then ETX. Record lookups go
 * through the lazy scan in GetRecordIndexes, which caches STX offsets in _recordIndexesCache so
 * later calls resume after the last known record. GetRecord decodes the bytes between two STX
 * offsets with ParseFrames and merges them with GetCompactedFrame when Format.UseCommand() is
 * true, while Read(BufferPool, ...) decodes incrementally and carries an unfinished frame over in
 * TemporaryBuffer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using ServiceToolUart.Entity;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.File
{
    /// <summary>
    /// DDファイルクラス
    /// </summary>
    public class Dd5FileStream : DataFileStream
    {
        /// <summary>
        /// ヘッダ部終了文字
        /// </summary>
        public byte HeaderEtx => 0xFF;

        /// <summary>
        /// データ部開始文字
        /// </summary>
        public byte DataStx => 0x02;

        /// <summary>
        /// データ部終了文字
        /// </summary>
        public byte DataEtx => 0x03;

        /// <summary>
        /// 受診したフレームフォーマット
        /// </summary>
        public CommunicationFormat Format { get; set; }

        /// <summary>
        /// Maps each record's zero-based index to its head. CreateRecordHead adds keys in
        /// increasing order, so GetRecordIndexes can replay them by key 0..Count-1 and then resume
        /// scanning after the last one.
        /// </summary>
        private SortedDictionary<int, RecordHead> _recordIndexesCache = new();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        public Dd5FileStream(string path) : base(path) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        public Dd5FileStream(string path, FileMode mode) : base(path, mode) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        /// <param name="access">アクセス権</param>
        public Dd5FileStream(string path, FileMode mode, FileAccess access) : base(path, mode, access) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        /// <param name="access">アクセス権</param>
        /// <param name="share">共有権</param>
        public Dd5FileStream(string path, FileMode mode, FileAccess access, FileShare share) : base(path, mode, access, share) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        /// <param name="access">アクセス権</param>
        /// <param name="share">共有権</param>
        /// <param name="bufferSize">バッファーサイズ</param>
        public Dd5FileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize) : base(path, mode, access, share, bufferSize) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="mode">モード</param>
        /// <param name="access">アクセス権</param>
        /// <param name="share">共有権</param>
        /// <param name="bufferSize">バッファーサイズ</param>
        /// <param name="options">その他のファイルオプション</param>
        public Dd5FileStream(string path, FileMode mode, FileAccess access, FileShare share, int bufferSize, FileOptions options) : base(path, mode, access, share, bufferSize, options) { }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="stream">基になるデータストリーム</param>
        public Dd5FileStream(Stream stream) : base(stream) { }
        #region Read

        /// <summary>
        /// 指定したバッファにオフセットで指定した場所からcountバイト ファイルのバイトを書き込む
        /// </summary>
        /// <param name="bufferPool">バッファの格納先</param>
        /// <param name="offset">オフセット</param>
        /// <param name="count">書き込むオフセット</param>
        /// <returns>読みだしたバイト数 終端到達時は0</returns>
        public override int Read(BufferPool bufferPool, int offset, int count)
        {
            var buffer = new byte[count];
            // rsize is the byte count from the base stream and is returned unchanged, so callers
            // learn how much was read, not how many frames were decoded.
            var rsize = base.Read(buffer, offset, count);

            // フレームベースで解析できるようにバイトを溜めておくリストに追加
            for (int i = 0; i <= rsize - 1; i++)
            {
                // TemporaryBuffer already starts with the unfinished frame kept by the previous
                // call, so the new bytes continue that frame.
                TemporaryBuffer.Add(buffer[i]);
            }

            int dataStxIndex = -1;                     // Dataモード時のSTXのインデックス
            var measure = new List<byte>();            // 電文受け取り一時領域
            bufferPool.Frame.Clear();                  // フレーム全削除
            var dataIndex = 0;
            var dataBuffer = new List<byte>();

            // Outside a frame only STX matters; inside, bytes collect in measure until ETX. In
            // measure, index 0 is STX, 1-8 are the length digits, 9-24 the timestamp and 25 onward
            // the hex data.
            for (int i = 0; i <= TemporaryBuffer.Count - 1; i++)
            {
                if (dataStxIndex != -1)
                {
                    // Dataモード
                    if (TemporaryBuffer[i] == DataEtx)
                    {
                        // とれるだけのデータ取れたら終了
                        var dateString = System.Text.Encoding.ASCII.GetString(measure.GetRange(9, 16).ToArray());
                        // The 16 characters are yyyyMMddHHmmssff as written by Write(FrameBuffer);
                        // the appended "0" turns hundredths into milliseconds, so a trailing
                        // "12304512" becomes "12:30:45.120".
                        var svalue = DateTime.Parse($"{dateString[..4]}/{dateString.Substring(4, 2)}/{dateString.Substring(6, 2)} {dateString.Substring(8, 2)}:{dateString.Substring(10, 2)}:{dateString.Substring(12, 2)}.{dateString.Substring(14, 2)}0");
                        bufferPool.Frame.Add(new FrameBuffer(svalue, dataBuffer.ToArray()));

                        measure.Clear();
                        dataStxIndex = -1;
                    }
                    else
                    {
                        measure.Add(TemporaryBuffer[i]);

                        // Above 25 means the byte just added sits past STX, the 8 length digits
                        // and the 16 timestamp characters, so only data characters are
                        // hex-decoded; the length field is never checked.
                        if (measure.Count > 25)
                        {
                            // データ部を16進数に通すマン
                            var hr = Convert.ToByte(Convert.ToChar(TemporaryBuffer[i]).ToString(), 16);
                            // Even characters give the high nibble; the following odd character
                            // adds the low nibble and inverts the sum, undoing the inversion in
                            // Write(FrameBuffer): "3A" gives 0x30, then ~(0x30 + 0x0A) = 0xC5.
                            if ((dataIndex & 1) == 0)
                            {
                                dataBuffer.Add((byte)(hr << 4));
                            }
                            else
                            {
                                dataBuffer[^1] = (byte)~(dataBuffer[^1] + hr);
                            }
                            dataIndex += 1;
                        }
                    }
                }
                else if (TemporaryBuffer[i] == DataStx)
                {
                    // dataStxIndex only works as an in-frame flag. Resetting dataIndex and
                    // dataBuffer starts the nibble pairing afresh for this frame.
                    dataStxIndex = i;
                    dataIndex = 0;
                    dataBuffer.Clear();
                    measure.Add(TemporaryBuffer[i]);
                }
            }

            TemporaryBuffer.Clear();
            // Only bytes from the last unmatched STX survive, so the next call rescans that frame
            // from its STX and decodes it whole; bytes outside any frame are dropped.
            TemporaryBuffer.AddRange(measure.ToArray());

            return rsize;
        }

        /// <summary>
        /// 引数で渡されたヘッダーオブジェクトにヘッダ部分を読み込む
        /// </summary>
        /// <param name="header">読み込み先のヘッダオブジェクト 本クラスの場合Dd5FileHeader</param>
        /// <returns>読みだしたバイト数</returns>
        public override int Read(AbstractFileHeader header)
        {
            int rsize = 0;
            // The cast throws InvalidCastException for any other header type.
            var ddHeader = (Dd5FileHeader)header;

            // シリアスネーム
            var temp3 = new byte[3];
            // rsize also counts the bytes skipped by Seek, so it equals the number of bytes the
            // header takes up to and including the 0xFF.
            rsize += Read(temp3);
            ddHeader.SoftwareName = System.Text.Encoding.ASCII.GetString(temp3);

            // ヘッダ全長
            Seek(2, SeekOrigin.Current);
            rsize += 2;

            // バージョン
            var temp2 = new byte[2];
            rsize += Read(temp2);
            ddHeader.Version = $"{(temp2[0] / 22)}.{temp2[0] % 22}.{temp2[1] / 22}.{temp2[1] % 22}" ;

            // システムタイプ
            var temp1 = new byte[1];
            rsize += Read(temp1);
            ddHeader.SystemType = (SystemType)temp1[0];

            // データ区分
            Seek(1, SeekOrigin.Current);
            rsize += 1;

            // コメント
            var binComment = new List<byte>();
            // Stops at 0xFF or end of stream; the 0xFF is consumed but left out of the comment.
            while (Length > Position)
            {
                var temp = new byte[1];
                rsize += Read(temp);

                if (HeaderEtx == temp[0])
                {
                    // ヘッダ部終了文字が来ていたら終わり
                    break;
                }

                binComment.Add(temp[0]);
            }
            ddHeader.Comment = System.Text.Encoding.UTF8.GetString(binComment.ToArray());

            return rsize;
        }

        #endregion

        #region Seek

        /// <summary>
        /// 基準位置からのオフセットを探す
        /// </summary>
        /// <param name="offset">バイト単位のシーク オフセット</param>
        /// <param name="mode">オフセットの計算元の基準を決めるSeekMode列挙体の値</param>
        /// <returns>現在のストリームの位置</returns>
        public override long Seek(long offset, SeekMode mode)
        {
            long val = 0;
            // Any other SeekMode value leaves the stream where it is and returns 0.
            switch (mode)
            {
                case SeekMode.Begin:
                    val = base.Seek(offset, System.IO.SeekOrigin.Begin);
                    break;

                case SeekMode.DataStart:
                    // The 2-byte header length follows the 3-byte name, at offset 3.
                    base.Seek(3, System.IO.SeekOrigin.Begin);
                    var temps = new byte[2];

                    Read(temps, 0, temps.Length);
                    // BitConverter uses the machine's byte order, the same order
                    // Write(Dd5FileHeader) stores it in.
                    var header_length = BitConverter.ToInt16(temps, 0);

                    base.Seek(header_length, System.IO.SeekOrigin.Current);
                    // The data start is 5 + stored length + 1, and offset counts from there. With
                    // a header of 10 + comment bytes, this lands on the first record only when the
                    // stored length equals the comment byte count plus 4.
                    base.Seek(1, System.IO.SeekOrigin.Current);
                    val = base.Seek(offset, System.IO.SeekOrigin.Current);
                    break;

                case SeekMode.End:
                    val = base.Seek(offset, System.IO.SeekOrigin.End);
                    break;
            }

            return val;
        }

        #endregion

        #region write
        public override void Write(FrameBuffer entity)
        {
            // 16 characters, matching the measure.GetRange(9, 16) slice used when reading.
            string date_time = entity.Time.ToString("yyyyMMddHHmmssff");
            var temp = new byte[entity.Value.Length];
            var datas = string.Empty;
            entity.Value.CopyTo(temp);

            // データベースに保存されているのは正の数なので、反転して戻す
            for (int offset = 0; offset <= temp.Length - 1; offset++)
            {
                // Inverting before hex encoding is undone by the ~ in the readers: 0xC5 becomes
                // 0x3A, written "3A".
                var rawValue = Convert.ToByte(~temp[offset] & 0xff);
                // Padding to two characters per byte keeps the readers' even/odd nibble pairing
                // aligned.
                datas += ((int)rawValue).IntegerToHexString().PadLeft(2, '0');
            }
            datas = datas.ToUpper();

            var writeDatas = System.Text.Encoding.ASCII.GetBytes(datas);

            var buffer = new List<byte>();
            buffer.Add(DataStx);
            // Counts timestamp plus hex characters only, not STX, the field itself or ETX: one
            // data byte gives 16 + 2 = 18, written "00000018".
            int iLength = date_time.Length + writeDatas.Length;
            buffer.AddRange(System.Text.Encoding.ASCII.GetBytes(iLength.ToString().PadLeft(8, '0')));
            buffer.AddRange(System.Text.Encoding.ASCII.GetBytes(date_time));
            buffer.AddRange(writeDatas);
            buffer.Add(DataEtx);

            // The frame goes at the current Position, replacing whatever bytes are there.
            Write(buffer.ToArray());
            RecordCount++;
        }

        public override void Write(AbstractFileHeader header)
        {
            // Headers of any other type are ignored without error.
            var ddHeader = header as Dd5FileHeader;
            if (ddHeader != null)
            {
                Write(ddHeader);
            }
        }

        public void Write(Dd5FileHeader header)
        {
            var writeBuffer = new List<byte>();

            // シリアスネーム
            writeBuffer.AddRange(System.Text.Encoding.ASCII.GetBytes(header.SoftwareName));

            // ヘッダ全長
            writeBuffer.AddRange(BitConverter.GetBytes((short)header.HeaderLength));

            // バージョン
            var maxlength = 4;

            var checkedStr = header.Version;
            for (int checkChar = 0; checkChar <= header.Version.Length - 1; checkChar++)
            {
                if (!int.TryParse(header.Version[checkChar].ToString(), out var _))
                {
                    checkedStr = checkedStr.Replace(header.Version[checkChar].ToString(), string.Empty);
                }
            }
            checkedStr = checkedStr.PadLeft(maxlength, '0');
            // Each digit pair becomes tens*22 + units: "12" gives 24 and "34" gives 70, as
            // Read(AbstractFileHeader) expects.
            writeBuffer.Add(System.Convert.ToByte(int.Parse(checkedStr.AsSpan(0, 2))/10 * 22 + int.Parse(checkedStr.AsSpan(0, 2)) % 10));
            writeBuffer.Add(System.Convert.ToByte(int.Parse(checkedStr.AsSpan(2, 2))/10 * 22 + int.Parse(checkedStr.AsSpan(2, 2)) % 10));

            // システムタイプ
            writeBuffer.Add(System.Convert.ToByte(header.SystemType));

            // データ区分
            writeBuffer.Add(System.Convert.ToByte(header.DataTypes));

            // コメント
            writeBuffer.AddRange(System.Text.Encoding.UTF8.GetBytes(header.Comment));

            // ヘッダ部終了文字
            writeBuffer.Add(System.Convert.ToByte(HeaderEtx));

            // The header is always written at the start of the file. Records already behind an
            // earlier header move with it, so a longer or shorter comment keeps them whole.
            var records = Array.Empty<byte>();
            // The records are located with the existing header's stored length and copied into
            // memory before the header bytes are overwritten; doing it afterwards would read from
            // the wrong offset.
            if (Length > 0)
            {
                Seek(0, SeekMode.DataStart);
                records = new byte[Length - Position];
                ReadExactly(records);
            }
            base.Seek(0, SeekOrigin.Begin);
            Write(writeBuffer.ToArray());
            Write(records);
            // Cuts off leftover bytes when the new header is shorter than the old one.
            SetLength(Position);
            base.Seek(0, SeekOrigin.Current);
        }

        #endregion

        #region GetRecords

        /// <summary>
        /// レコードの件数を取得して返す
        /// </summary>
        /// <returns>レコードの件数 0の場合はレコードが存在しない</returns>
        public override int GetRecordCount()
        {
            // Runs the whole index scan, so afterwards the cache holds every record.
            return GetRecordIndexes().Count();
        }

        public override FrameBuffer GetRecord(int index)
        {
            // The two heads are this record's STX and the next one's, which bound its bytes. An
            // index past the last record leaves the array empty and indexes[0] throws. Position is
            // set only after ToArray because the scan itself moves the stream.
            var indexes = GetRecordIndexes().Skip(index).Take(2).ToArray();

            Position = indexes[0].StxPosition;

            // The last record runs to the end of the file.
            var lastIndex = indexes.Length == 1 ? Length : indexes[1].StxPosition;
            var length = Convert.ToInt32(lastIndex - Position);

            var temp = new byte[length];
            Read(temp, 0, length);

            // In command format a record covers every frame up to the next flagged STX, so all of
            // them are parsed and merged; otherwise a record is one frame.
            if (Format.UseCommand())
            {
                return GetCompactedFrame(ParseFrames(temp));
            }
            else
            {
                // First throws when the span holds no complete STX..ETX frame.
                return ParseFrames(temp).First();
            }
        }

        #endregion

        #region Privates

        /// <summary>
        /// A lazy iterator: it replays the cache, then scans on from the last cached STX. A caller
        /// that stops early, as GetRecord does with Take, also stops the scan, and a later call
        /// resumes it; each step moves the stream Position.
        /// </summary>
        private IEnumerable<RecordHead> GetRecordIndexes()
        {
            var recordIndex = 0;

            while (recordIndex <= _recordIndexesCache.Count - 1)
            {
                yield return _recordIndexesCache[recordIndex];
                recordIndex += 1;
            }

            var startPosition = 0L;
            var seekMode = SeekMode.DataStart;

            if (_recordIndexesCache.Count > 0)
            {
                // The +1 skips the STX already recorded so it is not counted twice.
                startPosition = _recordIndexesCache.Last().Value.StxPosition + 1;
                seekMode = SeekMode.Begin;
            }

            Seek(startPosition, seekMode);

            var analysisData = new List<byte>();
            startPosition = Position;
            // Bytes written while the enumeration is running lie beyond the snapshot and are not
            // scanned.
            var lengthSnapShot = Length;
            long totalReadSize = 0;
            // Starts at the last cached key so the first new record gets index Count.
            recordIndex = _recordIndexesCache.Count - 1;
            while (lengthSnapShot > startPosition + totalReadSize)
            {
                var buffer = new byte[BufferSize];
                var readSize = Read(buffer, 0, buffer.Length);
                analysisData.AddRange(buffer.Take(readSize));

                totalReadSize += readSize;
                var currentPosition = startPosition + totalReadSize;

                var completedParsePosition = analysisData.Count;
                for (int index = 0; index <= analysisData.Count - 1; index++)
                {
                    var current = index;
                    if (analysisData[current] == DataStx)
                    {
                        if (Format.UseCommand())
                        {
                            // Offset 27 skips STX, 8 length digits, 16 timestamp characters and
                            // the first data byte's two hex characters. The flag is the second
                            // data byte: "FF" (0x46 0x46 in ASCII) decodes, after inversion, to
                            // 0x00.
                            var checkFgIndex = current + 1 + 8 + 16 + 2;
                            if (analysisData.Count < checkFgIndex + 2)
                            {
                                // The flag characters have not arrived yet, so bytes from this STX
                                // on are kept and checked again after the next read.
                                completedParsePosition = current;
                                break;
                            }
                            if (analysisData[checkFgIndex] == 0x46 && analysisData[checkFgIndex + 1] == 0x46)
                            {
                                recordIndex += 1;
                                // currentPosition - analysisData.Count is the file offset of
                                // analysisData[0]: starting at 100 with 50 bytes held, a match at
                                // 10 lies at 150 - 50 + 10 = 110.
                                yield return this.CreateRecordHead(recordIndex, currentPosition - analysisData.Count + current);
                            }
                        }
                        else
                        {
                            recordIndex += 1;
                            yield return this.CreateRecordHead(recordIndex, currentPosition - analysisData.Count + current);
                        }
                    }
                }
                // Drops only the bytes already scanned; a kept STX is re-examined at the front of
                // the list on the next pass.
                analysisData.RemoveRange(0, completedParsePosition);
            }
        }

        private RecordHead CreateRecordHead(int index, long stxPosition)
        {
            var result = new RecordHead(index, stxPosition);
            // SortedDictionary.Add throws ArgumentException if the index is already present.
            _recordIndexesCache.Add(index, result);

            return result;
        }

        /// <summary>
        /// Decodes exactly as Read(BufferPool, ...) does, but over a fixed array with no
        /// carry-over, so a frame without its ETX yields nothing. Frames are produced lazily.
        /// </summary>
        private IEnumerable<FrameBuffer> ParseFrames(byte[] buffer)
        {
            // フレームベースで解析できるようにバイトを溜めておくリストに追加

            int dataStxIndex = -1;
            var measure = new List<byte>();
            var dataIndex = 0;
            var dataBuffer = new List<byte>();


            for (int index = 0; index <= buffer.Length - 1; index++)
            {
                if (dataStxIndex != -1)
                {
                    // Dataモード
                    if (buffer[index] == DataEtx)
                    {
                        // とれるだけのデータ取れたら終了
                        var dateString = System.Text.Encoding.ASCII.GetString(measure.GetRange(9, 16).ToArray());
                        var svalue = DateTime.Parse($"{dateString[..4]}/{dateString.Substring(4, 2)}/{dateString.Substring(6, 2)} {dateString.Substring(8, 2)}:{dateString.Substring(10, 2)}:{dateString.Substring(12, 2)}.{dateString.Substring(14, 2)}0");
                        yield return new FrameBuffer(svalue, dataBuffer.ToArray());

                        measure.Clear();
                        dataStxIndex = -1;
                    }
                    else
                    {
                        measure.Add(buffer[index]);

                        if (measure.Count > 25)
                        {
                            // データ部を16進数に通すマン
                            var hr = Convert.ToByte(Convert.ToChar(buffer[index]).ToString(), 16);
                            if ((dataIndex & 1) == 0)
                            {
                                dataBuffer.Add((byte)(hr << 4));
                            }
                            else
                            {
                                dataBuffer[^1] = (byte)~(dataBuffer[^1] + hr);
                            }
                            dataIndex += 1;
                        }
                    }
                }
                else if (buffer[index] == DataStx)
                {
                    dataStxIndex = index;
                    dataIndex = 0;
                    dataBuffer.Clear();
                    measure.Add(buffer[index]);
                }
            }
        }

        /// <summary>
        /// Rebuilds one record from its frames, giving each frame a 128-byte slot chosen by
        /// LowerCommand.
        /// </summary>
        private FrameBuffer GetCompactedFrame(IEnumerable<FrameBuffer> frames)
        {
            var compactedFrames = new List<FrameBuffer>();
            var addedTimeStamps = new List<DateTime>();
            var currentTime = DateTime.MinValue;
            List<byte>? dataBuffer = null;

            foreach (var frame in frames)
            {
                // A LowerCommand 0 frame starts a record; frames before the first one are skipped
                // because dataBuffer is still null.
                if (frame.LowerCommand == 0)
                {
                    // The buffer is saved, but the list itself is kept rather than replaced, so
                    // the frames that follow write over the same list.
                    if (dataBuffer != null && dataBuffer.Count != 0)
                    {
                        // 前のフレームを保存
                        compactedFrames.Add(new FrameBuffer(currentTime, dataBuffer.ToArray()));
                        addedTimeStamps.Add(currentTime);
                    }

                    if (dataBuffer == null)
                    {
                        dataBuffer = new List<byte>();
                    }

                    currentTime = frame.Time;
                }

                if (dataBuffer != null)
                {
                    // LowerCommand 2 with 130 values writes slots 256..383; values 128 and 129
                    // fall outside the slot and are dropped.
                    var offsetStart = frame.LowerCommand * 128;
                    for (var offset = 0; offset <= frame.Value.Length - 1; offset++)
                    {
                        var dataIndex = offsetStart + offset;
                        if (dataIndex < (frame.LowerCommand + 1) * 128)
                        {
                            // The buffer is zero-filled up to dataIndex, so slots not yet
                            // received stay 0.
                            while (dataBuffer.Count <= dataIndex)
                            {
                                dataBuffer.Add(0x00);
                            }
                            dataBuffer[dataIndex] = frame.Value[offset];
                        }
                    }
                }
            }

            // Adds the final buffer unless a buffer with the same timestamp was already saved.
            if (!addedTimeStamps.Contains(currentTime) && dataBuffer != null && dataBuffer.Count != 0)
            {
                compactedFrames.Add(new FrameBuffer(currentTime, dataBuffer.ToArray()));
            }

            // Only the first merged frame is returned; First throws InvalidOperationException when
            // no LowerCommand 0 frame brought data.
            return compactedFrames.First();
        }

        #endregion

        #region InnerType

        [StructLayout(LayoutKind.Auto)]
        private readonly struct RecordHead
        {
            /// <summary>
            /// Index is the frame's key in _recordIndexesCache; StxPosition is the absolute file
            /// offset of its STX byte.
            /// </summary>
            public readonly int Index;
            public readonly long StxPosition;
            public RecordHead(int index, long stxPosition)
            {
                Index = index;
                StxPosition = stxPosition;
            }
        }

        #endregion
    }
}
