namespace ServiceToolUart.File;

/// <summary>
/// DD3形式のファイルフォーマット情報
/// The code holds no layout of its own for file version 0, so it is read as DD4.
/// </summary>
public class Dd3FormatInfo : Dd4FormatInfo
{
}
