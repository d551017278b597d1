namespace ServiceToolUart.Entity;

/// <summary>
/// 馬力の組み合わせの詳細を表すクラス
/// </summary>
public class HorsepowerCombinationDetail : List<HorsepowerCombinationDetailItem>, IEquatable<HorsepowerCombinationDetail>
{
    #region IEquatable の実装

    public override bool Equals(object? obj)
    {
        var other = obj as HorsepowerCombinationDetail;
        return other != null && Equals(other);
    }

    public bool Equals(HorsepowerCombinationDetail? other)
    {
        if (other == null)
            return false;

        if (Count != other.Count)
            return false;

        var remaining = new List<HorsepowerCombinationDetailItem>(other);
        foreach (var item in this)
        {
            if (!remaining.Remove(item))
                return false;
        }
        return true;
    }

    /// <summary>
    /// XOR of the item hashes, so item order has no effect on the result, matching Equals, which
    /// ignores item order.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = 0;

        foreach (var item in this)
        {
            hash ^= item.GetHashCode();
        }
        return hash;
    }
    #endregion
}
