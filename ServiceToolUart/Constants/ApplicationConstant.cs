namespace ServiceToolUart.Constants;

/// <summary>
/// アプリケーション共通の定数です。
/// </summary>
public static class ApplicationConstant
{
    /// <summary>asc N</summary>
    public const int ascii_N = 'N';

    /// <summary>asc U</summary>
    public const int ascii_U = 'U';

    /// <summary>asc L</summary>
    public const int ascii_L = 'L';

    /// <summary>asc _</summary>
    public const int ascii_UnderBar = '_';

    /// <summary>asc スペース</summary>
    public const int ascii_Space = ' ';
}
