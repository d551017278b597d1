/*
 * A list of indoor refrigerant entries with a lookup by kind and volume unit.
 */
namespace ServiceToolUart.Entity;

/// <summary>
/// RAS-10-30.pdf ((4)温度検出素子の抵抗、室内ユニット冷媒器)用Collectionクラス
/// </summary>
public sealed class IndoorRefrigerantCollection : List<IndoorRefrigerantEntity>
{
    #region コンストラクタ

    /// <summary>
    /// 初期化
    /// </summary>
    public IndoorRefrigerantCollection()
    { }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="capacity">初期格納容量。</param>
    public IndoorRefrigerantCollection(int capacity) : base(capacity)
    { }

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="collection">初期格納内容。</param>
    public IndoorRefrigerantCollection(IEnumerable<IndoorRefrigerantEntity> collection): base(collection)
    {}
    #endregion

    /// <summary>
    /// Linear scan that returns the first entry whose Kind and VolumeUnit both match. Rank, Code
    /// and the other fields are not considered, and null means no entry matched.
    /// </summary>
    public IndoorRefrigerantEntity? GetEntity(int kind, GravityUnits volumeUnit)
{
    foreach (var item in this)
    {
        if (item.Kind == kind && item.VolumeUnit == volumeUnit)
        {
            return item;
        }
    }
    return null;
}
}
