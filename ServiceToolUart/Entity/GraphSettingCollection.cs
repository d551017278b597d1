/*
 * Holds graph display options and per-unit graph settings. It picks the setting whose UnitNo
 * matches CurrentUnitNo, and deep-copies itself.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public sealed class GraphSettingCollection : ICloneable
{
    #region プロパティ

    /// <summary>
    /// 取得・設定スケールマーク表示要否
    /// </summary>
    public bool MarkVisible { get; set; }
    /// <summary>
    /// 画像ファイル拡張子を取得・設定。
    /// </summary>
    public string ImageExtension { get; set; } = "*.bmp";

    /// <summary>
    /// UnitNoの範囲を取得・設定。
    /// </summary>
    [XmlArray]
    [XmlArrayItem(typeof(GraphSettingEntity))]
    public List<GraphSettingEntity> Settings { get; } = [];
    /// <summary>
    /// 表示中のUnitNoを取得・設定。
    /// </summary>
    [XmlIgnore]
    public int CurrentUnitNo { get; set; }

    /// <summary>
    /// 表示中のデータ取得対象機種設定を返す。
    /// </summary>
    [XmlIgnore]
    public GraphSettingEntity? CurrentSetting
    {
        get
        {
            // Sorting by UnitNo is needed for the binary search below. It reorders Settings in
            // place on every read.
            Settings.Sort();
            var index = Settings.BinarySearch(new GraphSettingEntity(CurrentUnitNo));
            // When no setting has CurrentUnitNo, the index is negative and null is returned.
            if (index < 0)
                return null;

            return Settings[index];
        }
    }
    #endregion

    #region IClonableの実装

    public GraphSettingCollection Clone()
    {
        return (GraphSettingCollection)CloneableClone();
    }

    /// <summary>
    /// Copies the scalar values and clones each setting, so the copy's list holds new entity
    /// objects.
    /// </summary>
    private object CloneableClone()
    {
        var c = new GraphSettingCollection();
        c.CurrentUnitNo = this.CurrentUnitNo;
        c.ImageExtension = this.ImageExtension;
        c.MarkVisible = this.MarkVisible;
        foreach (var item in this.Settings)
        {
            c.Settings.Add(item.Clone());
        }
        return c;
    }

    object ICloneable.Clone()
    {
        return CloneableClone();
    }
    #endregion
}
