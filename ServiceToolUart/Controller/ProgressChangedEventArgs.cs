/*
 * Carries a progress percentage and a message to progress listeners.
 */
using System;

namespace ServiceToolUart.Controller;

public class ProgressChangedEventArgs : EventArgs {
    public ProgressChangedEventArgs(int percentage, string message) {
        this.Percentage = percentage;
        this.Message = message;
    }

    public int Percentage { get; }
    public string Message { get; }
}
