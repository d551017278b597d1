// Stand-in for Livet's InteractionMessageAction: the base of the actions that carry out a message
// in the view, raised by the view model or, through DirectInteractionMessage, by the view itself.
using System.Windows;
using System.Windows.Markup;
using Livet.Messaging;
using Microsoft.Xaml.Behaviors;

namespace Livet.Behaviors.Messaging;

/// <summary>
/// Carries out the message it is invoked with. Invoked by any other trigger (an EventTrigger),
/// it carries out the message of <see cref="DirectInteractionMessage"/> and then calls back.
/// </summary>
[ContentProperty(nameof(DirectInteractionMessage))]
public abstract class InteractionMessageAction<T> : TriggerAction<T> where T : DependencyObject
{
    /// <summary>Identifies <see cref="DirectInteractionMessage"/>.</summary>
    public static readonly DependencyProperty DirectInteractionMessageProperty = DependencyProperty.Register(
        nameof(DirectInteractionMessage), typeof(DirectInteractionMessage), typeof(InteractionMessageAction<T>));

    /// <summary>The message carried out when the trigger gives none, and the method told of the result.</summary>
    public DirectInteractionMessage? DirectInteractionMessage
    {
        get => (DirectInteractionMessage?)GetValue(DirectInteractionMessageProperty);
        set => SetValue(DirectInteractionMessageProperty, value);
    }

    /// <inheritdoc />
    protected sealed override void Invoke(object? parameter)
    {
        if (parameter is InteractionMessage message)
        {
            InvokeAction(message);
        }
        else if (DirectInteractionMessage is { Message: { } direct } directMessage)
        {
            InvokeAction(direct);
            directMessage.InvokeCallback(direct);
        }
    }

    /// <summary>Carries out <paramref name="message"/>; messages of another kind are ignored.</summary>
    protected abstract void InvokeAction(InteractionMessage message);
}

/// <summary>
/// A message the view raises itself (from an EventTrigger), and the method
/// (<see cref="CallbackMethodTarget"/>.<see cref="CallbackMethodName"/>) that gets it after it was carried out.
/// </summary>
[ContentProperty(nameof(Message))]
public class DirectInteractionMessage : Freezable
{
    /// <summary>Identifies <see cref="Message"/>.</summary>
    public static readonly DependencyProperty MessageProperty = DependencyProperty.Register(
        nameof(Message), typeof(InteractionMessage), typeof(DirectInteractionMessage));

    /// <summary>Identifies <see cref="CallbackMethodTarget"/>.</summary>
    public static readonly DependencyProperty CallbackMethodTargetProperty = DependencyProperty.Register(
        nameof(CallbackMethodTarget), typeof(object), typeof(DirectInteractionMessage));

    /// <summary>Identifies <see cref="CallbackMethodName"/>.</summary>
    public static readonly DependencyProperty CallbackMethodNameProperty = DependencyProperty.Register(
        nameof(CallbackMethodName), typeof(string), typeof(DirectInteractionMessage));

    /// <summary>The message.</summary>
    public InteractionMessage? Message
    {
        get => (InteractionMessage?)GetValue(MessageProperty);
        set => SetValue(MessageProperty, value);
    }

    /// <summary>The object whose method gets the message, usually {Binding}.</summary>
    public object? CallbackMethodTarget
    {
        get => GetValue(CallbackMethodTargetProperty);
        set => SetValue(CallbackMethodTargetProperty, value);
    }

    /// <summary>The name of a method taking the message as its one parameter.</summary>
    public string? CallbackMethodName
    {
        get => (string?)GetValue(CallbackMethodNameProperty);
        set => SetValue(CallbackMethodNameProperty, value);
    }

    internal void InvokeCallback(InteractionMessage message)
    {
        if (CallbackMethodTarget is { } target && CallbackMethodName is { } name)
        {
            var method = target.GetType().GetMethod(name, [message.GetType()])
                ?? throw new MissingMethodException(target.GetType().FullName, name);
            method.Invoke(target, [message]);
        }
    }

    /// <inheritdoc />
    protected override Freezable CreateInstanceCore() => new DirectInteractionMessage();
}
