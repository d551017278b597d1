/*
 * Pairs a string key with a string value and can turn the value into a parsed composite format;
 * ordering uses the key. The parsed format is built on first read and then cached in a field.
 * Clone builds a fresh entity from Key and Value, so the copy parses its own format again.
 */
using System;
using System.Diagnostics;

namespace ServiceToolUart.Entity;

[DebuggerDisplay("<Key={Key},Value={Value}>")]
public sealed class KeyValueEntity : ICloneable, IComparable, IComparable<KeyValueEntity>, IEquatable<KeyValueEntity>
{
	#region プロパティ

	public string Key { get; set; }
		= string.Empty;

	public string Value { get; set; }
		= string.Empty;

	private System.Text.CompositeFormat _compositeFormatFromValue;
	public System.Text.CompositeFormat CompositeFormatFromValue
	{
		get
		{
			// Parsed once and kept; setting Value later does not clear the cached format.
			// CompositeFormat.Parse throws on a null or malformed Value, and because nothing is
			// stored then, every read retries and throws again.
			return _compositeFormatFromValue ??= System.Text.CompositeFormat.Parse(Value);
		}
	}

	#endregion

	public KeyValueEntity()
	{
	}

	public KeyValueEntity(string key, string value)
	{
		Key = key;
		Value = value;
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="KeyValueEntity"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public KeyValueEntity Clone()
	{
		return (KeyValueEntity)CloneableClone();
	}

	#region IComparable実装

	public int CompareTo(object obj)
	{
		if (obj is not KeyValueEntity)
			throw new ArgumentException("obj");

		return this.CompareTo((KeyValueEntity)obj);
	}

	public int CompareTo(KeyValueEntity other)
	{
		ArgumentNullException.ThrowIfNull(other, "other");

		// Culture-aware comparison on Key only.
		return this.Key.CompareTo(other.Key);
	}

	#endregion

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return obj is KeyValueEntity other && this.Equals(other);
	}

	public bool Equals(KeyValueEntity other)
	{
		if (other is null)
			return false;

		// Ordinal match on both Key and Value; the cached format plays no part.
		return this.Key.Equals(other.Key) &
			   this.Value.Equals(other.Value);
	}

	public override int GetHashCode()
	{
		return this.Key.GetHashCode() ^
			   this.Value.GetHashCode();
	}

	public static bool operator ==(KeyValueEntity x, KeyValueEntity y)
	{
		if (x is not null)
			return x.Equals(y);

		return y is null;
	}

	public static bool operator !=(KeyValueEntity x, KeyValueEntity y)
	{
		return !(x == y);
	}

	#endregion

	private object CloneableClone()
	{
		return new KeyValueEntity(Key, Value);
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}
}
