/*
 * Splits maxCount records into consecutive ranges of at most splitCount records. The destination
 * file name is incremented for each range after the first.
 */
using ServiceToolUart.Common.Utils;

namespace ServiceToolUart.Ranges;

/// <summary>
/// 出力ファイルのファイル名とレコードを処理する範囲を決定するクラスです。
/// </summary>
public class SplitOutputRangeFactory(int splitCount) : IOutputRangeFactory
{
    /// <summary>
    /// A split count of 0 or less is raised to 1.
    /// </summary>
    private readonly int _splitCount = Math.Max(1, splitCount);

    /// <summary>
    /// 出力ファイルのファイル名と処理の範囲を作成して返します。
    /// </summary>
    /// <param name="basePath">基本にする出力ファイル名。</param>
    /// <param name="maxCount">出力ファイル当たりのレコード数。</param>
    /// <returns>出力ファイルのファイル名と処理する範囲の列挙。</returns>
    /// <exception cref="System.ArgumentNullException"><paramref name="basePath"/> は null です。</exception>
    public IEnumerable<OutputRange> Create(string basePath, int maxCount)
    {
        // Because this is an iterator, the null check runs at the first enumeration, not at the
        // call.
        if (basePath == null) throw new ArgumentNullException("basePath");

        var destination = basePath;
        var startIndex = 0;
        while (startIndex < maxCount)
        {
            // For example, maxCount 250 with split 100 yields (base, 0, 100), (next, 100, 100) and
            // (next, 200, 50). A maxCount of 0 or less yields nothing.
            var count = (startIndex + _splitCount) > maxCount ? maxCount - startIndex : _splitCount;

            yield return new OutputRange(destination, startIndex, count);
            destination = FileUtils.IncrementFileName(destination);
            startIndex += _splitCount;
        }
    }
}
