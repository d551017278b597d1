/*
 * Holds the deserialized equipment list, in which each XML element name selects the concrete type,
 * and answers lookups by type and number, by name, by attribute flags, and by refrigerant plus
 * attribute, each by a linear scan in list order.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public sealed class EquipmentCollection
    {
        /// <summary>
        /// Each element name maps to one subclass: Preparation, Connectable or Equipment elements
        /// become the matching entity type inside a single list of AbstractEquipment.
        /// </summary>
        [XmlArrayItem("Preparation", typeof(PreparationEquipmentEntity))]
        [XmlArrayItem("Connectable", typeof(ConnectableEquipmentEntity))]
        [XmlArrayItem("Equipment", typeof(EquipmentEntity))]
        [XmlArray("EquipmentCollection")]
        public List<AbstractEquipment> Equipment { get; set; }

        /// <summary>
        /// Returns the first item matching both Type and No, or null when none matches; a later
        /// duplicate is never returned.
        /// </summary>
        public AbstractEquipment? GetEquipment(EquipmentType type, int no)
        {
            foreach (var item in this.Equipment)
            {
                if (item.Type == type && item.No == no)
                    return item;
            }
            return null;
        }

        /// <summary>
        /// 指定名称の対象を取得
        /// </summary>
        /// <param name="name">取得対象の名称</param>
        /// <returns>指定名称の対象</returns>
        public AbstractEquipment? GetEquipment(string name)
        {
            foreach (var item in this.Equipment)
            {
                // The static string.Equals compares ordinally and case-sensitively; a null name
                // matches only an item whose Name is null.
                if (string.Equals(item.Name, name))
                    return item;
            }
            return null;
        }

        public List<AbstractEquipment> GetEquipmentCollection(EquipmentType type)
        {
            var collection = new List<AbstractEquipment>();

            foreach (var item in this.Equipment)
            {
                if (item.Type == type)
                    collection.Add(item);
            }

            return collection;
        }

        public List<AbstractEquipment> GetEquipmentCollection(EquipmentAttribute attribute)
        {
            var collection = new List<AbstractEquipment>();

            foreach (var item in this.Equipment)
            {
                // Keeps items that have every bit of attribute set; e.g. attribute A|B skips an
                // item with only A. An attribute of zero matches every item.
                if ((item.Attribute & attribute) == attribute)
                    collection.Add(item);
            }

            return collection;
        }

        /// <summary>
        /// 指定冷媒で、指定した属性の対象一覧を取得
        /// </summary>
        /// <param name="refrigerant">冷媒</param>
        /// <param name="attribute">属性</param>
        /// <returns>指定冷媒で、指定した属性の対象一覧</returns>
        public IEnumerable<AbstractEquipment> GetEquipmentCollection(RefrigerantType refrigerant, EquipmentAttribute attribute)
        {
            // Lazy iterator: the scan runs only when the result is enumerated, so it sees the list
            // as it is at that moment.
            foreach (var item in this.Equipment)
            {
                if (item.Refrigerant == refrigerant && item.Attribute.HasFlag(attribute))
                    yield return item;
            }
        }
    }
}
