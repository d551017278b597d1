/*
 * Merges several data files into one destination file. Execute reads each source's frames in list
 * order and hands them to Write. Every frame of the first source is written; a frame from a later
 * source is written only if its time lies outside the StartDate–FinalDate range of the source just
 * before it. Write opens the destination on its first call and puts the file header in before any
 * frame. The stream is held in _stream and shared across calls until Execute's finally block
 * disposes it.
 */
using ServiceToolUart.Entity;
using ServiceToolUart.File;
using JetBrains.Annotations;

namespace ServiceToolUart.Controller;

public class CombineController : AbstractController
{
    string? _destination;
    DataFileStream? _stream;

    public FileType FileType { get; set; }

    public int FileVersion { get; set; }

    public SystemType SystemType { get; set; }

    public CommunicationFormat Format { get; set; }

    public List<CombineEntity> Sources { get; }

    /// <summary>
    /// Write-only and read with the null-forgiving operator, so it must be set before Execute
    /// writes any frame.
    /// </summary>
    public string Destination { set { _destination = value; } }

    public CombineController()
    {
        this.FileType = FileType.DD5;
        Sources = new List<CombineEntity>();
    }

    public override void Execute()
    {
        try
        {
            OnProcessStateChange(ProcessState.Standby);

            DateTime currentStartDate = DateTime.MinValue;
            DateTime currentFinalDate = DateTime.MaxValue;

            for(var index = 0; index <= Sources.Count - 1; index++)
            {
                CombineEntity entity = Sources[index];

                foreach (FrameBuffer buffer in Read(entity.FilePath).Frame)
                {
                    // Frames inside the previous source's range are dropped, so the earlier source
                    // wins where the two overlap. The MinValue–MaxValue starting range never drops
                    // anything, because index 0 always writes.
                    if (IsTopData(index) || !IsContains(buffer, currentStartDate, currentFinalDate))
                    {
                        Write(buffer);
                    }
                }

                // Taken after the loop, so the next source is checked against this entity's range
                // rather than its own.
                currentStartDate = entity.StartDate;
                currentFinalDate = entity.FinalDate;

                // With 3 sources, after the second one this is (2 / 3) * 100 = 66.67, which
                // Convert.ToInt32 rounds to 67.
                var progress = Convert.ToInt32(((double)(index + 1) / Sources.Count) * 100);
                OnProgressChange(progress);
            }

            OnProcessStateChange(ProcessState.Completed);
        }
        catch (Exception ex)
        {
            OnProcessStateChange(ProcessState.Error, ex);
        }
        finally
        {
            // Runs after success and after an error, so the destination is closed either way and
            // the next Execute creates a new file.
            if(_stream != null)
            {
                _stream.Dispose();
                _stream = null;
            }
        }
    }

    /// <summary>
    /// Opens the source read-only, seeks past the header to the start of the data and loads every
    /// frame into a new pool.
    /// </summary>
    public BufferPool Read([ValueProvider("ServiceToolUart.Validation.FilePathValueProvider")] string filePath)
    {
        BufferPool bufferPool = new BufferPool();

        FileStreamFactory factory = new FileStreamFactory();
        using (AbstractFileStream stream = factory.GetFileStream(FileType, FileVersion, Format, filePath, FileMode.Open))
        {
            using (DataFileStream dataStream = (DataFileStream)stream)
            {
                dataStream.Seek(0, SeekMode.DataStart);
                dataStream.Read(bufferPool);
            }
        }

        return bufferPool;
    }

    private bool IsTopData(int index)
    {
        return index == 0;
    }

    private bool IsContains(FrameBuffer buffer, DateTime currentStartDate, DateTime currentFinalDate)
    {
        return currentStartDate <= buffer.Time && buffer.Time <= currentFinalDate;
    }

    private void Write(FrameBuffer buffer)
    {
        // If no source yields a frame, this never runs and no destination file is created.
        if(_stream == null)
        {
            FileStreamFactory factory = new FileStreamFactory();
            AbstractFileStream abstractFileStream = factory.GetFileStream(FileType, FileVersion, Format, _destination!, FileMode.Create, FileAccess.Write);
            _stream = (DataFileStream)abstractFileStream;

            FileHeaderFactory headerFactory = new FileHeaderFactory();
            _stream.Write(headerFactory.GetFileHeader(FileType, SystemType, Format));
        }

        _stream.Write(buffer);
    }
}
