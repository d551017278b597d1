/*
 * Describes one drawable item (type code, key, group, bounds, text, colours and line settings) and
 * can expand it into a run of copies through a repeat setting. GetInflatedItems reads the
 * DesignInflate held in InflateSetting, which turns its step strings into integers, and yields
 * clones whose key, position and text advance by those steps; the collection's GetInflate flattens
 * these runs. Cloning copies Bounds and the repeat setting, so copies can be shifted without
 * touching the source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

/// <summary>
/// 表示物の描画を行う上で必要な情報を保管します。
/// </summary>
[DebuggerDisplay("<Type={Type},Key={Key},Text={Text}>")]
public sealed class DesignEntity : ICloneable, IComparable, IComparable<DesignEntity>, IEquatable<DesignEntity>
{
	#region プロパティ

	/// <summary>
	/// 種類
	/// </summary>
	public int Type { get; set; }

	/// <summary>
	/// キー名
	/// </summary>
	public string Key { get; set; }
		= string.Empty;

	/// <summary>
	/// グループ名
	/// </summary>
	public string Group { get; set; }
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
		// Returns a copy of the struct held by Bounds, so changing the result does not move the
		// item; a null Bounds throws here.
		get => this.Bounds.Rectangle;
	}

	/// <summary>
	/// 表示状態(null = 未設定)
	/// </summary>
	public bool? Visible { get; set; }

	/// <summary>
	/// 表示テキスト
	/// </summary>
	[DefaultValue("")]
	public string Text { get; set; }
		= string.Empty;

	[DefaultValue(TextAlignment.Left)]
	public TextAlignment TextAlign { get; set; }

	[DefaultValue(0F)]
	public float FontSize { get; set; }

	/// <summary>
	/// 表示テキスト色
	/// </summary>
	[DefaultValue("#000000")]
	public string ForeColor { get; set; }
		= "#000000";

	/// <summary>
	/// 背景色
	/// </summary>
	[DefaultValue("#FFFFFF")]
	public string BackColor { get; set; }
		= "#FFFFFF";

	[DefaultValue(0)]
	public int LineStyle { get; set; }

	[DefaultValue(0f), Browsable(false)]
	public float LineSize { get; set; }

	/// <summary>
	/// 線色
	/// </summary>
	[DefaultValue("#000000")]
	public string LineColor { get; set; }
		= "#000000";

	/// <summary>
	/// <see cref="DesignCollection"/> を一つ一つに分解できるかを判定（反復設定が <see cref="DesignInflate.Count"/> ≧ 2 の場合は可能）
	/// </summary>
	public bool CanInflate
	{
		// A Count of 0 or 1 means no expansion; reading this with a null InflateSetting throws.
		get => this.InflateSetting.Count >= 2;
	}

	#region 便利系

	public ObjectTypes TypeValue
	{
		// The cast accepts any int, including values that ObjectTypes does not name.
		get => (ObjectTypes)this.Type;
	}

	#endregion

	/// <summary>
	/// キー値を置換する情報
	/// </summary>
	public DesignInflate InflateSetting { get; set; }
		= new DesignInflate();

	#endregion

	/// <summary>
	/// 値複製したメンバを含む <see cref="DesignEntity"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public DesignEntity Clone()
	{
		return (DesignEntity)CloneableClone();
	}

	#region IComparable実装

	public int CompareTo(object obj)
	{
		if (obj is not DesignEntity)
			throw new ArgumentException("obj");

		return this.CompareTo((DesignEntity)obj);
	}

	public int CompareTo(DesignEntity other)
	{
		ArgumentNullException.ThrowIfNull(other, "other");

		// Orders by Key alone with the culture-aware string.CompareTo, so items with equal keys
		// sort as 0 whatever their other fields.
		return this.Key.CompareTo(other.Key);
	}

	#endregion

	#region IEquatable実装

	public override bool Equals(object obj)
	{
		if (obj is not DesignEntity)
			return false;

		return this.Equals((DesignEntity)obj);
	}

	/// <summary>
	/// InflateSetting takes no part, so items that differ only in their repeat setting are equal.
	/// </summary>
	public bool Equals(DesignEntity other)
	{
		if (other is null)
			return false;

		// Equality compares the same fields that GetHashCode combines, one by one.
		return
			this.Type == other.Type &&
			string.Equals(this.Key, other.Key) &&
			string.Equals(this.Group, other.Group) &&
			this.Rectangle.Equals(other.Rectangle) &&
			this.Visible.Equals(other.Visible) &&
			string.Equals(this.Text, other.Text) &&
			this.TextAlign == other.TextAlign &&
			this.FontSize.Equals(other.FontSize) &&
			string.Equals(this.ForeColor, other.ForeColor) &&
			string.Equals(this.BackColor, other.BackColor) &&
			string.Equals(this.LineColor, other.LineColor) &&
			this.LineSize.Equals(other.LineSize) &&
			this.LineStyle == other.LineStyle;
	}

	public override int GetHashCode()
	{
		// Plain XOR of the field hashes; every string field must be non-null here, which the
		// property initialisers supply as empty strings.
		return
			this.Type.GetHashCode() ^
			this.Key.GetHashCode() ^
			this.Group.GetHashCode() ^
			this.Rectangle.GetHashCode() ^
			this.Visible.GetHashCode() ^
			this.Text.GetHashCode() ^
			this.TextAlign.GetHashCode() ^
			this.FontSize.GetHashCode() ^
			this.ForeColor.GetHashCode() ^
			this.BackColor.GetHashCode() ^
			this.LineColor.GetHashCode() ^
			this.LineSize.GetHashCode() ^
			this.LineStyle.GetHashCode();
	}

	#endregion

	/// <summary>テキストを取得</summary>
	/// <returns>テキスト</returns>
	public override string ToString()
	{
		return this.Text;
	}

	public static bool operator ==(DesignEntity x, DesignEntity y)
	{
		// null == null is true and null against an instance is false; otherwise Equals decides.
		if (x is not null)
			return x.Equals(y);

		return y is null;
	}

	public static bool operator !=(DesignEntity x, DesignEntity y)
	{
		return !(x == y);
	}

	/// <summary>
	/// <see cref="DesignEntity"/> を一つ一つの描画情報に分解して、続けて渡せるように
	/// <see cref="IEnumerable{T}"/> に格納して返却します。
	/// 反復設定が <see cref="DesignInflate.Count"/> ≧ 2 の場合に分解を行います。
	/// </summary>
	/// <returns>分解後の配列</returns>
	public IEnumerable<DesignEntity> GetInflatedItems()
	{
		// The iterator runs lazily, so step strings are parsed, and any FormatException from them
		// is thrown, only while the result is enumerated.
		if (!this.CanInflate)
		{
			yield return this;
		}
		else
		{
			// 値を展開する最初のアイテムは、反復設定を空にして値を反映せずそのまま追加する
			DesignEntity topItem = this.Clone();
			// Clearing the repeat setting makes each yielded item report CanInflate false, so
			// expanding the output again returns it unchanged instead of repeating it once more.
			topItem.InflateSetting = new DesignInflate();
			yield return topItem;

			// Yields Count items in all: the unmodified first one plus Count - 1 shifted ones.
			// Each copy is cloned from the previous item, so steps add up; with X = 5, LeftStep
			// "10" and Count 3 the items sit at X 5, 15 and 25.
			for (int i = 2; i <= InflateSetting.Count; i++)
			{
				// 2個目以降の値を展開するアイテムは、反復設定を空にして値を反映させて追加する

				// 値変更内容からコピー生成
				DesignEntity item = topItem.Clone();
				item.InflateSetting = new DesignInflate();

				// The step amounts always come from this entity's InflateSetting, because the
				// clones have theirs cleared.
				item.Key = InflateString(item.Key, InflateSetting.ActualKeyStep);
				item.Bounds.X += this.InflateSetting.ActualLeftStep;
				item.Bounds.Y += this.InflateSetting.ActualTopStep;
				item.Text = InflateString(item.Text, InflateSetting.ActualTextStep);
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
		// The sign of inflateValue picks the direction: a positive value applies Increment that
		// many times and a negative one applies Decrement; for -3 the loop runs with i = -3, -2
		// and -1, three calls.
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

	#region ICloneable実装

	private object CloneableClone()
	{
		// Bounds and InflateSetting are cloned so that the shifting in GetInflatedItems never
		// alters the source; a null InflateSetting stays null.
		return new DesignEntity
		{
			Type = this.Type,
			Key = this.Key,
			Group = this.Group,
			Bounds = this.Bounds.Clone(),
			Visible = this.Visible,
			Text = this.Text,
			TextAlign = this.TextAlign,
			FontSize = this.FontSize,
			ForeColor = this.ForeColor,
			BackColor = this.BackColor,
			LineStyle = this.LineStyle,
			LineSize = this.LineSize,
			LineColor = this.LineColor,
			InflateSetting = this.InflateSetting?.Clone(),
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
public class DesignInflate : ICloneable, IEquatable<DesignInflate>
{
	#region プロパティ

	/// <summary>
	/// 反復回数 (≧2)
	/// </summary>
	[DefaultValue(0)]
	public int Count { get; set; } = 0;

	/// <summary>
	/// キー名の ∂増分値 （16進数は0xから値を設定）
	/// </summary>
	public string KeyStep { get; set; }
		= string.Empty;
	/// <summary>
	/// Each Actual* property parses its step string again on every read.
	/// </summary>
	public int ActualKeyStep
	{
		get => StepToActualValue(KeyStep);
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

	/// <summary>
	/// 表示テキストの ∂増分値
	/// </summary>
	[DefaultValue("")]
	public string TextStep { get; set; }
		= string.Empty;
	public int ActualTextStep
	{
		get => StepToActualValue(TextStep);
	}

	#endregion

	/// <summary>
	/// <see cref="DesignInflate"/> クラスオブジェクトを生成します。
	/// </summary>
	public DesignInflate()
	{
		this.KeyStep = "";
		this.LeftStep = "";
		this.TopStep = "";
		this.TextStep = "";
	}

	private static int StepToActualValue(string stepString)
	{
		// Blank or null means no step. A lowercase "0x" prefix goes to HexStringToInteger;
		// anything else is parsed as an invariant-culture int, so "-2" gives -2, " 5 " gives 5,
		// and "0X1F" or "abc" throw FormatException.
		if (string.IsNullOrWhiteSpace(stepString))
			return 0;

		if (stepString.StartsWith("0x"))
			return stepString.HexStringToInteger();

		return int.Parse(stepString, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// 値複製したメンバを含む <see cref="DesignInflate"/> を生成して返却します。
	/// </summary>
	/// <returns>参照型メンバも複製したインスタンス</returns>
	public DesignInflate Clone()
	{
		// Strings are immutable, so sharing them between original and copy is enough for an
		// independent copy.
		return new DesignInflate
		{
			Count = this.Count,
			KeyStep = this.KeyStep,
			LeftStep = this.LeftStep,
			TopStep = this.TopStep,
			TextStep = this.TextStep,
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
		return Equals(obj as DesignInflate);
	}

	public bool Equals(DesignInflate other)
	{
		if (other is null)
			return false;

		// True only when Count and all four step strings match ordinally; a null step equals a
		// null step.
		return this.Count.Equals(other.Count) &
				string.Equals(this.KeyStep, other.KeyStep) &
				string.Equals(this.LeftStep, other.LeftStep) &
				string.Equals(this.TopStep, other.TopStep) &
				string.Equals(this.TextStep, other.TextStep);
	}

	public override int GetHashCode()
	{
		// Count is left out, so instances that differ only in Count share a hash while equal
		// instances still hash alike; null steps contribute 0.
		return
			31 ^
			(this.KeyStep == null ? 0 : this.KeyStep.GetHashCode()) ^
			(this.LeftStep == null ? 0 : this.LeftStep.GetHashCode()) ^
			(this.TopStep == null ? 0 : this.TopStep.GetHashCode()) ^
			(this.TextStep == null ? 0 : this.TextStep.GetHashCode());
	}

	#endregion
}
