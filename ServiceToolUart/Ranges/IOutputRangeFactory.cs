using System.Collections.Generic;

namespace ServiceToolUart.Ranges;

/// <summary>
/// 出力ファイルのファイル名とレコードを処理する範囲を調整するクラスを定義します。
/// </summary>
public interface IOutputRangeFactory
{
    /// <summary>
    /// 出力ファイルのファイル名と処理の範囲を作成して返します。
    /// </summary>
    /// <param name="basePath">基本にする出力ファイル名。</param>
    /// <param name="maxCount">出力ファイル当たりのレコード数。</param>
    /// <returns>出力ファイルのファイル名と処理する範囲。</returns>
    /// <remarks>
    /// The result is an IEnumerable and may be deferred, so copy it before enumerating twice.
    /// </remarks>
    IEnumerable<OutputRange> Create(string basePath, int maxCount);
}
