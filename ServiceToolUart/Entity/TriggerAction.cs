/*
 * A trigger action: a target item key, an action type and string parameters; the parameter list is
 * created in the constructor so deserialization fills it.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public sealed class TriggerAction
    {
        public String? Target { get; set; }
        public TriggerActionType Type { get; set; }

        [XmlArrayItem(typeof(String))]
        public List<string> Parameters { get; }

        public TriggerAction()
        {
            this.Parameters = new List<string>();
        }
    }
}
