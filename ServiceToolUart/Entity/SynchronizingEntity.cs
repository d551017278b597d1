/*
 * Pairs an ISynchronizeInvoke target with the handler to run for an operation-elapsed
 * notification. Both are set once by the constructor and are read-only after that.
 */
using System.ComponentModel;
using ServiceToolUart.Measurement;

namespace ServiceToolUart.Entity;

public class SynchronizingEntity
{
    public ISynchronizeInvoke SynchronizingObject { get; }
    public OperationElapsedEventHandler EventHandler { get; }

    public SynchronizingEntity(ISynchronizeInvoke synchronizingObject, OperationElapsedEventHandler eventHandler)
    {
        SynchronizingObject = synchronizingObject;
        EventHandler = eventHandler;
    }

    public delegate void OperationElapsedEventHandler(object? sender, OperationElapsedEventArgs e);
}
