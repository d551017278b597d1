// Stand-in for Microsoft.Xaml.Behaviors: the Interaction.Triggers and Interaction.Behaviors
// attached collections that XAML fills.
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors;

/// <summary>Holds the triggers and behaviours of an element; each is attached to that element.</summary>
public static class Interaction
{
    // Registered under other names, so XAML goes through GetTriggers/GetBehaviors and adds to the collection.
    private static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached(
        "ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new FrameworkPropertyMetadata(OnCollectionChanged));

    private static readonly DependencyProperty BehaviorsProperty = DependencyProperty.RegisterAttached(
        "ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction), new FrameworkPropertyMetadata(OnCollectionChanged));

    /// <summary>The triggers of <paramref name="obj"/>, created on first use.</summary>
    public static TriggerCollection GetTriggers(DependencyObject obj)
    {
        if (obj.GetValue(TriggersProperty) is not TriggerCollection triggers)
        {
            triggers = new TriggerCollection();
            obj.SetValue(TriggersProperty, triggers);
        }
        return triggers;
    }

    /// <summary>The behaviours of <paramref name="obj"/>, created on first use.</summary>
    public static BehaviorCollection GetBehaviors(DependencyObject obj)
    {
        if (obj.GetValue(BehaviorsProperty) is not BehaviorCollection behaviors)
        {
            behaviors = new BehaviorCollection();
            obj.SetValue(BehaviorsProperty, behaviors);
        }
        return behaviors;
    }

    private static void OnCollectionChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
    {
        (e.OldValue as IAttachedObject)?.Detach();
        (e.NewValue as IAttachedObject)?.Attach(obj);
    }
}
