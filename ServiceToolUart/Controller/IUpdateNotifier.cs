/*
 * Exposes one event that carries HistoriesUpdatedEventArgs to its subscribers.
 */
namespace ServiceToolUart.Controller
{
    public interface IUpdateNotifier
    {
        event EventHandler<HistoriesUpdatedEventArgs> HistoriesUpdated;
    }
}
