/*
 * One item of a unit: a key, a manual-use state and an ordered Values list, whose first non-null
 * position selects the editor when the item is rendered.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public class TransferUnitItem
    {
        public string Key { get; set; }
        public ThreeCheckedState UseManual { get; set; }

        [XmlArrayItem(typeof(object))]
        public List<object> Values { get; }

        public TransferUnitItem()
        {
            this.Values = new List<object>();
        }
    }
}
