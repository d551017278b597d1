/*
 * Packs the listed files into a zip archive with SharpZipLib, or into several timestamp-named
 * archives when splitting is on. Execute adds and commits one file at a time. When splitting, it
 * sums the compressed sizes, and when the sum passes splitSize it moves the last file into a fresh
 * archive. Progress and the final state go out through the base controller's events and through
 * CompressStateChanged. CompressStateChanged is marshalled through SynchronizingObject when one is
 * set.
 */
using ICSharpCode.SharpZipLib.Zip;
using JetBrains.Annotations;

namespace ServiceToolUart.Controller;

public class CompressController : AbstractController , IDisposable
{
    private CompressStateChangedEventHandler? _compressStateChanged;

    //--------------------------------

    private string filePath;
    private List<string> sourceFile;
    private bool isSplit;
    private long splitSize;

    //--------------------------------

    private ZipFile? zipFile;

    //--------------------------------

    public string? Password { get; set; }

    //--------------------------------

    public CompressController(String filePath, Boolean isSplit, Int64 splitSize)
    {
        this.filePath = filePath;
        this.isSplit = isSplit;
        this.splitSize = splitSize;
        this.sourceFile = new List<String>();
    }

    //--------------------------------

    public event CompressStateChangedEventHandler CompressStateChanged
    {
        add { _compressStateChanged += value; }
        remove { _compressStateChanged -= value; }
    }

    //--------------------------------

    public override void Execute()
    {
        try
        {
            OpenNewFile();

            Int64 totalSize = 0;
            for (int index = 0; index <= sourceFile.Count - 1; index++)
            {
                String file = sourceFile[index];

                // OpenNewFile leaves the archive in update mode, so only later iterations need
                // BeginUpdate here.
                if (zipFile.IsUpdating == false)
                {
                    zipFile.BeginUpdate();
                }

                String name = System.IO.Path.GetFileName(file);
                zipFile.Add(file, name);

                // Committing after each add makes the new entry and its CompressedSize readable
                // through GetEntry below.
                if (zipFile.IsUpdating == true)
                {
                    zipFile.CommitUpdate();
                }

                if (isSplit == true)
                {
                    totalSize += zipFile.GetEntry(name).CompressedSize;

                    // Example with splitSize 100: file A at 60 gives a total of 60; file B at 70
                    // gives 130 with two entries. B is then removed, a new archive is opened, and
                    // index-- makes the loop add B again, so the total restarts at 70.
                    if (IsOverSplitSize(totalSize) == true)
                    {
                        RenewalFile(name);

                        totalSize = 0;
                        index--;
                    }
                }

                //経過通知---------
                int progress = Convert.ToInt32(((double)(index + 1) / sourceFile.Count) * 100);
                // After a split the index was stepped back, so the same progress value is reported
                // again for the retried file.
                OnProgressChange(progress);
            }

            //完了通知---------
            OnProcessStateChange(ProcessState.Completed);
            OnCompressStateChange(ProcessState.Completed);
        }
        catch (Exception ex)
        {
            //例外通知---------
            OnProcessStateChange(ProcessState.Error, ex);
            OnCompressStateChange(ProcessState.Error, ex);
        }
        finally
        {
            // Commits any update left open by an exception and closes the archive that is current
            // at that point.
            if (zipFile != null)
            {
                if (zipFile.IsUpdating == true)
                {
                    zipFile.CommitUpdate();
                }

                zipFile.Close();
            }
        }
    }

    /// <summary>
    /// When splitting, inserts a yyyyMMddHHmmss timestamp before the extension (log.zip becomes log
    /// plus 14 digits plus .zip). It steps forward one second until no file with that name exists.
    /// </summary>
    public String GetNewFilePath()
    {
        if (isSplit == false)
        {
            return filePath;
        }

        String fileNameFormat = $"{System.IO.Path.GetDirectoryName(filePath)}\\{System.IO.Path.GetFileNameWithoutExtension(filePath)}%date%{System.IO.Path.GetExtension(filePath)}";

        DateTime fileDateTime = DateTime.Now;
        Func<String> getTargetPath = new Func<String>(() =>
        {
            return fileNameFormat.Replace("%date%", fileDateTime.ToString("yyyyMMddHHmmss"));
        });

        while (System.IO.File.Exists(getTargetPath.Invoke()) == true)
        {
            fileDateTime = fileDateTime.AddSeconds(1);
        }

        return fileNameFormat.Replace("%date%", fileDateTime.ToString("yyyyMMddHHmmss"));
    }

