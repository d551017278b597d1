/*
 * Output group templates for CSV export: Generate makes a per-unit copy with the unit number
 * filled in, and the collection picks the outdoor and indoor groups whose unit numbers appear in
 * the given lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public sealed class OutputGroup : ICloneable
{

    /// <summary>
    /// グループ種別
    /// </summary>
    [XmlAttribute]
    public OutputGroupType Type { get; set; }

    /// <summary>
    /// 制御ユニット番号（No）
    /// </summary>
    [XmlAttribute]
    public int UnitNo { get; set; }

    /// <summary>
    /// 出力するCSVファイルのサフィックス
    /// </summary>
    [XmlAttribute]
    public string? Suffix { get; set; } = "";

    /// <summary>
    /// FilterSetting
    /// </summary>
    [XmlArrayItem(typeof(FilterSetting))]
    public FilterSetting[] FilterSettings { get; set; } = [];

    /// <summary>
    /// Works on a clone so the template keeps its "{no}" placeholders; e.g. Suffix "_{no}" with no
    /// = 2 becomes "_2", and each filter Section is rewritten the same way.
    /// </summary>
    public OutputGroup Generate(int no)
    {
        string replace(string x) => x.Replace("{no}", no.ToString());

        var ope = this.Clone();
        //コピーして作成する
        //コピーした側で整形する

        //制御ユニット番号（No）
        ope.UnitNo = no;

        //出力するCSVファイルのサフィックス
        ope.Suffix = replace(ope.Suffix);

        //FilterSetting
        foreach (var item in ope.FilterSettings)
        {
            //セクション
            item.Section = replace(item.Section);
        }

        return ope;
    }

    /// <summary>
    /// 複製
    /// </summary>
    /// <returns>複製</returns>
    public OutputGroup Clone()
    {
        // FilterSettings are cloned item by item, so Generate can rewrite sections without
        // touching the source group.
        return new ()
        {
            Type = Type,
            UnitNo = UnitNo,
            Suffix = Suffix,
            FilterSettings = FilterSettings.Select(s => s.Clone()).ToArray()
        };
    }

    object ICloneable.Clone() => Clone();
}

[XmlInclude(typeof(OutputGroup))]
public sealed class OutputGroupCollection : List<OutputGroup>
{
    /// <summary>
    /// 指定ユニットで利用可能なグループを取得
    /// </summary>
    /// <param name="outdoorNoList">室外ユニット</param>
    /// <param name="indoorNoList">室内ユニット</param>
    public IEnumerable<OutputGroup> GetValidGroup(IEnumerable<int> outdoorNoList, IEnumerable<int> indoorNoList)
    {
        // Matches groups by type and UnitNo; Union yields the outdoor matches first, then the
        // indoor ones, each in list order, drops repeated references, and runs only when
        // enumerated.
        var outdoorGroups = this.Where(g => g.Type == OutputGroupType.Outdoor && outdoorNoList.Any(no => no == g.UnitNo));
        var indoorGroups = this.Where(g => g.Type == OutputGroupType.Indoor && indoorNoList.Any(no => no == g.UnitNo));
        return outdoorGroups.Union(indoorGroups);
    }
}
