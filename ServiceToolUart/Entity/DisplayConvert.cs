/*
 * Parses one calculation rule for the maintenance monitor from a header such as [D3MATH07] and a
 * comma-separated definition, then turns raw integer readings into padded display text. The first
 * definition field selects the layout. A value of 0 means the new form, which masks and inverts a
 * single value; anything else means the old form, which weighs three values. CheckHeader tells
 * whether a line is such a header, and Key builds an identifier from the display and rule numbers.
 */
using System.Globalization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity;

/// <summary>
/// メンテナンスモニタの計算設定クラスを定義します。
/// </summary>
[System.Diagnostics.DebuggerDisplay("DspNo:{DisplayNo}, No:{No}")]
public sealed class DisplayConvert
{
    /// <summary>
    /// クラスのインスタンスを初期化します。
    /// </summary>
    /// <param name="header">計算指示のヘッダ文字列。</param>
    /// <param name="definition">計算条件のフォーマット文字列。</param>
    public DisplayConvert(string header, string definition)
    {
        Header = header;
        Definition = definition;

        // With the brackets removed, "[D3MATH07]" becomes "D3MATH07"; the character after D gives
        // DisplayNo "3", and the text after MATH gives No "07".
        var key = header.Replace("[", "").Replace("]", "");
        DisplayNo = key[1..2];
        No = key[6..];    // 2桁
        // The definition needs at least eight fields: fewer throw IndexOutOfRangeException, and
        // unparsable numbers throw FormatException.
        var characteristic = definition.Split(',');
        IsNewFormat = double.Parse(characteristic[0], CultureInfo.InvariantCulture) == 0;
        if (IsNewFormat)
        {
            Factor1 = double.Parse(characteristic[1], CultureInfo.InvariantCulture);
            Factor2 = double.Parse(characteristic[2], CultureInfo.InvariantCulture);
            // Hex fields may carry a 0x prefix, which Convert.ToInt32 with base 16 accepts.
            Mask = Convert.ToInt32(characteristic[3], 16);
            Invert = Convert.ToInt32(characteristic[4], 16);
            // Field 5 is not read in this form.
            Format = characteristic[6];
            DisplayLength = int.Parse(characteristic[7], CultureInfo.InvariantCulture);
            // Counts the mask's significant hex digits: "0x00FF" becomes "FF", giving a range of
            // 2.
            AddressRange = characteristic[3].Replace("0x", "").TrimStart('0').Length;
        }
        else
        {
            Factor1 = double.Parse(characteristic[0], CultureInfo.InvariantCulture);
            Factor2 = double.Parse(characteristic[1], CultureInfo.InvariantCulture);
            Factor3 = double.Parse(characteristic[2], CultureInfo.InvariantCulture);
            Address2 = Convert.ToInt32(characteristic[3], 16);
            Address3 = Convert.ToInt32(characteristic[4], 16);
            Mask = Convert.ToInt32(characteristic[5], 16);
            Format = characteristic[6];
            DisplayLength = int.Parse(characteristic[7], CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// 計算設定が新形式かどうかを取得します。
    /// </summary>
    public bool IsNewFormat { get; }

    /// <summary>
    /// 計算ヘッダを取得します。
    /// </summary>
    public string Header { get; } = string.Empty;

    /// <summary>
    /// 計算式を取得します。
    /// </summary>
    public string Definition { get; } = string.Empty;

    /// <summary>
    /// 計算指定されたディスプレイ番号を取得します。
    /// </summary>
    public string DisplayNo { get; } = string.Empty;

    /// <summary>
    /// 計算番号を取得します。
    /// </summary>
    public string No { get; } = string.Empty;

    /// <summary>
    /// 値に掛ける係数を取得します。
    /// </summary>
    public double Factor1 { get; }

    /// <summary>
    /// 値に足し算する係数を取得します。
    /// </summary>
    public double Factor2 { get; }

    /// <summary>
    /// ２番目値に掛ける係数を取得します。
    /// </summary>
    public double Factor3 { get; }

    /// <summary>
    /// 値に二項演算するマスク値を取得します。
    /// </summary>
    public int Mask { get; }

    /// <summary>
    /// 値に反転する値を取得します。
    /// </summary>
    public int Invert { get; }

    /// <summary>
    /// プリントフォーマット文字列を取得します。
    /// </summary>
    public string Format { get; } = "0";

    /// <summary>
    /// 文字列の長さを取得します。
    /// </summary>
    public int DisplayLength { get; }

    /// <summary>
    /// 計算アドレスのレンジを取得します。
    /// </summary>
    public int AddressRange { get; }

    /// <summary>
    /// 計算アドレスを取得します。
    /// </summary>
    public int Address2 { get; }

    /// <summary>
    /// 計算アドレスを取得します。
    /// </summary>
    public int Address3 { get; }

    /// <summary>
    /// 重複しないキーを取得します。
    /// </summary>
    public string Key
    {
        // No is padded to two digits, so [D3MATH7] and [D3MATH07] both give the key "3_207".
        get { return DisplayNo + "_2" + No.PadLeft(2, '0'); }
    }

    /// <summary>
    /// 指定した値の計算ができるかどうかを取得します。
    /// </summary>
    /// <param name="value">ヘッダの可能性のある値。</param>
    /// <returns>true:可能性あり。false:ヘッダではない。</returns>
    public static bool CheckHeader(string value)
    {
        var header = value.Trim();
        // The trimmed text must start with [D, end with ] and have MATH at index 3, as in
        // [D3MATH07].
        return header.IsKeyStart("[D") && header.IsKeyEnd("]") && header.IgnoreIndexOf("MATH") == 3;
    }

    /// <summary>
    /// 指定した値を計算します。
    /// </summary>
    /// <param name="value">値。</param>
    /// <returns>計算結果。</returns>
    public string Calculate(int value)
    {
        // Masks, inverts, scales and offsets the value, then formats and left-pads it. For
        // example, value 0x1234 with Mask 0xFF gives 0x34 = 52; Invert 0 keeps 52, Factor1 0.5
        // gives 26, Factor2 -10 gives 16, and Format "0" with DisplayLength 4 gives "  16".
        return ((((value & Mask) ^ Invert) * Factor1) + Factor2).ToString(Format).PadLeft(DisplayLength);
    }

    public string Calculate(int value1, int value2, int value3)
    {
        // With Mask 0, all three values are scaled. Otherwise value3 counts as 1 when any masked
        // bit is set and as 0 when none is. For example, 10*1 + 2*3 + (0x80 & 0x80 gives 1)*100 =
        // 116.
        var result = Mask == 0 ? value1 * Factor1 + value2 * Factor2 + value3 * Factor3 : value1 * Factor1 + value2 * Factor2 + ((value3 & Mask) > 0 ? 1 : 0) * Factor3;

        return result.ToString(Format).PadLeft(DisplayLength);
    }
}
