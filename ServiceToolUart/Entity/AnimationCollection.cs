/*
 * Looks up screen entities by identifier through a frozen dictionary, which is built once from the
 * list's current items on the first lookup and then reused for every later lookup. Cloning builds
 * a new collection from each element's own Clone result, so the copy starts without a dictionary
 * and builds its own when first searched.
 */
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// 画面情報エンティティのコレクションのクラスを表します。このクラスは、継承できません。
/// </summary>
[XmlInclude(typeof(AnimationEntity))]
public sealed class AnimationCollection : List<AnimationEntity>, System.ICloneable
{
    private FrozenDictionary<string, AnimationEntity> _searchDic;
    private FrozenDictionary<string, AnimationEntity> SearchDictionary
    {
        get
        {
            // The ??= builds the dictionary only when the field is null; if two items share an
            // Identifier, ToFrozenDictionary throws.
            return _searchDic ??= this.ToFrozenDictionary(x => x.Identifier, x => x);
        }
    }
    /// <summary>
    /// 指定した画面識別子に対応する
    /// 画面情報エンティティを取得します。
    /// </summary>
    /// <param name="identifier">画面識別子。</param>
    /// <returns><paramref name="identifier"/>に対応する
    /// 画面情報エンティティ。存在しない場合は <see langword="null"/>。</returns>
    public AnimationEntity GetEntity(string identifier)
    {
        // An identifier that is not a key yields null rather than an exception.
        return SearchDictionary.TryGetValue(identifier, out var result) ? result : null;
    }

    /// <summary>
    /// 現在値の複製を作成します。
    /// </summary>
    /// <returns>複製された新規オブジェクト。</returns>
    public AnimationCollection Clone()
    {
        return (AnimationCollection)CloneableClone();
    }

    private object CloneableClone()
    {
        var results = new AnimationCollection();
        foreach (var item in this)
            results.Add(item.Clone());
        return results;
    }
    object System.ICloneable.Clone()
    {
        return CloneableClone();
    }
}
