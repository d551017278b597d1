// Stand-in for Livet's InteractionMessageTrigger: runs its actions with each message of its key
// that the view model's messenger raises.
using System.Windows;
using Livet.Messaging;
using Microsoft.Xaml.Behaviors;

namespace Livet.Behaviors.Messaging;

/// <summary>
/// Runs its actions with each message whose key is <see cref="MessageKey"/> raised on
/// <see cref="Messenger"/>, on the UI thread, before Raise returns.
/// </summary>
public class InteractionMessageTrigger : TriggerBase<FrameworkElement>
{
    /// <summary>Identifies <see cref="Messenger"/>.</summary>
    public static readonly DependencyProperty MessengerProperty = DependencyProperty.Register(
        nameof(Messenger), typeof(InteractionMessenger), typeof(InteractionMessageTrigger),
        new FrameworkPropertyMetadata(OnMessengerChanged));

    /// <summary>Identifies <see cref="MessageKey"/>.</summary>
    public static readonly DependencyProperty MessageKeyProperty = DependencyProperty.Register(
        nameof(MessageKey), typeof(string), typeof(InteractionMessageTrigger));

    /// <summary>The messenger to listen to, usually {Binding Messenger}.</summary>
    public InteractionMessenger? Messenger
    {
        get => (InteractionMessenger?)GetValue(MessengerProperty);
        set => SetValue(MessengerProperty, value);
    }

    /// <summary>The key of the messages handled.</summary>
    public string? MessageKey
    {
        get => (string?)GetValue(MessageKeyProperty);
        set => SetValue(MessageKeyProperty, value);
    }

    /// <inheritdoc />
    protected override void OnAttached()
    {
        // A closed window handles no more messages of a view model that outlives it.
        if (AssociatedObject is Window window)
        {
            window.Closed += OnWindowClosed;
        }
    }

    /// <inheritdoc />
    protected override void OnDetaching()
    {
        if (AssociatedObject is Window window)
        {
            window.Closed -= OnWindowClosed;
        }
    }

    private static void OnMessengerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var trigger = (InteractionMessageTrigger)d;
        if (e.OldValue is InteractionMessenger oldMessenger)
        {
            oldMessenger.Raised -= trigger.OnRaised;
        }
        if (e.NewValue is InteractionMessenger newMessenger)
        {
            newMessenger.Raised += trigger.OnRaised;
        }
    }

    private void OnWindowClosed(object? sender, EventArgs e) => ClearValue(MessengerProperty);

    private void OnRaised(object? sender, InteractionMessage message)
    {
        if (Dispatcher.CheckAccess())
        {
            Handle(message);
        }
        else
        {
            Dispatcher.Invoke(() => Handle(message));
        }
    }

    private void Handle(InteractionMessage message)
    {
        if (message.MessageKey == MessageKey && base.AssociatedObject is not null)
        {
            InvokeActions(message);
        }
    }
}
