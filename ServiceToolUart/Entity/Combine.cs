/*
 * Describes a file to combine, together with a date window, and provides a plain list to hold such
 * entries. The window defaults to the widest DateTime range. Entries sort by StartDate only, while
 * equality and the hash use the path and both dates.
 */
namespace ServiceToolUart.Entity;

public class CombineCollection : List<CombineEntity>
{
}

/// <summary>
/// 結合するファイル情報を定義します。
/// </summary>
public class CombineEntity : IComparable, IComparable<CombineEntity>, IEquatable<CombineEntity>
{
    /// <summary>
    /// ファイルパスを取得・設定します。
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>
    /// 開始日を取得・設定します。
    /// </summary>
    public DateTime StartDate { get; set; } = DateTime.MinValue;

    /// <summary>
    /// 終了日を取得・設定します。
    /// </summary>
    public DateTime FinalDate { get; set; } = DateTime.MaxValue;

    /// <summary>
    /// クラスのインスタンスを複製します。
    /// </summary>
    /// <returns></returns>
    public CombineEntity Clone()
    {
        // Field-by-field copy; the members are one string and two DateTime values, so the copy
        // shares no mutable state with the original.
        return new CombineEntity
        {
            FilePath = FilePath,
            StartDate = StartDate,
            FinalDate = FinalDate
        };
    }

    public int CompareTo(object? obj)
    {
        if (obj is not CombineEntity) throw new ArgumentException(nameof(obj));

        return CompareTo((CombineEntity)obj);
    }

    public int CompareTo(CombineEntity? other)
    {
        if (other is null) throw new ArgumentNullException(nameof(other));

        // Entries with the same StartDate sort as ties, whatever their path or FinalDate.
        return StartDate.CompareTo(other.StartDate);
    }

    public override bool Equals(object? obj)
    {
        return obj is CombineEntity other && Equals(other);
    }

    public bool Equals(CombineEntity? other)
    {
        if (other is null) return false;

        return FilePath.Equals(other.FilePath) & StartDate.Equals(other.StartDate) & FinalDate.Equals(other.FinalDate);
    }

    public override int GetHashCode()
    {
        return FilePath.GetHashCode() ^ StartDate.GetHashCode() ^ FinalDate.GetHashCode();
    }

    #region operator

    public static bool operator ==(CombineEntity? x, CombineEntity? y)
    {
        // Null equals only null; otherwise the typed Equals compares the path and both dates.
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CombineEntity x, CombineEntity y)
    {
        return !(x == y);
    }

    #endregion
}
