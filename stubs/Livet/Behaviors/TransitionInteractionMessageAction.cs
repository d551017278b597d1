// Stand-in for Livet's TransitionInteractionMessageAction: opens a window for a TransitionMessage.
using System.Windows;
using Livet.Messaging;

namespace Livet.Behaviors.Messaging;

/// <summary>
/// Opens a new <see cref="WindowType"/> for a TransitionMessage, with the message's view model
/// (when it has one) as DataContext; Modal shows it with ShowDialog, so Raise returns after it closed.
/// </summary>
public class TransitionInteractionMessageAction : InteractionMessageAction<FrameworkElement>
{
    /// <summary>Identifies <see cref="WindowType"/>.</summary>
    public static readonly DependencyProperty WindowTypeProperty = DependencyProperty.Register(
        nameof(WindowType), typeof(Type), typeof(TransitionInteractionMessageAction));

    /// <summary>Identifies <see cref="Mode"/>.</summary>
    public static readonly DependencyProperty ModeProperty = DependencyProperty.Register(
        nameof(Mode), typeof(TransitionMode), typeof(TransitionInteractionMessageAction),
        new FrameworkPropertyMetadata(TransitionMode.Normal));

    /// <summary>Identifies <see cref="IsOwned"/>.</summary>
    public static readonly DependencyProperty IsOwnedProperty = DependencyProperty.Register(
        nameof(IsOwned), typeof(bool), typeof(TransitionInteractionMessageAction),
        new FrameworkPropertyMetadata(true));

    /// <summary>The window class to open, {x:Type v:XWindow}.</summary>
    public Type? WindowType
    {
        get => (Type?)GetValue(WindowTypeProperty);
        set => SetValue(WindowTypeProperty, value);
    }

    /// <summary>Normal (Show), Modal (ShowDialog) or NewOrActive (bring an open one forward).</summary>
    public TransitionMode Mode
    {
        get => (TransitionMode)GetValue(ModeProperty);
        set => SetValue(ModeProperty, value);
    }

    /// <summary>Whether the trigger's window owns the new window (default true).</summary>
    public bool IsOwned
    {
        get => (bool)GetValue(IsOwnedProperty);
        set => SetValue(IsOwnedProperty, value);
    }

    /// <inheritdoc />
    protected override void InvokeAction(InteractionMessage message)
    {
        if (message is not TransitionMessage transition || WindowType is null)
        {
            return;
        }
        var window = Mode == TransitionMode.NewOrActive
            ? Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.GetType() == WindowType)
            : null;
        if (window is not null)
        {
            // Already open: a view model that comes with the message replaces the old one, an
            // owned window gets this trigger's window as owner again, and a minimised one is
            // restored before it is brought forward.
            if (transition.TransitionViewModel is { } current)
            {
                window.DataContext = current;
            }
            if (IsOwned)
            {
                window.Owner = Window.GetWindow(AssociatedObject);
            }
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
            return;
        }
        window = (Window)Activator.CreateInstance(WindowType)!;
        if (transition.TransitionViewModel is { } viewModel)
        {
            window.DataContext = viewModel;
        }
        if (IsOwned)
        {
            window.Owner = Window.GetWindow(AssociatedObject);
        }
        if (Mode == TransitionMode.Modal)
        {
            window.ShowDialog();
        }
        else
        {
            window.Show();
        }
    }
}
