/*
 * Associates a key and a value with a list of actions, serialized as Action elements.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity;

public class InputTrigger
{
    public string Key { get; set; }

    public object Value { get; set; }

    [XmlArray]
    [XmlArrayItem("Action", typeof(TriggerAction))]
    public List<TriggerAction> Actions { get; }

    public InputTrigger()
    {
        // Actions has no setter, so the list created here is the only one an instance ever holds.
        this.Actions = new List<TriggerAction>();
    }
}
