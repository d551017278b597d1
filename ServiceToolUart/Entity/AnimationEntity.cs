/*
 * Holds an animation made of an identifier, a trigger collection and an inflate setting, and
 * expands one animation into a numbered series. Inflate first expands each motion's designs and
 * images through their own collections. When the setting's Count is at least 2, it then walks
 * GetInflatedItems, which clones the entity once per step, moves the identifier by the identifier
 * step and rewrites motion keys, images and designs for that step. Equality and hashing use the
 * identifier and items, while ordering uses the identifier only.
 */
using ServiceToolUart.Extensions;
using System.Xml.Serialization;
using static System.String;

namespace ServiceToolUart.Entity;

public sealed class AnimationEntity(string identifier) : IEquatable<AnimationEntity>, ICloneable, IComparable, IComparable<AnimationEntity>
{
    /// <summary>
    /// Parameterless constructor, which XmlSerializer needs, starting with an empty identifier.
    /// </summary>
    public AnimationEntity() : this(Empty) { }
    public string Identifier { get; set; } = identifier;

    [XmlArrayItem(typeof(TriggerEntity))]
    public TriggerCollection Items { get; } = [];
    public AnimationInflate InflateSetting { get; set; } = new();
    /// <summary>
    /// A count of 0 or 1 means no series, so Inflate returns just this entity.
    /// </summary>
    public bool CanInflate => InflateSetting.Count >= 2;

    /// <summary>
    /// Yields Count entities in order: first a clone with the inflate setting cleared, then one per
    /// step i from 2 to Count. For example, Count 3 yields three entities, and the second and third
    /// carry the identifier stepped once and twice.
    /// </summary>
    private IEnumerable<AnimationEntity> GetInflatedItems()
    {
        if (CanInflate is false)
        {
            yield return this;
            yield break;
        }

        // Clone shares this object's InflateSetting, so each yielded copy is given a new empty
        // one; the loop keeps reading the original setting through this.
        var entity = Clone();

        entity.InflateSetting = new AnimationInflate();
        yield return entity;

        Action<MotionImageInflate> action1 = default!;
        Action<MotionDesignInflate> action2 = default!;
        var count = InflateSetting.Count;

        for (var i = 2; i <= InflateSetting.Count; i++)
        {
            // Both actions set every image or design inflate entry's Count to the full series
            // length before those entries are turned into settings.
            action1 = imageInflate => imageInflate.Count = count;
            action2 = designInflate => designInflate.Count = count;

            // previousEntity is the entity yielded for step i. currentInflateEntity is cloned from
            // it before the trigger edits below and becomes the base for step i+1, so identifier
            // steps accumulate.
            var previousEntity = entity.Clone();
            previousEntity.InflateSetting = new AnimationInflate();
            previousEntity.Identifier = InflateString(previousEntity.Identifier, InflateSetting.ActualIdentifierStep);
            var currentInflateEntity = previousEntity.Clone();
            InflateSetting.Items.Iterate(inflate =>
            {
                // Finds the trigger matching this inflate entry, then, for each motion entry, the
                // motion with a matching key and an equal Motion.
                var targetTriggerItems = previousEntity.Items.FirstOrDefault(t => t.Trigger.IsKeyword(inflate.Trigger));

                inflate.Items.Iterate(inflateMotion =>
                {
                    var targetMotion = targetTriggerItems.Items.FirstOrDefault(motionEntity => inflateMotion.Key.IsKeyword(motionEntity.Key) && inflateMotion.Motion.Equals(motionEntity.Motion));

                    if (inflateMotion.KeyStep != 0)
                    {
                        // The key is computed from the absolute step i, not from the previous
                        // step's key.
                        targetMotion.Key = inflateMotion.GetKeyInflate(i);
                    }

                    if (inflateMotion.Images.Any())
                    {
                        inflateMotion.Images.Iterate(action1);

                        // Each image gets its matching inflate setting, when one exists, and is
                        // expanded into its full series; the step then picks element i-1, clamped
                        // to the last. Example: i 3 with two-element series picks index 1.
                        ImageEntity[][] currentImages = [.. targetMotion.Images.Select(image =>
                        {
                            image.InflateSetting = inflateMotion.Images.FirstOrDefault(x => image.Key.IsKeyword(x.Key))?.GetImageInflate() ?? image.InflateSetting;
                            return image.GetInflatedItems().ToArray();
                        })];

                        // The image list is replaced only when the first image expands to more
                        // than one item; otherwise the images stay unchanged.
                        if (currentImages.Length != 0 && currentImages[0].Length > 1)
                        {
                            targetMotion.Images.Clear();
                            currentImages.Iterate(image => targetMotion.Images.Add(image[Math.Min(i - 1, image.Length - 1)]));
                        }
                    }
                    if (inflateMotion.Designs.Any())
                    {
                        inflateMotion.Designs.Iterate(action2);

                        // Designs follow the same setting and index selection as images above.
                        DesignEntity[][] currentDesigns = [.. targetMotion.Designs.Select(design =>
                        {
                            design.InflateSetting = inflateMotion.Designs.FirstOrDefault(x => design.Key.IsKeyword(x.Key))?.GetDesignInflate() ?? design.InflateSetting;
                            return design.GetInflatedItems().ToArray();
                        })];

                        if (currentDesigns.Length != 0 && currentDesigns[0].Length > 1)
                        {
                            targetMotion.Designs.Clear();
                            currentDesigns.Iterate(design => targetMotion.Designs.Add(design[Math.Min(i - 1, design.Length - 1)]));
                        }
                    }
                });
            });

            entity = currentInflateEntity;

            yield return previousEntity;
        }
    }

