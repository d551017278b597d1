namespace ServiceToolUart.Ranges;

/// <summary>
/// 出力結果を処理する範囲を定義する。
/// </summary>
public class OutputRange(string destination, int startIndex, int count) : IComparable, IComparable<OutputRange>, IEquatable<OutputRange>
{
    /// <summary>
    /// ファイル名。
    /// </summary>
    public string Destination { get; } = destination;

    /// <summary>
    /// 出力するレコード開始インデックス。
    /// </summary>
    public int StartIndex { get; } = startIndex;

    /// <summary>
    /// 出力するレコード数。
    /// </summary>
    public int Count { get; } = count;

    /// <summary>
    /// このオブジェクトが指定したオブジェクトよりも小さいか、等しいか、または大きいかどうかを示す整数を返します。
    /// </summary>
    /// <param name="obj">比較するオブジェクト</param>
    /// <returns>このオブジェクトと、<paramref name="obj"/> との相対値を反映する値。</returns>
    public int CompareTo(object? obj)
    {
        // A non-OutputRange argument becomes null and causes ArgumentNullException.
        return CompareTo(obj as OutputRange);
    }

    /// <summary>
    /// このオブジェクトが指定したオブジェクトより小さいか、等しいか、または大きいかを示す整数を返します。
    /// </summary>
    /// <param name="other">比較するオブジェクト</param>
    /// <returns>このオブジェクトと、<paramref name="other"/> との相対値を反映する値。</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="other"/> は null です。</exception>
    public int CompareTo(OutputRange? other)
    {
        if (other == null) throw new ArgumentNullException(nameof(other));
        // Orders by file name using the current culture, then by start index; Count is ignored, so
        // ranges can compare as 0 while being unequal.
        var result = Destination.CompareTo(other.Destination);
        if (result == 0) result = StartIndex.CompareTo(other.StartIndex);
        return result;
    }

    /// <summary>
    /// このインスタンスが指定されたオブジェクトと等しいかどうかを示す値を返します。
    /// </summary>
    /// <param name="obj">このインスタンスと比較するオブジェクト。</param>
    /// <returns>指定されたオブジェクトが <see cref="OutputRange"/> と等しい場合は true。それ以外の場合は false。</returns>
    public override bool Equals(object? obj)
    {
        return Equals(obj as OutputRange);
    }

    /// <summary>
    /// このインスタンスが指定された <see cref="OutputRange"/> と等しいかどうかを示す値を返します。
    /// </summary>
    /// <param name="other">このインスタンスと比較する <see cref="OutputRange"/>。</param>
    /// <returns>指定された <see cref="OutputRange"/> と等しい場合は true。それ以外の場合は false。</returns>
    public bool Equals(OutputRange? other)
    {
        if (other == null) return false;
        if (Destination.Equals(other.Destination))
        {
            if (StartIndex.Equals(other.StartIndex))
                return Count.Equals(other.Count);
        }
        return false;
    }

    /// <summary>
    /// このクラスのValueによって決定されたハッシュを返します。
    /// </summary>
    public override int GetHashCode()
    {
        // Consistent with Equals, since all three fields are used.
        return Destination.GetHashCode() ^ StartIndex.GetHashCode() ^ Count.GetHashCode();
    }
}
