using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

/// <summary>
/// データ項目を表すクラス
/// </summary>
public class IpduColumn : ICloneable
{
    /// <summary>
    /// 項目名を取得・設定。
    /// </summary>
    [XmlAttribute]
    public string Name { get; set; } = string.Empty;

    /// <summary>
    /// 格納ビット数を取得・設定。
    /// </summary>
    [XmlAttribute]
    public int BitCount { get; set; }

    #region ICloneable の実装

    /// <summary>
    /// クローンの作成
    /// </summary>
    /// <returns>クローン</returns>
    public IpduColumn Clone()
    {
        // Both fields are a string and an int, so the copy shares nothing that can change later
        // with the original.
        return new IpduColumn()
        {
            Name = this.Name,
            BitCount = this.BitCount
        };
    }
    /// <summary>
    /// クローンの作成
    /// </summary>
    /// <returns>クローン</returns>
    private object CloneableClone()
    {
        return Clone();
    }
    object ICloneable.Clone() => CloneableClone();
    #endregion
}
