namespace ServiceToolUart.File;

/// <summary>
/// ファイルヘッダ情報抽象クラス
/// </summary>
public abstract class AbstractFileHeader
{
}
