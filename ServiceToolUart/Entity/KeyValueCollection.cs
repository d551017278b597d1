using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.Diagnostics;

namespace ServiceToolUart.Entity;

/// <summary>
/// Key/value texts with key lookup through a frozen dictionary that is built lazily.
/// </summary>
[DebuggerDisplay("<Count={Count}>")]
public sealed class KeyValueCollection : List<KeyValueEntity>, ICloneable
{
	#region 検索用フィールド

	private FrozenDictionary<string, KeyValueEntity> _searchDic;
	private FrozenDictionary<string, KeyValueEntity> SearchDictionary
	{
		get
		{
			// The dictionary is built from the current items on the first lookup.
			// ToFrozenDictionary throws if two entries share a key or if a key is null.
			return _searchDic ??=
				this.ToFrozenDictionary(keySelector: x => x.Key,
										elementSelector: x => x
									);
		}
	}

	#endregion

	/// <summary>
	/// 指定したキー属性と一致する <see cref="KeyValueEntity"/> オブジェクトを返却します。
	/// </summary>
	/// <param name="key">検索に使用するキー属性の値</param>
	/// <returns>一致する <see cref="KeyValueEntity"/> オブジェクト</returns>
	public KeyValueEntity GetKeyValueEntity(string key)
	{
		// A missing key gives null rather than an exception.
		if (!this.SearchDictionary.TryGetValue(key, out KeyValueEntity entity))
			return null;

		return entity;
	}

	/// <summary>
	/// 指定したキー属性と一致する <see cref="KeyValueEntity"/> オブジェクトの
	/// 値属性から <see cref="System.Text.CompositeFormat"/> オブジェクトを生成して返却します。
	/// </summary>
	/// <param name="key">検索に使用するキー属性の値</param>
	/// <returns>
	/// 一致する <see cref="KeyValueEntity"/> オブジェクトから生成した <see cref="System.Text.CompositeFormat"/>。
	/// それ以外は null。
	/// </returns>
	public System.Text.CompositeFormat GetCompositeFormat(string key)
	{
		KeyValueEntity entity = GetKeyValueEntity(key);

		// Returns null when the key is absent. A Value that is not a valid format string throws
		// when it is parsed here.
		return entity?.CompositeFormatFromValue;
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="KeyValueCollection"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public KeyValueCollection Clone()
	{
		return (KeyValueCollection)CloneableClone();
	}

	private object CloneableClone()
	{
		// Each entry is cloned, so the copy has its own entries and builds its own lookup
		// dictionary.
		KeyValueCollection collection = new KeyValueCollection();
		foreach (KeyValueEntity keyValue in this)
			collection.Add(keyValue.Clone());

		return collection;
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}
}
