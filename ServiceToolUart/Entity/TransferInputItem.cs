/*
 * One input item from XML: a key, a display name and an ordered editor list, whose order decides
 * which editor matches each position in a unit item's Values.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public class TransferInputItem
    {
        public string Key { get; set; }
        public string Name { get; set; }

        [XmlArrayItem("Editor", typeof(TransferEditor))]
        public List<TransferEditor> Editors { get; }

        public TransferInputItem()
        {
            this.Editors = new List<TransferEditor>();
        }
    }
}
