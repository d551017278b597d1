/*
 * A list of layouts with a key lookup served from a frozen dictionary built on first use; each
 * layout carries image and design collections that Inflate replaces with their GetInflate results.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

[XmlInclude(typeof(LayoutEntity))]
public sealed class LayoutCollection : List<LayoutEntity>
{
    private FrozenDictionary<string, LayoutEntity>? _searchDic;

    /// <summary>
    /// Built once on the first GetEntity call and cached; nothing in this class resets _searchDic,
    /// so items added to or removed from the list afterwards are not seen by lookups.
    /// </summary>
    private FrozenDictionary<string, LayoutEntity> SearchDictionary => _searchDic ??= this.ToFrozenDictionary(x => x.Key, x => x);

    /// <summary>
    /// 検索キーに対応するLayoutEntityを取得する
    /// </summary>
    /// <param name="key">検索キー</param>
    /// <returns>検索キーに対応するLayoutEntity、見つからない場合はnull</returns>
    public LayoutEntity? GetEntity(string key) => SearchDictionary.TryGetValue(key, out var entity) ? entity : null;
}


public sealed class LayoutEntity : IComparable, IComparable<LayoutEntity>, IEquatable<LayoutEntity>
{
    //手動でセットする場合は共有している箇所の名称も変更する
    public string Key { get; set; } = string.Empty;

    #region Compare
    public int CompareTo(object? obj)
    {
        if (!(obj is LayoutEntity))
            throw new ArgumentException(nameof(obj));

        return CompareTo((LayoutEntity)obj);
    }

    /// <summary>
    /// Orders by Key only, using culture-sensitive string comparison; Images and Designs do not
    /// affect order, unlike Equals.
    /// </summary>
    public int CompareTo(LayoutEntity? other)
    {
        ArgumentNullException.ThrowIfNull(other, nameof(other));

        //以下はキーで比較
        return Key.CompareTo(other.Key);
    }

    public override bool Equals(object? obj) => obj is LayoutEntity entity && Equals(entity);

    /// <summary>
    /// Equal only when Key, Images and Designs all compare equal; GetHashCode XORs the same three
    /// values so equal objects share a hash.
    /// </summary>
    public bool Equals(LayoutEntity? other) => other != null
        && Key.Equals(other.Key)
        && Images.Equals(other.Images)
        && Designs.Equals(other.Designs);

    public override int GetHashCode()
    {
        //Keyは一意でないとダメだけど
        return Key.GetHashCode() ^ Images.GetHashCode() ^ Designs.GetHashCode();
    }

    public static bool operator ==(LayoutEntity x, LayoutEntity y)
    {
        if (x is not null)
            return x.Equals(y);

        return y is null;
    }

    public static bool operator !=(LayoutEntity x, LayoutEntity y)
    {
        return !(x == y);
    }
    #endregion

    [XmlArrayItem(typeof(ImageEntity))]
    public ImageCollection Images { get; } = [];

    [XmlArrayItem(typeof(DesignEntity))]
    public DesignCollection Designs { get; } = [];

    public LayoutEntity()
    { }

    public LayoutEntity(string key)
    {
        Key = key;
    }

    /// <summary>
    /// Each expanded collection is computed before its Clear, since GetInflate reads the current
    /// items; clearing first would leave nothing to expand.
    /// </summary>
    public void Inflate()
    {
        var designs = Designs.GetInflate();
        Designs.Clear();
        Designs.AddRange(designs);

        var images = Images.GetInflate();
        Images.Clear();
        Images.AddRange(images);
    }
}
