using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace ServiceToolUart.Entity;

/// <summary>
/// Image list that can be searched by order or key and expanded into numbered series.
/// </summary>
[DebuggerDisplay("<Count={Count}>")]
public sealed class ImageCollection : List<ImageEntity>, ICloneable
{
	#region メソッド

	/// <summary>
	/// 指定した画像順と一致する <see cref="ImageEntity"/> オブジェクトを返却します。
	/// </summary>
	/// <param name="order">検索に使用する画像順</param>
	/// <returns>一致する <see cref="ImageEntity"/> オブジェクト</returns>
	public ImageEntity GetImageEntity(int order)
	{
		foreach (ImageEntity image in this)
		{
			// Linear scan. When several images share an Order, the first in list order is
			// returned.
			if (image.Order == order)
				return image;
		}

		// No image with that order gives null.
		return null;
	}

	/// <summary>
	/// 指定したキー属性と一致する <see cref="ImageEntity"/> オブジェクトを返却します。
	/// </summary>
	/// <param name="key">検索に使用するキー属性の値</param>
	/// <returns>一致する <see cref="ImageEntity"/> オブジェクト</returns>
	public ImageEntity GetImageEntity(string key)
	{
		foreach (ImageEntity image in this)
		{
			// Ordinal match; the first image with that key is returned, or null.
			if (string.Equals(image.Key, key))
				return image;
		}

		return null;
	}

	/// <summary>
	/// <see cref="ImageCollection"/> を一つ一つの描画情報に分解して、格納した配列を返却します。
	/// 反復設定が <see cref="ImageInflate.Count"/> ≧ 2 の場合に分解を行います。
	/// </summary>
	/// <returns>分解後の配列</returns>
	public ImageEntity[] GetInflate()
	{
		// 2重ループで平坦化
		return
			this.SelectMany(image => image.GetInflatedItems()).ToArray();
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="ImageCollection"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public ImageCollection Clone()
	{
		return (ImageCollection)CloneableClone();
	}

	private object CloneableClone()
	{
		// Deep copy; each image is cloned through ImageEntity.Clone.
		ImageCollection collection = new ImageCollection();
		foreach (ImageEntity image in this)
			collection.Add(image.Clone());

		return collection;
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}

	#endregion
}
