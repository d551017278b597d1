/*
 * Stores one axis label as a numeric position and its display text, ordered by the number and
 * equal only when number and text both match. Clone gives an independent copy, and == and != route
 * through Equals so that null on either side is handled.
 */
using System;
using System.Diagnostics;

namespace ServiceToolUart.Entity;

/// <summary>
/// 軸の表示ラベルを示す情報を保管します。
/// </summary>
[DebuggerDisplay("<Value={Value},Text={Text}>")]
public sealed class AxisLabelEntity : IComparable, IComparable<AxisLabelEntity>, IEquatable<AxisLabelEntity>
{
	#region プロパティ

	/// <summary>
	/// 値
	/// </summary>
	public double Value { get; set; }

	/// <summary>
	/// ラベル文字列
	/// </summary>
	public string Text { get; set; }
		= string.Empty;

	#endregion

	#region IComparable実装

	public int CompareTo(object obj)
	{
		if (obj is not AxisLabelEntity)
			throw new ArgumentException("obj");

		return this.CompareTo((AxisLabelEntity)obj);
	}
	public int CompareTo(AxisLabelEntity other)
	{
		ArgumentNullException.ThrowIfNull(other, "other");

		// Sorting uses Value alone, so labels with the same Value but different Text compare as 0;
		// double.CompareTo places NaN before every other number.
		return this.Value.CompareTo(other.Value);
	}

	#endregion

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		if (obj is not AxisLabelEntity)
			return false;

		return Equals((AxisLabelEntity)obj);
	}

	public bool Equals(AxisLabelEntity other)
	{
		if (other is null)
			return false;

		// double.Equals counts NaN as equal to NaN, so two NaN labels with the same Text are
		// equal.
		return Value.Equals(other.Value) &
			   Text.Equals(other.Text);

	}

	public override int GetHashCode()
	{
		return
			Value.GetHashCode() ^
			Text.GetHashCode();
	}

	#endregion

	/// <summary>ラベル文字列を取得</summary>
	/// <returns>ラベル文字列</returns>
	public override string ToString()
	{
		// A null or empty Text falls back to object.ToString, which yields the type name.
		if (string.IsNullOrEmpty(Text))
			return base.ToString();

		return Text;
	}

	public static bool operator ==(AxisLabelEntity x, AxisLabelEntity y)
	{
		if (x is not null)
			return x.Equals(y);

		return y is null;
	}

	public static bool operator !=(AxisLabelEntity x, AxisLabelEntity y)
	{
		return !(x == y);
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="AxisLabelEntity"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public AxisLabelEntity Clone()
	{
		return new AxisLabelEntity
		{
			Text = this.Text,
			Value = this.Value,
		};
	}
}