    /// <summary>
    /// Appends to the files already queued; the null-forgiving operator only silences the warning,
    /// and null entries are not filtered out.
    /// </summary>
    public void SetSourceFile([ValueProvider("ServiceToolUart.Validation.FilePathValueProvider")] IEnumerable<String?> collection)
    {
        this.sourceFile.AddRange(collection!);
    }

    private Boolean IsOverSplitSize(Int64 currentTotalSize)
    {
        // Requiring more than one entry keeps a single file that is larger than splitSize in its
        // own archive, so the retry loop in Execute cannot repeat forever.
        return zipFile.Count > 1 && currentTotalSize > splitSize;
    }

    private void OpenNewFile()
    {
        // The file name is taken fresh on each call, so every split part gets its own timestamped
        // path.
        zipFile = ZipFile.Create(GetNewFilePath());
        zipFile.Password = this.Password;
        zipFile.BeginUpdate();
    }

    /// <summary>
    /// Removes the entry that pushed the size over the limit, finalizes and closes this archive,
    /// then opens the next one in update mode.
    /// </summary>
    private void RenewalFile(String entryName)
    {
        if (zipFile.IsUpdating == false)
        {
            zipFile.BeginUpdate();
        }

        ZipEntry entry = zipFile.GetEntry(entryName);
        if(entry != null)
        {
            zipFile.Delete(entry.Name);
        }
        
        if (zipFile.IsUpdating == true)
        {
            zipFile.CommitUpdate();
        }

        zipFile.Close();
        OpenNewFile();
    }

    private void OnCompressStateChange(ProcessState state)
    {
        OnCompressStateChange(new CompressStateChangedEventArgs(state));
    }

    private void OnCompressStateChange(ProcessState state, Exception ex)
    {
        OnCompressStateChange(new CompressStateChangedEventArgs(state, ex));
    }

    private void OnCompressStateChange(ProcessState state, String source, String destination)
    {
        OnCompressStateChange(new CompressStateChangedEventArgs(state, source, destination));
    }

    private void OnCompressStateChange(ProcessState state, String source, String destination, Exception ex)
    {
        OnCompressStateChange(new CompressStateChangedEventArgs(state, source, destination, ex));
    }

    /// <summary>
    /// With no subscriber nothing happens. With SynchronizingObject set, handlers run
    /// asynchronously through BeginInvoke and the call returns at once; otherwise they run on the
    /// calling thread.
    /// </summary>
    private void OnCompressStateChange(CompressStateChangedEventArgs e)
    {
        if (this._compressStateChanged == null)
        {
            return;
        }

        //通知先が設定されている場合------------
        if (this.SynchronizingObject != null)
        {
            //非同期に実行
            this.SynchronizingObject.BeginInvoke(this._compressStateChanged, new object[] { this, e });
            return;
        }

        //同期的に実行
        this._compressStateChanged(this, e);
    }

    // 重複する呼び出しを検出するには

    private bool disposedValue;

    /// <summary>
    /// Only closes the current archive; disposedValue is set even when disposing is false, so a
    /// later Dispose(true) will not close it.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
        if (!disposedValue)
        {
            if (disposing)
            {
                zipFile?.Close();
            }
        }
        disposedValue = true;
    }


    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    public delegate void CompressStateChangedEventHandler(object sender, CompressStateChangedEventArgs e);
}

/// <summary>
/// Carries the state, the optional source and destination paths and the exception for
/// CompressStateChanged. The shorter constructors default the paths to empty strings and the
/// exception to null.
/// </summary>
public class CompressStateChangedEventArgs : EventArgs
{
    public ProcessState State { get; }

    public String Source { get; } = string.Empty;

    public String Destination { get; } = string.Empty;
        
    public Exception? Exception { get; }

    public CompressStateChangedEventArgs(ProcessState state) : this(state, string.Empty, string.Empty, null)
    {
    }

    public CompressStateChangedEventArgs(ProcessState state, Exception ex) : this(state, string.Empty, string.Empty, ex)
    {
        
    }

    public CompressStateChangedEventArgs(ProcessState state, String source, String destination) : this(state, source, destination, null)
    {
    }

    public CompressStateChangedEventArgs(ProcessState state, String source, String destination, Exception? ex)
    {
        State = state;
        Source = source;
        Destination = destination;
        Exception = ex;
    }
}
