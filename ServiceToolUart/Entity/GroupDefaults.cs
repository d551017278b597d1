/*
 * Adds a group number, serialized as the XML attribute No, to the default settings it inherits.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public class GroupDefaults : DefaultsEntity
{
    /// <summary>
    /// グループ番号を取得・設定。
    /// </summary>
    [XmlAttribute("No")]
    public int GroupNo { get; set; }
}
