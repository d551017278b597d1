/*
 * GetColumList returns a new list of one column's entries, sorted by Row.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
  [XmlInclude(typeof(SelectModelEntry))]
  public class SelectModelCollection : List<SelectModelEntry>
  {
    public List<SelectModelEntry> GetColumList(int column)
    {
      return [.. this.Where(x => x.Column == column).OrderBy(y => y.Row)];
    }
  }
}
