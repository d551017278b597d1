namespace ServiceToolUart.Ranges;

/// <summary>
/// 出力ファイルのファイル名とレコードを処理する範囲を決定するクラスです。
/// </summary>
public class DefaultOutputRangeFactory : IOutputRangeFactory
{
    /// <summary>
    /// 出力ファイルのファイル名と処理の範囲を作成して返します。
    /// </summary>
    /// <param name="basePath">基本にする出力ファイル名。</param>
    /// <param name="maxCount">出力ファイル当たりのレコード数。</param>
    /// <returns>出力ファイルのファイル名と処理する範囲。</returns>
    public IEnumerable<OutputRange> Create(string basePath, int maxCount)
    {
        // Never splits: one range covering all maxCount records, written to basePath.
        yield return new OutputRange(basePath, 0, maxCount);
    }
}
