/*
 * Holds an ordered list of axis labels with a deep copy and value equality. Cloning copies each
 * label through its own Clone, so edits to the copy's labels leave the source untouched. Equality
 * walks both lists index by index, so the same labels in another order are unequal.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ServiceToolUart.Entity;

[DebuggerDisplay("<Count={Count}>")]
public sealed class AxisLabelCollection : List<AxisLabelEntity>, ICloneable, IEquatable<AxisLabelCollection>
{
	private object CloneableClone()
	{
		AxisLabelCollection collection = new AxisLabelCollection();
		foreach (AxisLabelEntity label in this)
			collection.Add(label.Clone());

		return collection;
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}

	public AxisLabelCollection Clone()
	{
		return (AxisLabelCollection)CloneableClone();
	}

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return Equals(obj as AxisLabelCollection);
	}

	public bool Equals(AxisLabelCollection other)
	{
		if (other is null)
			return false;

		if (Count != other.Count)
			return false;

		for (int index = 0; index <= (Count - 1); index++)
		{
			if (!(this[index].Equals(other[index])))
				return false;
		}

		return true;
	}

	public override int GetHashCode()
	{
		// XOR of the element hashes ignores order and gives 0 for an empty list, so equal lists
		// share a hash and reordered lists collide.
		int hashCode = 0;
		for (int index = 0; index <= (Count - 1); index++)
		{
			hashCode ^= this[index].GetHashCode();
		}

		return hashCode;
	}

	#endregion
}
