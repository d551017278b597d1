namespace ServiceToolUart.Entity;

/// <summary>
/// IPDU用のカラムCollection
/// </summary>
public class IpduColumnCollection : List<IpduColumn>
{
    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public IpduColumnCollection()
    { }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="capacity">初期格納容量。</param>
    public IpduColumnCollection(int capacity) : base(capacity)
    { }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="collection">初期格納内容。</param>
    public IpduColumnCollection(IEnumerable<IpduColumn> collection) : base(collection)
    { }
    #endregion
}
