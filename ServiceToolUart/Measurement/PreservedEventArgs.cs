/*
 * Event arguments holding one TransferEngineSource, supplied at construction.
 */
using ServiceToolUart.Controller;

namespace ServiceToolUart.Measurement;

public class PreservedEventArgs : EventArgs
{
    public TransferEngineSource Source { get; }

    public PreservedEventArgs(TransferEngineSource source)
    {
        this.Source = source;
    }
}
