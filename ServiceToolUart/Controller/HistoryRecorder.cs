/*
 * Listens to a notifier's HistoriesUpdated event and writes each non-empty batch of transfer
 * histories to one file through TransferHistoryManager. The first such batch creates the manager
 * and fixes FilePath from its first send time inside CurrentDirectory, so changing
 * CurrentDirectory afterwards does not move the file.
 */
using ServiceToolUart.Common.Utils;
using ServiceToolUart.Manager;
using System.IO;

namespace ServiceToolUart.Controller;
public class HistoryRecorder
{
    private readonly IUpdateNotifier _notifier;
    private TransferHistoryManager _manager;
    public HistoryRecorder(IUpdateNotifier notifier)
    {
        _notifier = notifier;
        _notifier.HistoriesUpdated += Notifier_HistoriesUpdated;
        CurrentDirectory = AppUtils.GetAppDocumentPath();
    }
    public string CurrentDirectory { get; set; }

    public string FilePath { get; private set; }

    private void Notifier_HistoriesUpdated(object? sender, HistoriesUpdatedEventArgs e)
    {
        // The batch is copied once so it is enumerated a single time; an empty batch neither
        // writes nor starts recording.
        var histories = e.Histories.ToArray();
        if (histories.Length == 0)
        {
            return;
        }
        // Recording starts lazily, so the file name depends on the first non-empty batch and later
        // batches go to the same FilePath.
        if (_manager == null)
        {
            InitializeRecording(histories[0].SendDateTime);
        }
        _manager.Write(FilePath, histories);
    }

    private void InitializeRecording(DateTime firstSendDateTime)
    {
        var folderName = LocalizeUtil.GetLocalizedPath("Csv");
        _manager = new TransferHistoryManager(folderName);
        FilePath = Path.Combine(CurrentDirectory, _manager.GetRecommendedFileName(firstSendDateTime));
        // Creates the folder part of FilePath if it does not exist yet, before the first write.
        if (!Directory.Exists(Path.GetDirectoryName(FilePath)))
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
        }
    }
}
