/*
 * Describes one image to draw (type, key, drawing order, file path, bounds) and can expand it into
 * a sequence of copies whose key, order, path and position advance by the steps in an
 * ImageInflate. GetInflatedItems yields those copies one by one, each cloned from the previous,
 * and the collection's GetInflate flattens them into one array. InflatePath counts up only the
 * file name part and keeps the extension. Equality and hashing use the drawing fields but not the
 * repeat setting; cloning copies Bounds and the repeat setting too.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

/// <summary>
/// 画像ファイルの描画を行う上で必要な情報を保管します。
/// </summary>
[DebuggerDisplay("<Order={Order},Path={Path}>")]
public sealed class ImageEntity : ICloneable, IComparable, IComparable<ImageEntity>, IEquatable<ImageEntity>
{
	#region プロパティ

	/// <summary>
	/// 種類
	/// </summary>
	public string Type { get; set; }
		= string.Empty;

	/// <summary>
	/// キー名
	/// </summary>
	public string Key { get; set; }
		= string.Empty;

	/// <summary>
	/// 描画順(＝GIFアニメーションの場合はコマID、小さい方から順に描画)
	/// </summary>
	[DefaultValue(0)]
	public int Order { get; set; }

	/// <summary>
	/// ファイルパス
	/// </summary>
	public string Path { get; set; }
		= string.Empty;

	/// <summary>
	/// 描画開始位置ならびに幅と高さ
	/// </summary>
	[Browsable(false)]
	public Bounds Bounds { get; set; }
		= new Bounds();

	/// <summary>
	/// 矩形
	/// </summary>
	public System.Drawing.Rectangle Rectangle
	{
		// A struct copy of the rectangle in Bounds; editing it does not change the entity.
		get => this.Bounds.Rectangle;
	}

	/// <summary>
	/// 表示状態(null = 未設定)
	/// </summary>
	public bool? Visible { get; set; }

	/// <summary>
	/// マージン
	/// </summary>
	public Thickness Margin
	{
		// A new Thickness on each read, with Left and Top taken from the position; Right and
		// Bottom stay 0.
		get => new Thickness
		{
			Left = this.Bounds.X,
			Top = this.Bounds.Y,
		};
	}

	/// <summary>
	/// 値を反復して設定するための情報
	/// </summary>
	public ImageInflate InflateSetting { get; set; }
		= new ImageInflate();

	/// <summary>
	/// <see cref="ImageCollection"/> を一つ一つに分解できるかを判定（反復設定が <see cref="ImageInflate.Count"/> ≧ 2 の場合は可能）
	/// </summary>
	public bool CanInflate { get => this.InflateSetting.Count >= 2; }

	#endregion

	/// <summary>
	/// 値複製したメンバを含む <see cref="ImageEntity"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public ImageEntity Clone()
	{
		return (ImageEntity)CloneableClone();
	}

	#region IComparable実装

	public int CompareTo(object obj)
	{
		if (obj is not ImageEntity)
			throw new ArgumentException("obj");

		return this.CompareTo((ImageEntity)obj);
	}

	public int CompareTo(ImageEntity other)
	{
		ArgumentNullException.ThrowIfNull(other, "other");

		// Sorts by Path with the culture-aware string.CompareTo; Key and Order play no part in
		// ordering.
		return this.Path.CompareTo(other.Path);
	}

	#endregion

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return obj is ImageEntity other && this.Equals(other);
	}

	public bool Equals(ImageEntity other)
	{
		if (other is null)
			return false;

		// Uses instance string.Equals, so Type, Key and Path must be non-null on this side;
		// InflateSetting is not compared.
		return
		this.Type.Equals(other.Type) &
		this.Key.Equals(other.Key) &
		this.Order.Equals(other.Order) &
		this.Path.Equals(other.Path) &
		this.Rectangle.Equals(other.Rectangle) &
		this.Visible.Equals(other.Visible);
	}

	public override int GetHashCode()
	{
		return
		this.Type.GetHashCode() ^
		this.Key.GetHashCode() ^
		this.Order.GetHashCode() ^
		this.Path.GetHashCode() ^
		this.Rectangle.GetHashCode() ^
		this.Visible.GetHashCode();
	}

	#endregion

	/// <summary>一意のキー値を取得</summary>
	/// <returns>一意のキー値</returns>
	public override string ToString()
	{
		return this.Key;
	}

	public static bool operator ==(ImageEntity x, ImageEntity y)
	{
		if (x is not null)
			return x.Equals(y);

		return (y is null);
	}

	public static bool operator !=(ImageEntity x, ImageEntity y)
	{
		return !(x == y);
	}

	/// <summary>
	/// <see cref="ImageEntity"/> を一つ一つの描画情報に分解して、続けて渡せるように
	/// <see cref="IEnumerable{T}"/> に格納して返却します。
	/// 反復設定が <see cref="ImageInflate.Count"/> ≧ 2 の場合に分解を行います。
	/// </summary>
	/// <returns>分解後の配列</returns>
	public IEnumerable<ImageEntity> GetInflatedItems()
	{
		// Lazy iterator: step parsing, and any exception from it, happens during enumeration.
		if (!this.CanInflate)
		{
			yield return this;
		}
		else
		{
			// 値を展開する最初のアイテムは、反復設定を空にして値を反映せずそのまま追加する
			ImageEntity topItem = this.Clone();
			// An emptied repeat setting keeps yielded items from expanding again when the output
			// is fed back through GetInflatedItems or GetInflate.
			topItem.InflateSetting = new ImageInflate();
			yield return topItem;

			// Yields Count items. Steps accumulate because each copy starts from the last one;
			// with Order 1, OrderStep "1" and Count 3 the orders are 1, 2 and 3.
			for (int i = 2; i <= InflateSetting.Count; i++)
			{
				// 2個目以降の値を展開するアイテムは、反復設定を空にして値を反映させて追加する

				// 値変更内容からコピー生成
				ImageEntity item = topItem.Clone();
				item.InflateSetting = new ImageInflate();

				// Step amounts are read from this entity's own InflateSetting on every pass, since
				// the copies carry an empty one.
				item.Key = InflateString(item.Key, InflateSetting.ActualKeyStep);
				item.Order += InflateSetting.ActualOrderStep;
				item.Path = InflatePath(item.Path, InflateSetting.ActualPathStep);
				item.Bounds.X += this.InflateSetting.ActualLeftStep;
				item.Bounds.Y += this.InflateSetting.ActualTopStep;
				yield return item;

				topItem = item;
			}
		}
	}

	/// <summary>
	/// 入力した文字列を反復回数だけカウントアップして返却します。
	/// </summary>
	/// <param name="baseString">計算対象の文字列</param>
	/// <param name="inflateValue">反復回数</param>
	/// <returns>カウントアップ後の値</returns>
	public static string InflateString(string baseString, int inflateValue)
	{
		// Zero returns the input; a positive value applies Increment that many times and a
		// negative one applies Decrement once per unit, so -2 runs the loop for i = -2 and -1.
		if (inflateValue == 0)
			return baseString;

		string value = baseString;
		if (inflateValue > 0)
		{
			for (int i = 1; i <= inflateValue; i++)
				value = value.Increment();
		}
		else if (inflateValue < 0)
		{
			for (int i = inflateValue; i <= -1; i++)
				value = value.Decrement();
		}

		return value;
	}

	/// <summary>
	/// 入力したパス文字列を反復回数だけカウントアップして返却します。
	/// </summary>
	/// <param name="baseString">計算対象の文字列</param>
	/// <param name="inflateValue">反復回数</param>
	/// <returns>カウントアップ後の値</returns>
	public static string InflatePath(string baseString, int inflateValue)
	{
		if (inflateValue == 0)
			return baseString;

		// ファイル名と拡張子を切り分けてから値を更新する
		string extension = System.IO.Path.GetExtension(baseString);
		string value =
			(string.IsNullOrEmpty(extension) ? baseString : baseString.Replace(extension, string.Empty));

		if (inflateValue > 0)
		{
			for (int i = 1; i <= inflateValue; i++)
				value = value.Increment();
		}
		else if (inflateValue < 0)
		{
			for (int i = inflateValue; i <= -1; i++)
				value = value.Decrement();
		}

		return (value + extension);
	}

	#region ICloneable実装

	private object CloneableClone()
	{
		// InflateSetting is copied as well, so the clone keeps the same repeat setting.
		return new ImageEntity
		{
			Type = this.Type,
			Key = this.Key,
			Order = this.Order,
			Path = this.Path,
			Bounds = this.Bounds.Clone(),
			Visible = this.Visible,
			InflateSetting = this.InflateSetting?.Clone()
		};
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}

	#endregion
}

/// <summary>
/// 値を反復して設定するための情報を保管します。
/// </summary>
public class ImageInflate : ICloneable, IEquatable<ImageInflate>
{
	#region プロパティ

	/// <summary>
	/// 反復回数 (≧2)
	/// </summary>
	[DefaultValue(0)]
	public int Count { get; set; }

	/// <summary>
	/// キー名の ∂増分値 （16進数は0xから値を設定）
	/// </summary>
	public string KeyStep { get; set; }
		= string.Empty;
	public int ActualKeyStep
	{
		get => StepToActualValue(KeyStep);
	}

	/// <summary>
	/// 表示順の ∂増分値
	/// </summary>
	[DefaultValue(0)]
	public string OrderStep { get; set; }
	/// <summary>
	/// OrderStep has no initialiser; the constructor sets it to an empty string, and a null value
	/// would still parse as 0.
	/// </summary>
	public int ActualOrderStep
	{
		get => StepToActualValue(OrderStep);
	}

	/// <summary>
	/// 画像パスの ∂増分値
	/// </summary>
	public string PathStep { get; set; }
		= string.Empty;
	public int ActualPathStep
	{
		get => StepToActualValue(PathStep);
	}

	/// <summary>
	/// X座標の ∂増分値
	/// </summary>
	[DefaultValue("")]
	public string LeftStep { get; set; }
		= "";
	public int ActualLeftStep
	{
		get => StepToActualValue(LeftStep);
	}

	/// <summary>
	/// Y座標の ∂増分値
	/// </summary>
	[DefaultValue("")]
	public string TopStep { get; set; }
		= "";
	public int ActualTopStep
	{
		get => StepToActualValue(TopStep);
	}

	#endregion

	/// <summary>
	/// <see cref="ImageInflate"/> クラスオブジェクトを生成します。
	/// </summary>
	public ImageInflate()
	{
		this.KeyStep = "";
		this.OrderStep = "";
		this.PathStep = "";
		this.LeftStep = "";
		this.TopStep = "";
	}

	private static int StepToActualValue(string stepString)
	{
		// Blank means 0; a "0x" prefix is read by HexStringToInteger; anything else goes through
		// an invariant-culture int parse, which throws FormatException on text such as "1.5".
		if (string.IsNullOrWhiteSpace(stepString))
			return 0;

		if (stepString.StartsWith("0x"))
			return stepString.HexStringToInteger();

		return int.Parse(stepString, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="ImageInflate"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public ImageInflate Clone()
	{
		// Every member is an int or an immutable string, so a member-wise copy is independent of
		// the source.
		return new ImageInflate
		{
			Count = this.Count,
			KeyStep = this.KeyStep,
			OrderStep = this.OrderStep,
			PathStep = this.PathStep,
			LeftStep = this.LeftStep,
			TopStep = this.TopStep,
		};
	}

	public object CloneableClone()
	{
		return Clone();
	}
	object ICloneable.Clone()
	{
		return CloneableClone();
	}

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		return Equals(obj as ImageInflate);
	}

	public bool Equals(ImageInflate other)
	{
		if (other is null)
			return false;

		// True only when Count and all five step strings match ordinally.
		return
			this.Count.Equals(other.Count) &
			string.Equals(this.KeyStep, other.KeyStep) &
			string.Equals(this.OrderStep, other.OrderStep) &
			string.Equals(this.PathStep, other.PathStep) &
			string.Equals(this.LeftStep, other.LeftStep) &
			string.Equals(this.TopStep, other.TopStep);
	}

	public override int GetHashCode()
	{
		// Count is left out and null steps add 0, so equal instances share a hash.
		return
			31 ^
			(this.KeyStep == null ? 0 : this.KeyStep.GetHashCode()) ^
			(this.OrderStep == null ? 0 : this.OrderStep.GetHashCode()) ^
			(this.PathStep == null ? 0 : this.PathStep.GetHashCode()) ^
			(this.LeftStep == null ? 0 : this.LeftStep.GetHashCode()) ^
			(this.TopStep == null ? 0 : this.TopStep.GetHashCode());
	}

	#endregion
}
