/*
 * Reads and writes a table file made of 64 four-byte attribute records followed, from offset 256,
 * by each table's data bytes. Read walks the records from the stream's current position, turns
 * each one into a TableEntity, groups the entities by address and then fills each group's Data
 * from the data area. Write does the reverse for one entity per call: it puts the record in a slot
 * and the Data at the entity's address plus 256. The slot is the running count kept in _count,
 * unless CompliantFileType is SWRT; then the two-digit number in the entity name picks it.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.File;

/// <summary>
/// ファイルストリーム
/// </summary>
public partial class BinaryTableFileStream : MasterFileStream
{
    /// <summary>
    /// 書込みカウント
    /// </summary>
    private int _count = 0;

    /// <summary>
    /// ファイルパスを指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    public BinaryTableFileStream(string path) : this(path, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None)
    {
    }

    /// <summary>
    /// ファイルパスと作成または初期化された方法を指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルの開き方</param>
    public BinaryTableFileStream(string path, System.IO.FileMode mode) : this(path, mode, System.IO.FileAccess.Read, System.IO.FileShare.Read, 8, System.IO.FileOptions.None)
    {
    }

    /// <summary>
    /// ファイルパス、作成または初期化された方法、ファイルへのアクセス方法を指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルの開き方</param>
    /// <param name="access">ファイルへのアクセス</param>
    public BinaryTableFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access) : this(path, mode, access, System.IO.FileShare.Read, 8, System.IO.FileOptions.None)
    {
    }

    /// <summary>
    /// ファイルパス、作成または初期化された方法、ファイルへのアクセス方法、他のファイルとの共有を指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルの開き方</param>
    /// <param name="access">ファイルへのアクセス</param>
    /// <param name="share">ファイルの共有アクセス</param>
    public BinaryTableFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share) : this(path, mode, access, share, 8, System.IO.FileOptions.None)
    {
    }

    /// <summary>
    /// ファイルパス、作成または初期化された方法、ファイルへのアクセス方法、他のファイルとの共有、バッファーサイズを指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルの開き方</param>
    /// <param name="access">ファイルへのアクセス</param>
    /// <param name="share">ファイルの共有アクセス</param>
    /// <param name="bufferSize">バッファーサイズ</param>
    public BinaryTableFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize) : this(path, mode, access, share, bufferSize, System.IO.FileOptions.None)
    {
    }

    /// <summary>
    /// ファイルパス、作成または初期化された方法、ファイルへのアクセス方法、他のファイルとの共有、バッファーサイズ、追加のファイルオプションを指定するファイルストリームを初期化
    /// </summary>
    /// <param name="path">ファイルパス</param>
    /// <param name="mode">ファイルの開き方</param>
    /// <param name="access">ファイルへのアクセス</param>
    /// <param name="share">ファイルの共有アクセス</param>
    /// <param name="bufferSize">バッファーサイズ</param>
    /// <param name="options">ファイルオプション</param>
    public BinaryTableFileStream(string path, System.IO.FileMode mode, System.IO.FileAccess access, System.IO.FileShare share, int bufferSize, System.IO.FileOptions options) : base(path, mode, access, share, bufferSize, options)
    {
    }

    /// <summary>
    /// ストリームを使用してファイルストリームを初期化
    /// </summary>
    /// <param name="stream">入力元ストリーム</param>
    public BinaryTableFileStream(System.IO.Stream stream) : base(stream)
    {
    }

#pragma warning disable CS1591 // 必要な XML コメントがありません

    /// <summary>
    /// Fills collection with the tables described by the 64 header records and returns 0; the
    /// caller's list is emptied first, so anything already in it is lost.
    /// </summary>
    public override int Read(System.Collections.Generic.List<TableEntity> collection)
    {
        collection.Clear();

        int readBytes = 0;

        //テーブルファイルのアドレス情報群を取得
        for (int i = 0; i <= 63; i++)
        {
            // Each record is four bytes in the order Write lays them out: length, display flag and
            // two address bytes; the flag byte is rewritten below so a stored 1 becomes 8 and
            // anything else becomes 4.
            byte[] buffer = new byte[4];
            readBytes += this.Read(buffer, 0, buffer.Length);

            //表示ビット設定
            buffer[1] = System.Convert.ToByte(buffer[1] == 1 ? 8 : 4);

            //エンティティを生成
            TableEntity entity = new(buffer);
            // The record index 0–63 serves as both Name and Type, so an entity from Read carries
            // no name that the SWRT pattern in Write would match.
            entity.Name = i.ToString();
            entity.Type = i.ToString();

            // Only records whose Address, as decoded by the TableEntity constructor, is zero or
            // above are kept.
            if (entity.Address >= 0)
            {
                collection.Add(entity);
            }
        }

        // Sort order comes from TableEntity's own comparison; the address walk below relies on the
        // keys coming out in ascending address order.
        collection.Sort();

        //テーブルデータ位置から256byteシークしたら指定のテーブル値取得して、エンティティにセットする
        //テーブル番号昇順に並び変えている前提

        //データ取得アドレスをマップ更新したマップ
        GenericMultiMap<int, TableEntity> entityMap = new();
        foreach (TableEntity entity in collection)
        {
            // Several records may share one address; the multimap keeps them all under one key so
            // each of them receives the same bytes.
            entityMap.Add(entity.Address, entity);
        }

        System.Collections.Generic.List<int> addresses = new();
        addresses.AddRange(entityMap.Keys);

        for (int i = 0; i <= addresses.Count - 2; i++)
        {
            int baseAddress = addresses[i];
            // A table's length is the gap to the next address: with keys 0, 16 and 48, the first
            // group gets 16 bytes read from offset 256 and the second gets 32 bytes from offset
            // 272.
            int lengthAddress = addresses[i + 1] - baseAddress;

            //テーブルファイルの256Byteは属性定義群
            this.Seek(baseAddress + 256, System.IO.SeekOrigin.Begin);

            byte[] buffer = new byte[lengthAddress];
            // The whole buffer is appended even if Read returns fewer bytes, so a short read
            // leaves trailing zeros in Data.
            this.Read(buffer, 0, buffer.Length);

            //同一アドレスにデータをセットする
            foreach (TableEntity entity in entityMap[baseAddress])
            {
                entity.Data.AddRange(buffer);
            }
        }

        //テーブルファイルの256Byteは属性定義群
        this.Seek(addresses[addresses.Count - 1] + 256, System.IO.SeekOrigin.Begin);

        // The last address has no following key to bound it, so up to 60000 bytes are read from
        // its data offset; all 60000 buffer bytes are appended, zero-filled past the end of the
        // stream.
        byte[] buf = new byte[60000];
        readBytes += this.Read(buf, 0, buf.Length);

        //同一アドレスにデータをセットする
        foreach (TableEntity entity in entityMap[addresses[addresses.Count - 1]])
        {
            entity.Data.AddRange(buf);
        }

        return 0;
    }

    /// <summary>
    /// Writes one entity as a 4-byte record in the header area plus its Data at Address + 256; each
    /// call that writes advances _count, in SWRT mode too.
    /// </summary>
    public override void Write(TableEntity entity)
    {
        //既定：S-WRT
        int count = _count;

        // In SWRT mode the slot comes from the name, not the call order, and an entity that cannot
        // be placed is dropped without advancing _count; the _count > 63 check stops writing after
        // 64 of them.
        if (CompliantFileType == FileType.SWRT)
        {
            if (_count > 63)
            {
                return;
            }

            // The name must hold "T" and a digit, then later a two-digit number in angle brackets:
            // for "T4 Sensor <07>", NO is "07", giving slot 7.
            System.Text.RegularExpressions.Match match = RegexTarget().Match(entity.Name);
            if (!match.Success)
            {
                return;
            }

            if (!int.TryParse(match.Result("${NO}"), out int no))
            {
                return;
            }
            // Two digits allow 00–99, so 64–99 are rejected here to keep the slot inside the
            // 64-record header.
            if (no < 0 || no > 63)
            {
                return;
            }

            count = no;
        }

        System.Collections.Generic.List<byte> bytes = new();

        //データ属性群の書き込み
        byte[] data = new byte[4];
        //長さ
        data[0] = entity.Length;
        //表示フォーマット（4bit or 8bit）
        if (entity.Bit == 8 || entity.Bit == 5)
        {
            // Bit 8 or 5 stores flag 1, which Read turns back into 8; any other Bit stores 0 and
            // reads back as 4.
            data[1] = 1;
        }
        else
        {
            data[1] = 0;
        }
        //アドレス
        data[2] = System.Convert.ToByte((entity.Address + 256) % 256);
        // The stored value is Address + 256, low byte first: Address 304 gives 560, stored as 48
        // then 2. Convert.ToByte throws OverflowException when the high byte would pass 255
        // (Address 65280 or more) or when the parts go negative (Address below -256).
        data[3] = System.Convert.ToByte((entity.Address + 256) / 256);

        bytes.AddRange(data);
        bytes.AddRange(entity.Data);

        //番号順で先頭から4Byteごとで書いていく
        this.Seek(count * 4, System.IO.SeekOrigin.Begin);
        // Slot count covers bytes count*4 to count*4+3, so slots 0–63 fill exactly the first 256
        // bytes that the data offsets skip.
        this.Write(bytes.ToArray(), 0, 4);

        //書き込み位置にBook情報を書く
        this.Seek(entity.Address + 256, System.IO.SeekOrigin.Begin);
        // Data goes to the absolute offset Address + 256; entities whose ranges overlap overwrite
        // each other in call order.
        this.Write(bytes.ToArray(), 4, bytes.Count - 4);

        _count++;
    }

    /// <summary>
    /// Captures BIT as one digit and NO as exactly two digits between literal angle brackets; Write
    /// reads only NO.
    /// </summary>
    [System.Text.RegularExpressions.GeneratedRegex("T(?<BIT>\\d{1}).*\\<(?<NO>\\d{2})\\>", System.Text.RegularExpressions.RegexOptions.Compiled)]
    private static partial System.Text.RegularExpressions.Regex RegexTarget();
#pragma warning restore CS1591 // 必要な XML コメントがありません
}
