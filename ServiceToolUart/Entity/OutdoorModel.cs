/*
 * Model data for XML: a system type number and a group collection written as "Group" elements,
 * plus a list type of such models offering the usual List constructors.
 */
using System.Collections;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public sealed class OutdoorModel
  {
    public int SystemType { get; set; } = 0;

    [XmlArrayItem(ElementName = "Group")]
    public OutdoorCapacityGroupCollection Groups { get; private set; } = new OutdoorCapacityGroupCollection();
  }

  [XmlInclude(typeof(OutdoorModel))]
  public sealed class OutdoorModelCollection : List<OutdoorModel>
  {
    public OutdoorModelCollection() : base()
    {
    }

    public OutdoorModelCollection(int capacity) : base(capacity)
    {
    }

    public OutdoorModelCollection(IEnumerable<OutdoorModel> collection) : base(collection)
    {
    }
  }
}
