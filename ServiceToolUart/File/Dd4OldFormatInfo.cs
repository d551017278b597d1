namespace ServiceToolUart.File;

/// <summary>
/// 旧DD4形式のファイルフォーマット情報
/// The code holds no layout of its own for file version 1, so it is read as DD4.
/// </summary>
public class Dd4OldFormatInfo : Dd4FormatInfo
{
}