    public AnimationEntity Clone()
    {
        return (AnimationEntity)CloneableClone();
    }

    public int CompareTo(object? obj)
    {
        // A null argument reaches the typed overload and throws ArgumentNullException; an argument
        // of another type throws InvalidCastException at the cast.
        return CompareTo((AnimationEntity)obj);
    }

    public int CompareTo(AnimationEntity? other)
    {
        ArgumentNullException.ThrowIfNull(other);

        return Identifier.CompareTo(other.Identifier);
    }

    public override bool Equals(object? obj)
    {
        return obj is AnimationEntity animationEntity && Equals(animationEntity);
    }

    public bool Equals(AnimationEntity? other)
    {
        if (other is null)
        {
            return false;
        }

        // The non-short-circuit & evaluates both comparisons, and the result is the same as with
        // &&.
        return Identifier.Equals(other.Identifier) &
               Items.Equals(other.Items);
    }

    public override int GetHashCode()
    {
        return Identifier.GetHashCode() ^
               Items.GetHashCode();
    }

    public static bool operator ==(AnimationEntity? x, AnimationEntity? y)
    {
        return x is not null ? x.Equals(y) : y is null;
    }

    public static bool operator !=(AnimationEntity? x, AnimationEntity? y)
    {
        return !(x == y);
    }

    /// <summary>
    /// Rewrites this entity's own motions in place before any cloning, so this entity and every
    /// returned entity carry the expanded design and image lists.
    /// </summary>
    public AnimationEntity[] Inflate()
    {
        Items.Iterate(x => x.Items.Iterate(y =>
        {
            var designs = y.Designs.GetInflate();
            y.Designs.Clear();
            y.Designs.AddRange(designs);

            var images = y.Images.GetInflate();
            y.Images.Clear();
            y.Images.AddRange(images);
        }));

        // Materialises the lazy iterator so every step is computed here.
        return CanInflate ? [.. GetInflatedItems()] : [this];
    }

    /// <summary>
    /// Applies Increment inflateValue times, or Decrement -inflateValue times. For example, -3 runs
    /// the loop for i = -3, -2 and -1, giving three decrements; zero returns the input unchanged.
    /// </summary>
    public static string InflateString(string baseString, int inflateValue)
    {
        if (inflateValue == 0)
        {
            return baseString;
        }

        var str = baseString;
        if (inflateValue > 0)
        {
            for (var i = 1; i <= inflateValue; i++)
            {
                str = str.Increment();
            }
        }
        else if (inflateValue < 0)
        {
            for (var i = inflateValue; i <= -1; i++)
            {
                str = str.Decrement();
            }
        }

        return str;

    }


    /// <summary>
    /// Copies the identifier and clones each trigger, but assigns the same InflateSetting instance
    /// rather than a copy.
    /// </summary>
    private object CloneableClone()
    {
        var animationEntity = new AnimationEntity
        {
            Identifier = Identifier
        };
        foreach (var item in Items)
        {
            animationEntity.Items.Add(item.Clone());
        }

        animationEntity.InflateSetting = InflateSetting;

        return animationEntity;
    }

    object ICloneable.Clone()
    {
        return CloneableClone();
    }
}
