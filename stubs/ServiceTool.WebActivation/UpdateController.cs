// Stand-in for the web licence client's updater. It always refuses: no update is offered, so
// Start downloads nothing and raises no event, and it opens no connection.
namespace ServiceTool.WebActivation;

/// <summary>The stages of an update.</summary>
public enum ProcessState
{
    /// <summary>Preparing.</summary>
    Initialize,

    /// <summary>Downloading the update.</summary>
    Downloading,

    /// <summary>Extracting the update.</summary>
    Extracting,

    /// <summary>Done.</summary>
    Completed,

    /// <summary>Stopped before the end.</summary>
    Cancelled,

    /// <summary>Done; the application restarts to apply it.</summary>
    Restart,
}

/// <summary>Downloads and applies an update; with no update offered it has nothing to do.</summary>
public class UpdateController
{
    // The events are never raised: no update is offered, so there is no stage or progress to report.
#pragma warning disable CS0067
    /// <summary>Raised when the update moves to another stage.</summary>
    public event EventHandler<UpdateProcessStateChangedEventArgs>? ProcessStateChanged;

    /// <summary>Raised as the download goes on.</summary>
    public event EventHandler<UpdateProgressChangedEventArgs>? ProgressChanged;
#pragma warning restore CS0067

    /// <summary>Does nothing and raises nothing: no update is offered.</summary>
    public void Start()
    {
    }

    /// <summary>Does nothing: nothing was started.</summary>
    public void Stop()
    {
    }
}

/// <summary>The stage an update has reached; never raised, since no update is offered.</summary>
public class UpdateProcessStateChangedEventArgs : EventArgs
{
    /// <summary>The stage reached.</summary>
    public ProcessState State { get; }

    /// <summary>Why the update stopped, where it failed.</summary>
    public Exception? Exception { get; }
}

/// <summary>How far the download has gone; never raised, since no update is offered.</summary>
public class UpdateProgressChangedEventArgs : EventArgs
{
    /// <summary>The part downloaded, 0 to 100.</summary>
    public int Percentage { get; }

    /// <summary>Whether <see cref="FileLength"/> and <see cref="FileSize"/> are known.</summary>
    public bool HasFileInfo => FileSize > 0;

    /// <summary>The bytes downloaded.</summary>
    public long FileLength { get; }

    /// <summary>The bytes of the whole file.</summary>
    public long FileSize { get; }
}

/// <summary>What an offered update installs.</summary>
public class UpdateSetupInfo
{
    /// <summary>The version and size of the setup file; empty where none is offered.</summary>
    public string FileInfoText { get; } = string.Empty;
}
