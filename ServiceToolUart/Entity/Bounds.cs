/*
 * Keeps a rectangle's position and size in a System.Drawing.Rectangle and exposes it both as four
 * int properties and as the whole struct. XML serialization sees only the four properties, because
 * the struct property is excluded, and values equal to 0 may be left out. Clone copies those four
 * values into a new instance.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public sealed class Bounds : ICloneable
{
	#region プロパティ

	[DefaultValue(0)]
	public int X
	{
		get => _rectangle.X;
		// Assigning through the field changes the stored struct in place; doing the same through
		// the Rectangle property would change only a returned copy.
		set => _rectangle.X = value;
	}

	[DefaultValue(0)]
	public int Y
	{
		get => _rectangle.Y;
		set => _rectangle.Y = value;
	}

	[DefaultValue(0)]
	public int Width
	{
		get => _rectangle.Width;
		set => _rectangle.Width = value;
	}

	[DefaultValue(0)]
	public int Height
	{
		get => _rectangle.Height;
		set => _rectangle.Height = value;
	}

	private System.Drawing.Rectangle _rectangle = System.Drawing.Rectangle.Empty;
	[XmlIgnore]
	public System.Drawing.Rectangle Rectangle
	{
		get => _rectangle;
		set => _rectangle = value;
	}

	#endregion

	/// <summary>
	/// <see cref="Bounds"/> クラスオブジェクトを生成します。
	/// </summary>
	public Bounds()
	{
	}

	/// <summary>
	/// 指定した位置、およびサイズを使用して、<see cref="Bounds"/> クラスオブジェクトを生成します。
	/// </summary>
	/// <param name="x">矩形の左上隅の x 座標</param>
	/// <param name="y">矩形の左上隅の y 座標</param>
	/// <param name="width">矩形の幅</param>
	/// <param name="height">矩形の高さ</param>
	public Bounds(int x, int y, int width, int height)
	{
		X = x;
		Y = y;
		Width = width;
		Height = height;
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="Bounds"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public Bounds Clone()
	{
		return (Bounds)CloneableClone();
	}

	private object CloneableClone()
	{
		return new Bounds
		{
			X = this.Rectangle.X,
			Y = this.Rectangle.Y,
			Width = this.Rectangle.Width,
			Height = this.Rectangle.Height,
		};
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}
}
