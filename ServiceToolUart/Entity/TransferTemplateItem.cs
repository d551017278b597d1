/*
 * One template entry from XML: a unit-number range, kind, name and type strings, and ordered Keys
 * and Parameters lists created in the constructor so deserialization fills them.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public class TransferTemplateItem
    {
        public int FirstUnitNo { get; set; }
        public int LastUnitNo { get; set; }

        public string Kind { get; set; }
        public string Name { get; set; }

        public string Type { get; set; }

        [XmlArrayItem("Key", typeof(string))]
        public List<string> Keys { get; }

        [XmlArrayItem("Parameter", typeof(string))]
        public List<string> Parameters { get; }

        public TransferTemplateItem()
        {
            this.Keys = new List<string>();
            this.Parameters = new List<string>();
        }
    }
}
