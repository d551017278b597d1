// Stand-in for Livet's DispatcherHelper: holds the UI thread's dispatcher.
using System.Windows.Threading;

namespace Livet;

/// <summary>The dispatcher of the UI thread, set by the application at start.</summary>
public static class DispatcherHelper
{
    /// <summary>The UI thread's dispatcher.</summary>
    public static Dispatcher? UIDispatcher { get; set; }
}
