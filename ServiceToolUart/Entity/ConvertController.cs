using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;

using ServiceToolUart.Controller;
using ServiceToolUart.Documents;
using ServiceToolUart.File;

#if TRACE
using System.Diagnostics;
#endif

namespace ServiceToolUart.Entity;

/// <summary>
/// ファイル変換を処理する機能を表します。
/// </summary>
public class ConvertController : AbstractController
{
    private ConvertStateChangedEventHandler _convertStateChanged;

    /// <summary>
    /// 変換処理の状態更新を処理するメソッドを表します。
    /// </summary>
    /// <param name="sender">イベントの発生元。</param>
    /// <param name="e">イベントデータを格納している <see cref="ConvertStateChangedEventArgs"/>。</param>
    public delegate void ConvertStateChangedEventHandler(object sender, ConvertStateChangedEventArgs e);

    /// <summary>
    /// 変換元のエンティティを取得または設定します。
    /// </summary>
    public ConvertEntity SourceEntity { get; set; }
    /// <summary>
    /// 変換先のエンティティを取得または設定します。
    /// </summary>
    public ConvertEntity DestinationEntity { get; set; }
    /// <summary>
    /// 変換処理の現在の状態を取得します。
    /// </summary>
    public ProcessState State { get; private set; }

    /// <summary>
    /// 変換処理時、状態更新を通知する場合に発生します。
    /// </summary>
    public event ConvertStateChangedEventHandler ConvertStateChanged
    {
        add
        {
            _convertStateChanged += value;
        }
        remove
        {
            _convertStateChanged -= value;
        }
    }

    /// <summary>
    /// 変換処理を実行します。
    /// </summary>
    /// <remarks>変換処理に時間がかかる場合は、<see cref="BackgroundWorker"/>や
    /// <see cref="System.Threading.Thread"/>などを使用して別スレッドで処理を実行してください。</remarks>
    public override void Execute()
    {
        try
        {
            OnConvertStateChange(ProcessState.Standby);

            for (int i = 0; i <= SourceEntity.FilePathCollection.Count - 1; i++)
            {
                // 開始通知
                OnConvertStateChange(ProcessState.Running, SourceEntity.FilePathCollection[i], DestinationEntity.FilePathCollection[i]);

                Array readData = Read(SourceEntity.FilePathCollection[i]);
                Write(readData, DestinationEntity.FilePathCollection[i]);

                int progressPercentage = (i + 1) * 100 / SourceEntity.FilePathCollection.Count;
                OnProgressChange(Convert.ToInt32(progressPercentage));
            }

            OnProcessStateChange(ProcessState.Completed);

            // 完了通知
            OnConvertStateChange(ProcessState.Completed);
        }
        catch (Exception ex)
        {
            TraceWrite(ex);
            OnConvertStateChange(ProcessState.Error, ex);
            OnProcessStateChange(ProcessState.Error, ex);
        }
    }

    private Array Read(string filePath)
    {
        return Read(filePath,
            SourceEntity.FileType,
            SourceEntity.FileVersion,
            SourceEntity.SystemType,
            SourceEntity.CommunicationFormat);
    }

    private Array Read(string filePath,
       FileType type,
       int fileVersion,
       SystemType systemType,
       CommunicationFormat format)
    {
        var flyweight = new FileStreamFactory();

        // ファイル参照中であり、同期エラーが発生しないようスコープを使用
        using var stream = flyweight.GetFileStream(type, fileVersion, format, filePath, FileMode.Open);
        switch (stream)
        {
            case DataFileStream dataStream:
                var fileHeaderFactory = new FileHeaderFactory();
                var header = fileHeaderFactory.GetFileHeader(type, systemType, format);
                _ = dataStream.Read(header);
                dataStream.Seek(0, SeekMode.DataStart);

                var pool = new BufferPool();
                _ = dataStream.Read(pool);
                return pool.Frame.ToArray();
        }

        var masterStream = (MasterFileStream)stream;
        List<TableEntity> entities = [];
        _ = masterStream.Read(entities);
        return entities.ToArray();
    }

    private void Write(Array array, string filePath)
    {
        Write(array, filePath,
            DestinationEntity.FileType,
            DestinationEntity.FileVersion,
            DestinationEntity.SystemType,
            DestinationEntity.CommunicationFormat,
            DestinationEntity.CompliantType);
    }

