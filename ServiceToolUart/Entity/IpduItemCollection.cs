using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ServiceToolUart.Entity;

/// <summary>
/// List of items whose equality ignores order, because it compares the items as an unordered set with duplicates.
/// </summary>
[DebuggerDisplay("<Count={Count}>")]
public class IpduItemCollection : List<IpduItem>, ICloneable, IEquatable<IpduItemCollection>
{
	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return obj is IpduItemCollection other && this.Equals(other);
	}

	public bool Equals(IpduItemCollection other)
	{
		if (other is null)
			return false;

		// Two collections count as equal when they hold the same items the same number of times.
		// The same items in any order give the same result.
		if (this.Count != other.Count)
			return false;

		List<IpduItem> remaining = new List<IpduItem>(other);
		foreach (IpduItem ipduItem in this)
		{
			if (!remaining.Remove(ipduItem))
				return false;
		}

		return remaining.Count == 0;
	}

	public override int GetHashCode()
	{
		int hashCode = 0;
		// XOR is order-independent, and an empty list hashes to 0. Two identical items cancel each
		// other out, so {A, A} hashes the same as an empty list.
		foreach (IpduItem ipduItem in this)
			hashCode ^= ipduItem.GetHashCode();

		return hashCode;
	}

	#endregion

	/// <summary>
	/// 値複製したメンバを含む <see cref="IpduItemCollection"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public IpduItemCollection Clone()
	{
		return (IpduItemCollection)CloneableClone();
	}

	/// <summary>
	/// Each item is cloned, so changing the copy leaves the source items unchanged.
	/// </summary>
	private object CloneableClone()
	{
		IpduItemCollection collection = new IpduItemCollection();
		foreach (IpduItem ipduItem in this)
			collection.Add(ipduItem.Clone());

		return collection;
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}
}
