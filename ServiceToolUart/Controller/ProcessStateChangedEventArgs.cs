/*
 * Carries a process state, a message and an optional exception to state-change listeners.
 */
using System;

namespace ServiceToolUart.Controller;

public class ProcessStateChangedEventArgs : EventArgs {
    public ProcessStateChangedEventArgs(ProcessState state, string message)
        : this(state, message, null) {
    }
    /// <summary>
    /// The message is read from ex, so ex must not be null here.
    /// </summary>
    public ProcessStateChangedEventArgs(ProcessState state, Exception ex)
        : this(state, ex.Message, ex) {
    }
    public ProcessStateChangedEventArgs(ProcessState state, string message, Exception ex) {
        this.State = state;
        this.Message = message;
        this.Exception = ex;
    }

    public ProcessState State { get; }
    public string Message { get; }
    public Exception Exception { get; }
}
