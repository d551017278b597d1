/*
 * Event data for conversion state changes: adds source and destination paths to
 * ProcessStateChangedEventArgs. The shorter constructors chain to the four-argument one, with
 * empty paths and a null exception.
 */
using ServiceToolUart.Utils;

namespace ServiceToolUart.Controller;

public class ConvertStateChangedEventArgs : ProcessStateChangedEventArgs
{
    public String Source { get; } = string.Empty;

    public String Destination { get; } = string.Empty;

    public ConvertStateChangedEventArgs(ProcessState state) : this(state, string.Empty, string.Empty, null)
    {
    }

    public ConvertStateChangedEventArgs(ProcessState state, Exception ex) : this(state, string.Empty, string.Empty, ex)
    {

    }

    public ConvertStateChangedEventArgs(ProcessState state, String source, String destination) : this(state, source, destination, null)
    {
    }

    /// <summary>
    /// The base receives the state, an empty string and the exception; the paths are stored only
    /// here.
    /// </summary>
    public ConvertStateChangedEventArgs(ProcessState state, String source, String destination, Exception? ex) : base(state, string.Empty, ex)
    {
        Source = source;
        Destination = destination;
    }
}
