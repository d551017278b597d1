using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ServiceToolUart.Entity;

/// <summary>
/// Drawn items that can be filtered by group and expanded into numbered series.
/// </summary>
[DebuggerDisplay("<Count={Count}>")]
public sealed class DesignCollection : List<DesignEntity>, ICloneable
{
	/// <summary>
	/// 指定したグループ属性と一致する <see cref="DesignEntity"/> オブジェクトを <see cref="DesignCollection"/> 型で返却します。
	/// </summary>
	/// <param name="group">検索に使用するグループ属性の値</param>
	/// <returns>一致する <see cref="DesignEntity"/> オブジェクトを格納した <see cref="DesignCollection"/> 型インスタンス</returns>
	public DesignCollection GetCollection(string group)
	{
		DesignCollection collection = new DesignCollection();
		foreach (DesignEntity design in this)
		{
			// Ordinal match. A null group matches only items whose Group is null.
			if (!string.Equals(group, design.Group))
				continue;

			// The same instances are added, not clones, so edits through the result change this
			// collection's items.
			collection.Add(design);
		}

		return collection;
	}

	public DesignCollection Clone()
	{
		return (DesignCollection)CloneableClone();
	}

	/// <summary>
	/// <see cref="DesignCollection"/> を一つ一つの描画情報に分解して、格納した配列を返却します。
	/// 反復設定が <see cref="DesignInflate.Count"/> ≧ 2 の場合に分解を行います。
	/// </summary>
	/// <returns>分解後の配列</returns>
	public DesignEntity[] GetInflate()
	{
		// 2重ループで平坦化
		return
			this.SelectMany(Design => Design.GetInflatedItems()).ToArray();
	}

	private object CloneableClone()
	{
		// Deep copy; every item is cloned through DesignEntity.Clone.
		DesignCollection collection = new DesignCollection();
		foreach (DesignEntity design in this)
			collection.Add(design.Clone());

		return collection;
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}
}
