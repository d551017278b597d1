// Stand-in for Livet's ViewModel: a messenger to the view and the disposables that die with
// the view model.
using Livet.Messaging;

namespace Livet;

/// <summary>Base class of the view models.</summary>
public abstract class ViewModel : NotificationObject, IDisposable
{
    /// <summary>Sends messages to the view (see InteractionMessageTrigger).</summary>
    public InteractionMessenger Messenger { get; } = new();

    /// <summary>Disposed with the view model.</summary>
    public LivetCompositeDisposable CompositeDisposable { get; } = new();

    /// <summary>Disposes <see cref="CompositeDisposable"/>.</summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    /// <summary>Disposes <see cref="CompositeDisposable"/> when <paramref name="disposing"/> is true.</summary>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            CompositeDisposable.Dispose();
        }
    }
}
