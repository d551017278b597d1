/*
 * One unit and its item list; Type is marked XmlIgnore, so it is not written, and after
 * deserialization it keeps its default until the caller sets it.
 */
using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    public class TransferUnit
    {
        public int No { get; set; }//機器番号0～
        /// <summary>
        /// 機器種別
        /// </summary>
        [XmlIgnore] //シリアライズで無視させるプロパティ。
        public TransferUnitType Type { get; set; }

        [XmlArrayItem("Item", typeof(TransferUnitItem))]
        public List<TransferUnitItem> Items { get; }

        /// <summary>
        /// True only for the indoor unit numbered 0; outdoor unit 0 does not qualify.
        /// </summary>
        public bool IsAll => No == 0 && Type == TransferUnitType.Indoor;

        public TransferUnit()
        {
            this.Items = new List<TransferUnitItem>();
        }

        public TransferUnit(IEnumerable<TransferUnitItem> items) : this()
        {
            this.Items.AddRange(items);
        }
    }
}
