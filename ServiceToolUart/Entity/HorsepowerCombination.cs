/*
 * A list of horsepower values treated as a multiset: equality ignores order but counts duplicates.
 */
namespace ServiceToolUart.Entity;

/// <summary>
/// 馬力の組み合わせを表すクラス
/// </summary>
public class HorsepowerCombination : List<double>, IEquatable<HorsepowerCombination>
{
    #region IEquatable の実装

    public override bool Equals(object? obj)
    {
        var other = obj as HorsepowerCombination;
        return other != null && Equals(other);
    }

    public bool Equals(HorsepowerCombination? other)
    {
        if (other == null)
            return false;

        // Sorting both sides makes order irrelevant: [2, 1, 1] equals [1, 2, 1] but not [1, 2, 2].
        return Count == other.Count && this.OrderBy(x => x).SequenceEqual(other.OrderBy(x => x));
    }

    public override int GetHashCode()
    {
        var hash = 0;

        // XOR is order-independent, matching Equals. Equal values cancel, so [1, 1] hashes like an
        // empty list.
        foreach (var item in this)
        {
            hash ^= item.GetHashCode();
        }
        return hash;
    }
    #endregion
}
