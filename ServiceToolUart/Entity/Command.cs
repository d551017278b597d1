/*
 * Holds command definitions, each with a name, a send format and a pattern list, and a list that
 * finds them by name or by predicate. Name lookup goes through a frozen dictionary keyed by Type,
 * which is built from the list on first use and then reused. Predicate lookup scans the list in
 * order. Entries sort by Type, and Clone copies Type and Format and fills the new Items from
 * Items.Clone().
 */
using System.Collections.Frozen;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(CommandEntity))]
public sealed class CommandCollection : List<CommandEntity>
{
    private FrozenDictionary<string, CommandEntity>? _searchDic;

    /// <summary>
    /// Built on first access and cached, so name lookups reflect the list contents at the moment it
    /// was built.
    /// </summary>
    private FrozenDictionary<string, CommandEntity> SearchDictionary => _searchDic ??= this.ToFrozenDictionary(x => x.Type, x => x);

    /// <summary>
    /// 指定したコマンド名からコマンドのクラスデータを取得します。
    /// </summary>
    /// <param name="type">コマンド名。</param>
    /// <returns>成功したらコマンドのクラスデータ。失敗ならnull。</returns>
    public CommandEntity? GetEntity(string type)
    {
        // A name that is not present returns null instead of throwing.
        if (!SearchDictionary.TryGetValue(type, out var ret)) return null;

        return ret;
    }

    public CommandEntity? GetEntity(Predicate<CommandEntity> predicate)
    {
        // Bypasses the dictionary and returns the first entry in list order that satisfies
        // predicate, or null when none does.
        foreach (var item in this)
            if (predicate(item))
                return item;

        return null;
    }
}

/// <summary>
/// コマンドの設定情報を提供します。
/// </summary>
public class CommandEntity : ICloneable, IComparable, IComparable<CommandEntity>, IEquatable<CommandEntity>
{
    public CommandEntity()
    {
    }

    public CommandEntity(string type)
    {
        Type = type;
    }

    /// <summary>
    /// コマンド名を取得・設定する
    /// </summary>
    public string Type { get; set; } = string.Empty;

    /// <summary>
    /// 送信フォーマットを取得・設定する
    /// </summary>
    public string Format { get; set; } = string.Empty;

    /// <summary>
    /// 追加のユーザー定義データを取得・設定する
    /// </summary>
    [XmlArrayItem(typeof(PatternEntity))]
    public PatternCollection Items { get; } = new();

    /// <summary>
    /// クラスのインスタンスを複製します。
    /// </summary>
    /// <returns></returns>
    public CommandEntity Clone()
    {
        return (CommandEntity)CloneableClone();
    }

    public int CompareTo(object? obj)
    {
        if (obj is not CommandEntity) throw new ArgumentException(nameof(obj));

        return CompareTo((CommandEntity)obj);
    }

    public int CompareTo(CommandEntity? other)
    {
        if (other is null) throw new ArgumentNullException(nameof(other));

        return Type.CompareTo(other.Type);
    }

    public override bool Equals(object? obj)
    {
        return obj is CommandEntity other && Equals(other);
    }

    public bool Equals(CommandEntity? other)
    {
        if (other is null) return false;

        return Type.Equals(other.Type) & Format.Equals(other.Format) & Items.Equals(other.Items);
    }

    public override int GetHashCode()
    {
        return Type.GetHashCode() ^ Format.GetHashCode() ^ Items.GetHashCode();
    }

    #region operator

    public static bool operator ==(CommandEntity? x, CommandEntity? y)
    {
        return x is null ? y is null : x.Equals(y);
    }

    public static bool operator !=(CommandEntity x, CommandEntity y)
    {
        return !(x == y);
    }

    #endregion
    private object CloneableClone()
    {
        var ret = new CommandEntity
        {
            Type = Type,
            Format = Format,
        };
        // Items has no setter, so the cloned patterns are added into the new instance's own
        // collection.
        ret.Items.AddRange(Items.Clone());

        return ret;
    }

    object ICloneable.Clone()
    {
        return CloneableClone();
    }
}
