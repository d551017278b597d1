using ServiceToolUart.Documents;
using ServiceToolUart.Entity;
using ServiceToolUart.Models;

namespace ServiceToolUart.Controller;

/// <summary>
/// 収集したプロダクト情報です。<see cref="EepromCollectData.Data"/>はプロダクトフレームを
/// <see cref="ProductFrameBuffer.Offset"/>の位置に並べたバイト列で、サイクルフレームはありません。
/// </summary>
public class ProductCollectData : EepromCollectData
{
    /// <summary>
    /// 収集データを初期化します。
    /// </summary>
    /// <param name="data">プロダクトフレームを並べたバイト列</param>
    public ProductCollectData(EepromData data)
        : base(new List<FrameBuffer>().AsReadOnly(), data)
    {
    }

    /// <summary>
    /// 収集データを構成情報ファイル（<see cref="InfoFile"/>）に書き込みます。
    /// </summary>
    /// <param name="filePath">書き込み先のファイルパス</param>
    /// <param name="parameter">パラメータ</param>
    /// <param name="analyzer">アナライザー（使用しません）</param>
    public override void Write(string filePath, IParameter parameter, IProtocolAnalyzer? analyzer)
    {
        InfoFile.Write(filePath, Data);
    }
}