    private void Write(Array array,
        string filePath,
        FileType fileType,
        int fileVersion,
        SystemType systemType,
        CommunicationFormat format,
        FileType compliantFileType)
    {
        var flyweight = new FileStreamFactory();

        // ファイル参照中であり、同期エラーが発生しないようスコープを使用
        using var stream = flyweight.GetFileStream(fileType, fileVersion, format, filePath, FileMode.Create, System.IO.FileAccess.Write);
        switch (stream)
        {
            case DataFileStream dataStream:
                WriteDataStream(dataStream,
                    array,
                    fileType,
                    systemType,
                    format);
                break;
            default:
                WriteMasterStream((MasterFileStream)stream,
                    array,
                    compliantFileType);
                break;
        }
    }

    private void WriteDataStream(DataFileStream dataStream,
        Array array,
        FileType fileType,
        SystemType systemType,
        CommunicationFormat format)
    {
        // ファイルヘッダの書き込み
        WriteDataHeader(dataStream, fileType, systemType, format);

        if (NeedOccationData(fileType, format))
        {
            // 帯域データ付き
            WriteOccationFrames(dataStream, array, fileType, systemType, format);
            return;
        }

        // パラレル通信時はフレームをそのまま書き込み
        WriteFrame(dataStream, array);
    }

    private void WriteDataHeader(DataFileStream dataStream,
        FileType fileType,
        SystemType systemType,
        CommunicationFormat format)
    {
        // ヘッダ情報
        var factory = new FileHeaderFactory();
        var header = factory.GetFileHeader(fileType, systemType, format);

        dataStream.Write(header);
    }

    private bool NeedOccationData(FileType fileType, CommunicationFormat format)
        => format == CommunicationFormat.Serial && (fileType == FileType.DD4 || fileType == FileType.Hws);

    private void WriteOccationFrames(DataFileStream dataStream,
        Array array,
        FileType fileType,
        SystemType systemType,
        CommunicationFormat format)
    {
        System.Int32 length = 0;
        System.Int32 index = 0;
        switch (fileType)
        {
            case FileType.DD4:
                length = (int)DataLength.Dd4File;
                index = 1;
                break;
            case FileType.Hws:
                length = (int)DataLength.HwsFile;
                index = 1;
                break;
        }

        WriteOccationFrames(dataStream,
            array,
            fileType,
            systemType,
            format,
            length,
            index);
    }

    private void WriteOccationFrames(DataFileStream dataStream,
        Array array,
        FileType fileType,
        SystemType systemType,
        CommunicationFormat format,
        int frameLength,
        int command2Index)
    {
        var pool = new BufferPool();
        var isFirst = true;

        int length = frameLength;

        byte[] buffer = new byte[length];

        DateTime time = DateTime.MinValue;

        foreach (FrameBuffer item in array)
        {
            if (pool.UsingReady)
                pool.MostRecently.Value.CopyTo(buffer);

            // 帯域データ付きの場合、対象位置のデータを
            // 該当帯域位置にセットする
            byte value = item.Value[command2Index]; // カウンタ値
            switch (value)
            {
                case 0x00:
                    if (!isFirst)
                        dataStream.Write(new FrameBuffer(time, buffer));
                    else
                        isFirst = false;
                    for (var i = 0; i <= 123; ++i)
                        buffer[i * 5 + value] = item.Value[i + command2Index + 1];
                    time = item.Time;
                    break;
                case 0x01:
                case 0x02:
                case 0x03:
                case 0x04:
                    for (int i = 0; i <= 123; i++)
                        buffer[i * 5 + value] = item.Value[i + command2Index + 1];
                    break;
                case 0x08:
                    int offset = (int)DataLength.OutUnit * 5 + (int)DataLength.InUnit * (value - 0x08);
                    for (int i = 0; i <= 123 && i + offset < buffer.Length; i++)
                        buffer[i + offset] = item.Value[i + command2Index + 1];
                    if (124 + offset < buffer.Length)
                        buffer[124 + offset] = 0xff;
                    break;
            }
        }
        dataStream.Write(new FrameBuffer(time, buffer));
    }

    private void WriteFrame(DataFileStream dataStream, Array array)
    {
        foreach (var frame in array)
            dataStream.Write((FrameBuffer)frame);
    }

    private void WriteMasterStream(MasterFileStream masterStream,
        Array array,
        FileType compliantFileType)
    {
        masterStream.CompliantFileType = compliantFileType;
        foreach (var table in array)
            masterStream.Write((TableEntity)table);
    }

