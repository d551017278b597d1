using System;
using System.Collections.Generic;
using System.IO;

namespace ServiceToolUart.Documents;

/// <summary>
/// 構成情報ファイルに対し、読み取りおよび書き込み処理を行います。
/// </summary>
public class InfoFile
{
    /// <summary>
    /// 構成情報ファイルを読み取ります。
    /// </summary>
    /// <param name="filePath">構成情報ファイルパス。</param>
    /// <returns>読み取った読み取り専用のバイト列。</returns>
    public static System.ReadOnlySpan<byte> Read(string filePath)
    {
        // The whole file is read at once; the span wraps that fresh array, so callers cannot write
        // to it.
        return System.IO.File.ReadAllBytes(filePath).AsSpan();
    }

    /// <summary>
    /// 構成情報ファイルに書き込みます。
    /// </summary>
    /// <param name="filePath">Infoファイルパス。</param>
    /// <param name="data">バイナリデータ。</param>
    public static void Write(string filePath, IEnumerable<byte> data)
    {
        // An existing file is overwritten, not appended to.
        System.IO.File.WriteAllBytes(filePath, [.. data]);
    }
}
