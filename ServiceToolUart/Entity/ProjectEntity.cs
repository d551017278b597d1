/*
 * Project data for XML serialization: a version, a system type with a preset default, a heater
 * capacity, and lists of system units and marks written under "SystemUnit" and "Mark".
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  public class ProjectEntity
  {
    [DefaultValue("")]
    public string Version { get; set; } = string.Empty;

    public SystemType SystemType { get; set; } = SystemType.Estia;

    public double HeaterCapacity { get; set; }

    [XmlArrayItem(typeof(SystemUnitEntity))]
    [XmlArray("SystemUnit")]
    public SystemUnitCollection SystemUnitCollection { get; set; } = [];

    [XmlArrayItem(typeof(MarkEntity))]
    [XmlArray("Mark")]
    public MarkCollection MarkCollection { get; set; } = [];
  }
}
