using System.Runtime.InteropServices;
using System.Xml.Serialization;

namespace ServiceToolUart;

/// <summary>
/// Time of day only, whole seconds in 00:00:00 to 23:59:59; every value is range-checked on
/// construction, so no out-of-range Time can exist except the default, which is 00:00:00.
/// </summary>
[StructLayout(LayoutKind.Auto)]
public readonly struct Time : IComparable, IComparable<Time>, IEquatable<Time>
{
    #region Hour
    private const int MinimimHour = 0;
    private const int MaximumHour = 23;
    #endregion

    #region Minute
    private const int MinimumMinute = 0;
    private const int MaximumMinute = 59;
    #endregion

    #region Second
    private const int MinimumSecond = 0;
    private const int MaximumSecond = 59;
    #endregion

    #region 公開

    /// <summary>
    /// 時を示す値を取得します。
    /// </summary>
    public readonly int Hour;

    /// <summary>
    /// 分を示す値を取得します。
    /// </summary>
    public readonly int Minute;

    /// <summary>
    /// 秒を示す値を取得します。
    /// </summary>
    public readonly int Second;

    /// <summary>
    /// 時、分、秒を指定して初期化します。
    /// </summary>
    /// <param name="hour">時。</param>
    /// <param name="minute">分。</param>
    /// <param name="second">秒。</param>
    public Time(int hour, int minute, int second)
    {
        // Each part is checked on its own; there is no carry, so 60 seconds throws rather than
        // becoming the next minute.
        if (hour < MinimimHour || MaximumHour < hour)
            throw new ArgumentException("範囲外の時が指定されました。", nameof(hour));
        if (minute < MinimumMinute || MaximumMinute < minute)
            throw new ArgumentException("範囲外の分が指定されました。", nameof(minute));
        if (second < MinimumSecond || MaximumSecond < second)
            throw new ArgumentException("範囲外の秒が指定されました。", nameof(second));

        Hour = hour;
        Minute = minute;
        Second = second;
    }

    /// <summary>
    /// 指定された時刻に時間を加え、延長した時間を返します。
    /// </summary>
    public Time AddHours(double hours) => (Time)((DateTime)this).AddHours(hours);

    /// <summary>
    /// 指定された時刻に時間を加え、延長した時間を返します。
    /// </summary>
    public Time AddMinutes(double minutes) => (Time)((DateTime)this).AddMinutes(minutes);

    /// <summary>
    /// 指定された時刻に時間を加え、延長した時間を返します。
    /// </summary>
    public Time AddSeconds(double seconds) => (Time)((DateTime)this).AddSeconds(seconds);

    /// <summary>
    /// The colons are escaped so that a culture-specific time separator never replaces them.
    /// </summary>
    public override string ToString() => ToString(@"HH\:mm\:ss");

    /// <summary>
    /// The format is applied to today's date plus this time, so date specifiers in the format show
    /// today's date.
    /// </summary>
    public string ToString(string format) => ((DateTime)this).ToString(format);

    #endregion

    #region 取得

    /// <summary>
    /// この Time と obj の値を比較し、この Time が obj より前、同じ、または後であるかを示す整数を返します。
    /// </summary>
    /// <param name="obj">比較する値。</param>
    /// <returns>負の整数、ゼロ、または正の整数。 thisThis Time と obj の相対値は、戻り値の符号で表されます。 戻り値説明負  この Time は obj より前です。ゼロ  この Time と obj は等しくなります。正  この Time は obj より後です。</returns>
    public int CompareTo(object? obj)
    {
        // Unlike Equals, comparing with null or a non-Time value throws instead of returning a
        // result.
        if (obj == null) throw new ArgumentNullException(nameof(obj));
        if (obj is not Time) throw new ArgumentException("Time 型のインスタンスではありません。", nameof(obj));
        return CompareTo((Time)obj);
    }

    /// <summary>
    /// この インスタンスと Time の値を比較し、この インスタンスが Time より前、同じ、または後であるかを示す符号付き数値を返します。
    /// </summary>
    /// <param name="other">比較対象のオブジェクト。</param>
    /// <returns>比較する 2 つの Time オブジェクトが表す値の相対的な関係を次の表に示します。値の意味。負の値  現在のオブジェクトは other パラメーターより前の時刻です。ゼロ  現在のオブジェクトと other は同じ時刻です。正の値  現在のオブジェクトは other パラメーターより後の時刻です。</returns>
    public int CompareTo(Time other)
    {
        // Compares hour, then minute, then second, which orders by time of day.
        var check = Hour.CompareTo(other.Hour);
        if (check == 0) check = Minute.CompareTo(other.Minute);
        if (check == 0) check = Second.CompareTo(other.Second);
        return check;
    }

    /// <summary>
    /// この Time と obj の値が等しいかどうかを指定する値を返します。
    /// </summary>
    /// <param name="obj">比較する値。</param>
    /// <returns>thisthis Time と obj が等しい場合は true。それ以外の場合は false。</returns>
    public override bool Equals(object? obj)
    {
        if (obj == null) return false;
        if (obj is not Time) return false;
        return Equals((Time)obj);
    }

    /// <summary>
    /// この インスタンスと Time の値を比較し、2 つの Time が等しいかどうかを示す値を返します。
    /// </summary>
    /// <param name="other">比較対象のオブジェクト。</param>
    /// <returns>other パラメーターの値と等しい場合は true。それ以外の場合は false。</returns>
    public bool Equals(Time other)
    {
        return Hour.Equals(other.Hour) && Minute.Equals(other.Minute) && Second.Equals(other.Second);
    }

    /// <summary>
    /// Time のハッシュ値を計算します。
    /// </summary>
    /// <returns>Time のハッシュ値。</returns>
    public override int GetHashCode()
    {
        // Hour and minute use the same multiplier, so swapped values collide: 1:2:s and 2:1:s hash
        // alike. This only affects spread, never equality.
        return Hour * 397 ^ Minute * 397 ^ Second;
    }

    #endregion

    #region 変換

    /// <summary>
    /// 時刻を表す文字列から Time を解析します。
    /// </summary>
    /// <param name="s">日付と時刻または時刻を含んだ文字列。</param>
    /// <exception cref="T:System.ArgumentNullException">s は null 参照です。</exception>
    /// <exception cref="T:System.FormatException">s がプロバイダーが含む認識可能な形式で記述されていません。</exception>
    /// <returns>s でパラメーター化された Time と等価です。</returns>
    public static Time Parse(string s) => (Time)DateTime.Parse(s);

    /// <summary>
    /// 指定したカルチャ固有の形式を使用して日付と時刻を表す指定した文字列から Time を解析します。
    /// </summary>
    /// <param name="s">日付と時刻または時刻を含んだ文字列。</param>
    /// <param name="provider">s の形式に関する特定のカルチャ固有の書式設定情報を提供するオブジェクト。</param>
    /// <exception cref="T:System.ArgumentNullException">s は null 参照です。</exception>
    /// <exception cref="T:System.FormatException">s がプロバイダーが含む認識可能な形式で記述されていません。</exception>
    /// <returns>s でパラメーター化された Time と等価です。</returns>
    public static Time Parse(string s, IFormatProvider provider) => (Time)DateTime.Parse(s, provider);

    /// <summary>
    /// 指定したカルチャ固有の形式と書式設定のスタイルを使用して、日付と時刻を表す指定した文字列から Time を解析します。
    /// </summary>
    /// <param name="s">日付と時刻または時刻を含んだ文字列。</param>
    /// <param name="provider">s の形式に関する特定のカルチャ固有の書式設定情報を提供するオブジェクト。</param>
    /// <param name="styles">s で使用できる書式設定オプションを定義するビットフラグの組み合わせ。</param>
    /// <exception cref="T:System.ArgumentNullException">s は null 参照です。</exception>
    /// <exception cref="T:System.FormatException">s がプロバイダーが含む認識可能な形式で記述されていません。</exception>
    /// <returns>s でパラメーター化された Time と等価です。</returns>
    public static Time Parse(string s, IFormatProvider provider, System.Globalization.DateTimeStyles styles) =>
        (Time)DateTime.Parse(s, provider, styles);

    /// <summary>
    /// DateTime 型をこの型に暗黙的に変換できるようにします。
    /// </summary>
    /// <param name="baseDate">DateTime インスタンス。</param>
    public static implicit operator Time(DateTime baseDate) => new Time(baseDate.Hour, baseDate.Minute, baseDate.Second);

    /// <summary>
    /// この型を DateTime に明示的に変換できるようにします。
    /// </summary>
    /// <param name="baseTime">Time インスタンス。</param>
    public static explicit operator DateTime(Time baseTime)
    {
        // The result always falls on today's date, so two conversions made on either side of
        // midnight land on different days.
        var result = DateTime.Today;
        result = result.AddHours(baseTime.Hour);
        result = result.AddMinutes(baseTime.Minute);
        return result.AddSeconds(baseTime.Second);
    }

    #endregion

    #region 比較演算

    /// <summary>
    /// Time 構造体の 2 つのインスタンスを比較し、一方のインスタンスの値が他方のインスタンスの値より前かどうかを示す値を返します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x が y より前の場合は true。それ以外の場合は false。</returns>
    public static bool operator <(Time x, Time y) => x.CompareTo(y) < 0;

    /// <summary>
    /// Time 構造体の 2 つのインスタンスを比較し、一方のインスタンスの値が他方のインスタンスの値より後かどうかを示す値を返します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x の値が y の値より後の場合は true。それ以外の場合は false。</returns>
    public static bool operator >(Time x, Time y) => x.CompareTo(y) > 0;

    /// <summary>
    /// Time 構造体の 2 つのインスタンスを比較し、一方のインスタンスの値が他方のインスタンスの値以下かどうかを示す値を返します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x の値が y の値以下の場合は true。それ以外の場合は false。</returns>
    public static bool operator <=(Time x, Time y) => x.CompareTo(y) <= 0;

    /// <summary>
    /// Time 構造体の 2 つのインスタンスを比較し、一方のインスタンスの値が他方のインスタンスの値以上かどうかを示す値を返します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x の値が y の値以上の場合は true。それ以外の場合は false。</returns>
    public static bool operator >=(Time x, Time y) => x.CompareTo(y) >= 0;

    /// <summary>
    /// Time の 2 つのインスタンスが等しいかどうかを判断します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x の値が y の値と等しい場合は true。それ以外の場合は false。</returns>
    public static bool operator ==(Time x, Time y) => x.Equals(y);

    /// <summary>
    /// Time の 2 つのインスタンスが等しくないかどうかを判断します。
    /// </summary>
    /// <param name="x">比較する最初のオブジェクト。</param>
    /// <param name="y">比較する 2 番目のオブジェクト。</param>
    /// <returns>x の値が y の値と等しくない場合は true。それ以外の場合は false。</returns>
    public static bool operator !=(Time x, Time y) => !(x == y);

    #endregion
}
