/*
 * Plain equipment with no members beyond AbstractEquipment; Clone assigns the inherited identity,
 * enabled state, name, attribute and layout values to a new instance.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public sealed class EquipmentEntity : AbstractEquipment
{
    public EquipmentEntity Clone()
    {
        var o = new EquipmentEntity
        {
            No = No,
            Type = Type,
            Enabled = Enabled,
            Name = Name,
            Attribute = Attribute,
            Layout = Layout,
            ExpansionAttribute = ExpansionAttribute
        };
        return o;
    }
}
