/*
 * Carries the batch of transfer histories delivered with a HistoriesUpdated event.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller;
public class HistoriesUpdatedEventArgs : EventArgs
{
    public IEnumerable<TransferHistory> Histories { get; }

    public HistoriesUpdatedEventArgs(IEnumerable<TransferHistory> histories)
    {
        Histories = histories;
    }
}
