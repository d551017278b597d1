/*
 * Converts each source file into CSV output through an ICsvManager. Execute creates the manager
 * first. For each index it takes preloaded frames or reads the source file, clears the analyzer's
 * drawing buffer, writes to the destination path at the same index and reports progress. Any
 * exception ends the run in the Error state.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using ServiceToolUart.Manager;
using ServiceToolUart.Ranges;
using System.Collections.Generic;
using System.IO;

namespace ServiceToolUart.Controller;

public class OutputController : AbstractOutputController {
    public readonly List<List<FrameBuffer>> SourceFrames;

    public OutputController() {
        this.CsvType = CsvType.Normal;
        this.SourceFrames = new List<List<FrameBuffer>>();
    }

    public CsvType CsvType { get; set; }
    public ConvertEntity SourceSetting { get; set; }
    public ConvertEntity DestinationSetting { get; set; }
    public IProtocolAnalyzer Analyzer { get; set; }
    public IEnumerable<IndicationItem> IndicationCollection { get; set; }
    public System.Action<IProtocolAnalyzer> SetStatusAction { get; set; }
    public IOutputRangeFactory OutputRangeFactory { get; set; }
    public double MinimumIntervalSeconds { get; set; } = 1d;

    public override void Execute() {
        try {
            OnConvertStateChange(ProcessState.Standby);
            SetCsvManager();

            // DestinationSetting needs at least as many paths as SourceSetting. A shorter list
            // throws here and the run ends as Error.
            for (int index = 0; index < SourceSetting.FilePathCollection.Count; index++) {
                OnConvertStateChange(ProcessState.Running, SourceSetting.FilePathCollection[index], DestinationSetting.FilePathCollection[index]);

                // Read
                List<FrameBuffer> source = GetSourceFrame(index);

                // Flush
                Analyzer?.DrawingBuffer.Clear();

                // Write
                Write(DestinationSetting.FilePathCollection[index], source.ToArray());

                // With four files, the first gives 0.25 × 100 = 25. The cast truncates rather than
                // rounds.
                var progress = (double)(index + 1) / SourceSetting.FilePathCollection.Count;
                OnProgressChange((int)(progress * 100));
            }

            OnConvertStateChange(ProcessState.Completed);
        }
        catch (System.Exception ex) {
            OnConvertStateChange(ProcessState.Error, ex);
        }
    }

    /// <summary>
    /// SourceFrames is matched by position, so entry i must belong to source file i. Indexes past
    /// its end fall back to reading the file.
    /// </summary>
    private List<FrameBuffer> GetSourceFrame(int index) {
        List<FrameBuffer> result = new List<FrameBuffer>();
        if (SourceFrames.Count > index) {
            result = SourceFrames[index];
        }
        else {
            result.AddRange(Read(SourceSetting.FilePathCollection[index]));
        }
        return result;
    }

    private FrameBuffer[] Read(string filePath) {
        return this.Read(filePath, SourceSetting.FileType, SourceSetting.FileVersion, SourceSetting.CommunicationFormat);
    }

    /// <summary>
    /// Reading begins at the data start position. DD5 files in packet format are compacted before
    /// their frames are copied out.
    /// </summary>
    private FrameBuffer[] Read(string filePath, FileType type, int fileVersion, CommunicationFormat format) {
        var factory = new FileStreamFactory();
        using (var stream = factory.GetFileStream(type, fileVersion, format, filePath, System.IO.FileMode.Open)) {
            var dataFileStream = (DataFileStream)stream;
            var buffer = new BufferPool();
            dataFileStream.Seek(0, SeekMode.DataStart);
            dataFileStream.Read(buffer);

            if (type == FileType.DD5 && format == CommunicationFormat.Packet) {
                buffer.Compaction();
            }

            return buffer.Frame.ToArray();
        }
    }

    private void Write(string filePath, FrameBuffer[] buffer) {
        this.manager.Output(filePath, buffer);
    }

    /// <summary>
    /// A new manager is built on every Execute from the current properties, and a null
    /// OutputRangeFactory falls back to the default. Its events feed this controller's state and
    /// progress handlers.
    /// </summary>
    private void SetCsvManager() {
        this.manager = CsvManagerFactory.Create(
            this.CsvType,
            this.Analyzer,
            this.IndicationCollection,
            this.SynchronizingObject,
            this.SetStatusAction,
            this.OutputRangeFactory ?? new DefaultOutputRangeFactory(),
            this.MinimumIntervalSeconds);
        this.manager.ConvertStateChanged += this.convertStateChanged;
        this.manager.ProgressChanged += this.dataProgressChanged;
    }

    private ICsvManager manager;
}
