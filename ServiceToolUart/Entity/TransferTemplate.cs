using System.Xml.Serialization;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// データ転送設定クラスです。
    /// </summary>
    public class TransferTemplate
    {
        /// <summary>
        /// アドレス
        /// <remarks>フレーム種別で9bit角ビットを指定した場合の番地定義位置で使用する</remarks>
        /// </summary>
        public string Address { get; set; }

        /// <summary>
        /// フレーム種別
        /// </summary>
        public TransferFrameType Frame { get; set; }

        /// <summary>
        /// 送信先
        /// </summary>
        public TransferTargetTypes Target { get; set; }

        /// <summary>
        /// 送信項目
        /// </summary>
        [XmlArrayItem("Item", typeof(TransferTemplateItem))]
        public List<TransferTemplateItem> Items { get; }

        /// <summary>
        /// Get-only list, created here so that deserialization adds into it.
        /// </summary>
        public TransferTemplate()
        {
            this.Items = new List<TransferTemplateItem>();
        }
    }
}
