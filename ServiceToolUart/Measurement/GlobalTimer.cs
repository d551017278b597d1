/*
 * Broadcasts elapsed time across the process: one lazily created instance runs a one-second
 * System.Timers.Timer alongside a Stopwatch. On each tick it posts the stopwatch's elapsed time to
 * every registered ISynchronizeInvoke target through BeginInvoke, so each handler runs on its
 * target's thread. Registration pairs a target with a handler, and Start, Stop and Reset drive the
 * timer and stopwatch.
 */
using System.ComponentModel;
using System.Diagnostics;
using ServiceToolUart.Entity;

namespace ServiceToolUart.Measurement;

public class GlobalTimer
{
    static GlobalTimer? _instance;

    /// <summary>
    /// Set while a tick is dispatching, so an overlapping tick from the timer's thread pool returns
    /// at once.
    /// </summary>
    bool _isStoped;

    readonly SynchronizingCollection _synchronizingCollection;

    readonly Stopwatch _stopwatch;
    readonly System.Timers.Timer _timer;

    protected void Elapsed(object? sender, System.Timers.ElapsedEventArgs e)
    {
        if (_isStoped) return;

        try
        {
            _isStoped = true;

            if (_synchronizingCollection.Count == 0) return;
            foreach (SynchronizingEntity synchronizing in _synchronizingCollection)
            {
                var synchronizingObject = synchronizing.SynchronizingObject;
                var eventHandler = synchronizing.EventHandler;
                if ((synchronizingObject is not null) && (eventHandler is not null))
                {
                    // BeginInvoke queues the call and returns without waiting, so the tick
                    // finishes before the handlers run.
                    synchronizingObject.BeginInvoke(eventHandler, new object[] { this, new OperationElapsedEventArgs(this._stopwatch.Elapsed) });
                }
            }
        }
        finally
        {
            _isStoped = false;
        }
    }

    protected GlobalTimer()
    {
        _synchronizingCollection = [];
        _stopwatch = new Stopwatch();

        _timer = new System.Timers.Timer(1000);
        _timer.Elapsed += new System.Timers.ElapsedEventHandler(Elapsed);
    }

    public static GlobalTimer Instance()
    {
        _instance ??= new GlobalTimer();
        return _instance;
    }

    public void Start()
    {
        // Each part starts only if it is not already running, so repeated Start calls keep the
        // accumulated elapsed time.
        if (!_timer.Enabled) _timer.Start();
        if (!_stopwatch.IsRunning) _stopwatch.Start();
    }

    public void Stop()
    {
        _timer.Stop();
        _stopwatch.Stop();
    }

    public void Reset()
    {
        // Stopwatch.Reset zeroes and stops the stopwatch only; a running timer keeps ticking and
        // reports zero until Start is called again.
        _stopwatch.Reset();
    }

    public void AddSynchronizeSetting(ISynchronizeInvoke obj, SynchronizingEntity.OperationElapsedEventHandler handler)
    {
        _synchronizingCollection.Add(new SynchronizingEntity(obj, handler));
    }

    public void RemoveSynchronizeSetting(ISynchronizeInvoke obj)
    {
        var count = 0;
        var total = _synchronizingCollection.Count;
        for (int i = 0; i <= total - 1; i++)
        {
            // Each removal shifts later entries down by one, so i - count keeps the index on the
            // next unvisited entry: with three entries that all match, every pass reads index 0.
            var synchronizing = _synchronizingCollection[i - count];
            if (synchronizing.SynchronizingObject == obj)
            {
                _synchronizingCollection.Remove(synchronizing);
                count++;
            }
        }
    }
}
