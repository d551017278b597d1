using ServiceToolUart.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 送信エンジンへの入力データを表す値オブジェクトです。
    /// </summary>
    /// <param name="sendDateTime">送信日時</param>
    /// <param name="units">送信ユニット</param>
    /// <param name="template">送信テンプレート</param>
    public class TransferEngineSource(DateTime sendDateTime, IEnumerable<TransferUnit> units, TransferTemplate template)
    {
        /// <summary>送信日時</summary>
        public DateTime SendDateTime { get; } = sendDateTime;

        /// <summary>送信ユニット</summary>
        public IEnumerable<TransferUnit> Units { get; } = units.ToArray();

        /// <summary>送信テンプレート</summary>
        public TransferTemplate Template { get; } = template;
    }
}
