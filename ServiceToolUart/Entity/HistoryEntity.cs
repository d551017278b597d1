/*
 * Keeps a list of file history records identified by file path. Adding a file that is already
 * listed moves its record to the end with a refreshed update time. A new file gets a record
 * stamped with its creation and last write times. Records compare, equate and hash by FilePath
 * only, and cloning copies the persisted properties.
 */
using System.IO;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public class HistoryCollection : List<HistoryEntity>, ICloneable
{
    #region メソッド

    #region ICloneable の実装

    public HistoryCollection Clone()
    {
        return (HistoryCollection)CloneableClone();
    }
    #endregion

    /// <summary>
    /// 履歴情報を更新する。
    /// </summary>
    /// <param name="filePath">対象ファイルパス</param>
    /// <param name="systemType">対象システム種別</param>
    public void AddFileHistory(string filePath, SystemType systemType)
    {
        var item = new HistoryEntity();
        item.FilePath = filePath;
        item.SystemType = systemType;

        // Searching a sorted copy leaves the collection's own order intact. BinarySearch matches
        // records by FilePath through CompareTo.
        var list = new HistoryCollection();
        list.AddRange(this);
        list.Sort();
        var idx = list.BinarySearch(item);
        // A found record is reused, so its Created value survives. It is also removed, so the Add
        // below puts it last.
        if (idx > -1)
        {
            item = list[idx];
            this.Remove(item);
        }
        else
        {
            item.Created = System.IO.File.GetCreationTime(filePath);
        }
        // Updated is always refreshed, and Add places the record at the end, so the most recently
        // added file is last.
        item.Updated = System.IO.File.GetLastWriteTime(filePath);

        this.Add(item);
    }

    /// <summary>
    /// クローンを作成する。
    /// </summary>
    /// <returns>オブジェクト。</returns>
    protected object CloneableClone()
    {
        // Each record is cloned, so editing the copy's records leaves the originals unchanged.
        var copy = new HistoryCollection();
        foreach (var item in this)
        {
            copy.Add(item.Clone());
        }
        return copy;
    }

    object ICloneable.Clone() => CloneableClone();
    #endregion
}
/// <summary>
/// 履歴情報を保持するクラス。
/// </summary>
public class HistoryEntity : ICloneable, IComparable, IComparable<HistoryEntity>, IEquatable<HistoryEntity>
{
    /// <summary>
    /// ファイルパスを取得・設定。
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>
    /// ファイル名を取得・設定。
    /// </summary>
    public string FileName => Path.GetFileName(FilePath);

    /// <summary>
    /// 機種名を取得・設定。
    /// </summary>
    public SystemType SystemType { get; set; }

    /// <summary>
    /// 作成日時を取得・設定。
    /// </summary>
    public DateTime Created { get; set; } = DateTime.Now;

    /// <summary>
    /// 更新日時を取得・設定。
    /// </summary>
    public DateTime Updated { get; set; } = DateTime.Now;

    /// <summary>
    /// 登録データ件数を取得・設定。
    /// </summary>
    [XmlIgnore]
    public int RecordCount { get; set; }

    /// <summary>
    /// コメントを取得・設定。
    /// </summary>
    [XmlIgnore]
    public string Comment { get; set; } = string.Empty;

    #region メソッド

    #region ICloneable の実装

    /// <summary>
    /// Copies FilePath, SystemType, Created and Updated. RecordCount and Comment, which are not
    /// serialized, start at their defaults, and the copy is always a plain HistoryEntity.
    /// </summary>
    public HistoryEntity Clone()
    {
        return (HistoryEntity)CloneableClone();
    }
    #endregion

    #region IComparable の実装

    /// <summary>
    /// A null argument reaches the typed overload and throws ArgumentNullException. An object of
    /// another type fails the cast with InvalidCastException.
    /// </summary>
    public int CompareTo(object? obj)
    {
        return CompareTo((HistoryEntity)obj!);
    }
    #endregion

    #region IComparable<HistoryEntity> の実装

    public int CompareTo(HistoryEntity? other)
    {
        if (other == null)
            throw new ArgumentNullException("other");

        // Orders by FilePath with culture-sensitive string comparison; the BinarySearch in
        // AddFileHistory depends on this ordering.
        return FilePath.CompareTo(other.FilePath);
    }
    #endregion

    #region IEquatable<HistoryEntity> の実装

    public override bool Equals(object? obj)
    {
        var other = obj as HistoryEntity;
        return other != null && Equals(other);
    }

    public bool Equals(HistoryEntity? other)
    {
        if (other == null)
            return false;

        // Equality is by FilePath alone, so SystemType and the dates are ignored.
        return FilePath.Equals(other.FilePath);
    }
    public override int GetHashCode()
    {
        return FilePath.GetHashCode();
    }

    public static bool operator ==(HistoryEntity? x, HistoryEntity? y)
    {
        if(x is not null)
            return x.Equals(y);
        else //x is nullなら、yはnullでtrue
            return (y is null);
    }

    public static bool operator !=(HistoryEntity? x, HistoryEntity? y)
    {
        return !(x == y);
    }
    #endregion

    #region ICloneable の実装

    /// <summary>
    /// クローンを作成する。
    /// </summary>
    /// <returns>オブジェクト。</returns>
    private object CloneableClone() => new HistoryEntity
    {
        FilePath = this.FilePath,
        SystemType = this.SystemType,
        Created = this.Created,
        Updated = this.Updated,
    };

    object ICloneable.Clone() => CloneableClone();
    #endregion
    #endregion
}
