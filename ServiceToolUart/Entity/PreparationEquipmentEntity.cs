/*
 * GetHasCondition is true only when every bit of the target is also set in Condition, so a target
 * of 0 is always true; Clone copies each listed property.
 */
namespace ServiceToolUart.Entity
{
  public sealed class PreparationEquipmentEntity : AbstractEquipment
  {
    public Conditions Condition { get; set; }

    public bool GetHasCondition(Conditions target) => (Condition & target) == target;

    public PreparationEquipmentEntity Clone() => new()
    {
      No = No,
      Type = Type,
      Enabled = Enabled,
      Name = Name,
      Attribute = Attribute,
      Layout = Layout,
      ExpansionAttribute = ExpansionAttribute,
      Condition = Condition,
    };
  }
}
