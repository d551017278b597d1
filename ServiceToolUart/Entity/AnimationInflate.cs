/*
 * Describes how an animation is expanded: the number of steps, the identifier step as text and the
 * per-trigger inflate entries, with cloning and value equality.
 */
using ServiceToolUart.Extensions;
using System.ComponentModel;
using System.Globalization;
using System.Xml.Serialization;
using static System.String;

namespace ServiceToolUart.Entity;

public sealed class AnimationInflate : ICloneable, IEquatable<AnimationInflate>
{
    [DefaultValue(0)]
    public int Count { get; set; }
    public string IdentifierStep { get; set; } = Empty;
    [XmlArrayItem(typeof(TriggerInflate))]
    public List<TriggerInflate> Items { get; set; } = [];
    public int ActualIdentifierStep => StepToActualValue(IdentifierStep);

    /// <summary>
    /// Null or blank text gives 0. Text starting with "0x" goes to HexStringToInteger; any other
    /// text is parsed as an invariant-culture decimal integer, so "5" gives 5 and unparseable text
    /// throws FormatException.
    /// </summary>
    private static int StepToActualValue(string? stepString)
    {
        if (IsNullOrWhiteSpace(stepString))
        {
            return 0;
        }

        return stepString.StartsWith("0x") ? stepString.HexStringToInteger() : int.Parse(stepString, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The copy gets its own list holding a clone of each trigger entry.
    /// </summary>
    public AnimationInflate Clone()
    {
        var animationInflate = new AnimationInflate
        {
            Count = Count,
            IdentifierStep = IdentifierStep
        };

        foreach (var item in Items)
        {
            animationInflate.Items.Add(item.Clone());
        }

        return animationInflate;
    }

    public override bool Equals(object? obj)
    {
        return Equals(obj as AnimationInflate);
    }

    public bool Equals(AnimationInflate? other)
    {
        // Items must be equal in the same order, not just contain the same entries.
        return other is not null && Count.Equals(other.Count) &&
               string.Equals(IdentifierStep, other.IdentifierStep) &&
               Items.SequenceEqual(other.Items);
    }

    public override int GetHashCode()
    {
        // Hashes only IdentifierStep, which equal instances always share, so it stays consistent
        // with Equals.
        return 31 ^ (IdentifierStep is null ? 0 : IdentifierStep.GetHashCode());
    }

    public object CloneableClone()
    {
        return Clone();
    }

    object ICloneable.Clone()
    {
        return CloneableClone();
    }
}