    private void SerialToParallel(ArrayList array)
    {
        ArrayList al = [];
        foreach(FrameBuffer item in array)
        {
            List<byte> buff = [];

            for (var i = 0; i < item.Value.Length; i++)
            {
                buff.Add(Convert.ToByte(item.Value[i] & 0x0F));
                buff.Add(Convert.ToByte(item.Value[i] >> 4));
            }

            al.Add(new FrameBuffer(item.Time, buff.ToArray()));
        }

        array = al;
    }

    private void ParallelToSerial(ArrayList array)
    {
        ArrayList al = [];
        foreach (FrameBuffer item in array)
        {
            List<byte> buff = [];

            for (var i = 0; i < item.Value.Length; i += 2)
                buff.Add(Convert.ToByte((item.Value[i] * 0x10) + item.Value[i + 1]));

            al.Add(new FrameBuffer(item.Time, buff.ToArray()));
        }

        array = al;
    }

    #region 通知処理

    /// <summary>
    /// <see cref="ConvertStateChanged"/>イベントを発生させます。
    /// </summary>
    /// <param name="state">変換処理の状態。</param>
    private void OnConvertStateChange(ProcessState state)
    {
        OnConvertStateChange(new ConvertStateChangedEventArgs(state));
    }

    /// <summary>
    /// <see cref="ConvertStateChanged"/>イベントを発生させます。
    /// </summary>
    /// <param name="state">変換処理の状態。</param>
    /// <param name="ex">発生した例外。</param>
    private void OnConvertStateChange(ProcessState state, Exception ex)
    {
        OnConvertStateChange(new ConvertStateChangedEventArgs(state, ex));
    }

    /// <summary>
    /// <see cref="ConvertStateChanged"/>イベントを発生させます。
    /// </summary>
    /// <param name="state">変換処理の状態。</param>
    /// <param name="source">変換元のファイルパス。</param>
    /// <param name="destination">変換後のファイルパス。</param>
    private void OnConvertStateChange(ProcessState state, string source, string destination)
    {
        OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination));
    }

    /// <summary>
    /// <see cref="ConvertStateChanged"/>イベントを発生させます。
    /// </summary>
    /// <param name="state">変換処理の状態。</param>
    /// <param name="source">変換元のファイルパス。</param>
    /// <param name="destination">変換後のファイルパス。</param>
    /// <param name="ex">発生した例外。</param>
    private void OnConvertStateChange(ProcessState state, string source, string destination, Exception ex)
    {
        OnConvertStateChange(new ConvertStateChangedEventArgs(state, source, destination, ex));
    }

    /// <summary>
    /// <see cref="ConvertStateChanged"/>イベントを発生させます。
    /// </summary>
    /// <param name="e">イベントデータを格納している
    /// <see cref="ConvertStateChangedEventArgs"/>。</param>
    private void OnConvertStateChange(ConvertStateChangedEventArgs e)
    {
        State = e.State;

        if (_convertStateChanged == null) return;

        if (SynchronizingObject != null)
        {
            _ = SynchronizingObject.BeginInvoke(_convertStateChanged, [this, e]);
            return;
        }
        _convertStateChanged.Invoke(this, e);
    }
    #endregion

    /// <summary>
    /// <see cref="Exception"/> オブジェクトの情報をログファイル(製品名yyyy-MM-dd.log)に書き込みます。
    /// また、トレース出力にも同様の情報を書き込みます。
    /// </summary>
    /// <param name="ex">トレースログに書き込む 例外情報。</param>
    protected void TraceWrite(Exception ex)
    {
        StringBuilder log = new StringBuilder();
        log.AppendFormat("[{0}]\\n", DateTime.Now);
        log.AppendFormat("(HashCode)  0x{0:X}\\n", ex.Source.GetHashCode());
        log.AppendFormat("(Source)    {0}\\n", ex.Source);
        log.AppendFormat("(Name)      {0}\\n", ex.TargetSite.Name);
        log.AppendFormat("(Exception) {0}\\n", ex.Message);
        log.AppendFormat("(StackTrace)\\n{0}\\n", ex.StackTrace);
        log = log.Replace("\\n", Environment.NewLine);

#if TRACE
        // トレース出力
        Trace.WriteLine(log.ToString());
#endif
        var directory = Common.Utils.AppUtils.GetAppPath() + @"\log";
        if (!Directory.Exists(directory))
        {
            _ = Directory.CreateDirectory(directory);
        }
        using var sw = new StreamWriter($@"{directory}\{Common.Utils.AppUtils.GetProductName()}{DateTime.Now:yyyy-MM-dd}.log", true);
        sw.Write(log.ToString());
        sw.Close();
    }
}
