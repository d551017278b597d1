/*
 * Input definition read from XML: item lists for outdoor, indoor and other units, plus a language
 * table and triggers. The get-only lists are created in the constructor, which lets XmlSerializer
 * add deserialized elements into them. GetSource chooses a list by unit type, and the trigger
 * helpers resolve which trigger governs an item.
 */
using System.Xml.Serialization;
using ServiceToolUart.Extensions;

namespace ServiceToolUart.Entity
{
    public class TransferInputSetting
    {
        [XmlArrayItem("Item", typeof(TransferInputItem))]
        public List<TransferInputItem> Outdoors { get; }

        [XmlArrayItem("Item", typeof(TransferInputItem))]
        public List<TransferInputItem> Indoors { get; }

        [XmlArrayItem("Item", typeof(TransferInputItem))]
        public List<TransferInputItem> Others { get; }

        [XmlArrayItem("Language", typeof(KeyValueEntity))]
        public KeyValueCollection Languages { get; }

        [XmlArrayItem("Trigger", typeof(InputTrigger))]
        public List<InputTrigger> Triggers { get; }

        public TransferInputSetting()
        {
            this.Outdoors = new List<TransferInputItem>();
            this.Indoors = new List<TransferInputItem>();
            this.Others = new List<TransferInputItem>();
            this.Languages = new KeyValueCollection();
            this.Triggers = new List<InputTrigger>();
        }

        public List<TransferInputItem> GetSource(TransferUnitType unitType)
        {
            switch (unitType)
            {
                case TransferUnitType.Outdoor:
                    return this.Outdoors;
                case TransferUnitType.Indoor:
                    return this.Indoors;
                default:
                    throw new ArgumentException($"対応しない機器の種別 {unitType} が指定されました。");
            }
        }

        /// <summary>
        /// Among triggers with this key, an exact value match wins, compared with object.Equals, so
        /// a boxed 1 matches 1 but not "1". Otherwise the first trigger with a null Value acts as
        /// the default, and with neither the result is null.
        /// </summary>
        public InputTrigger GetTrigger(string key, object value)
        {
            var triggers = Triggers.Where(t => t.Key == key);

            return triggers.FirstOrDefault(t => Equals(t.Value, value)) ?? triggers.FirstOrDefault(t => t.Value == null);
        }

        /// <summary>
        /// Returns the key of the first trigger, in list order, that has any action targeting the
        /// given item.
        /// </summary>
        public string GetTriggerKey(string oneOfTarget)
        {
            return this.Triggers
                .SelectMany(trigger => trigger.Actions, (trigger, action) => new { trigger, action })
                .Where(a => a.action.Target == oneOfTarget)
                .Select(a => a.trigger)
                .FirstOrDefault()
                .GetOrDefault(t => t.Key);
        }
    }
}
