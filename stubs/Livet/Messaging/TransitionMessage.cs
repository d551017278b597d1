// Stand-in for Livet's TransitionMessage: asks the view to open a window (or, by key, to close).
using System.ComponentModel;

namespace Livet.Messaging;

/// <summary>Asks the view for a window transition, optionally with the new window's view model.</summary>
public class TransitionMessage : InteractionMessage
{
    /// <summary>A transition with no key and no view model (a message written in XAML).</summary>
    public TransitionMessage()
    {
    }

    /// <summary>A transition with no view model.</summary>
    public TransitionMessage(string? messageKey) : base(messageKey)
    {
    }

    /// <summary>A transition whose window gets <paramref name="transitionViewModel"/> as DataContext.</summary>
    public TransitionMessage(INotifyPropertyChanged transitionViewModel, string? messageKey) : base(messageKey)
    {
        TransitionViewModel = transitionViewModel;
    }

    /// <summary>The view model of the window to open, or null.</summary>
    public INotifyPropertyChanged? TransitionViewModel { get; }
}

/// <summary>How TransitionInteractionMessageAction shows the window.</summary>
public enum TransitionMode
{
    /// <summary>Show and return at once.</summary>
    Normal,

    /// <summary>ShowDialog: Raise returns after the window closed.</summary>
    Modal,

    /// <summary>Bring an open window of the type forward; open a new one (Show) when none is open.</summary>
    NewOrActive,
}
