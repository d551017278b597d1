using System.ComponentModel;
using System.IO.Ports;

namespace ServiceToolUart.Entity
{
    /// <summary>
    /// Serial port settings. Defaults are COM1, 9600 baud, 8 data bits, one stop bit, 1000 ms
    /// timeouts.
    /// </summary>
    public class SerialSettingBase
    {
        /// <summary>
        /// PortName is built from this value, so 3 gives "COM3".
        /// </summary>
        public int PortNo { get; set; } = 1;

        /// <summary>
        /// ポート名
        /// </summary>
        public String PortName => $"COM{PortNo}";

        /// <summary>
        /// ボーレート
        /// </summary>
        public int BaudRate { get; set; } = 9600;

        /// <summary>
        /// データビット長
        /// </summary>
        public int DataBits { get; set; } = 8;

        /// <summary>
        /// DTRフラグの設定値
        /// </summary>
        public Boolean DtrEnable { get; set; }

        /// <summary>
        /// ハンドシェイクの設定値
        /// </summary>
        public Handshake HandShake { get; set; }

        /// <summary>
        /// パリティビットの有無
        /// </summary>
        public Parity Parity { get; set; }

        /// <summary>
        /// RTSフラグの設定値
        /// </summary>
        public Boolean RtsEnable { get; set; }

        /// <summary>
        /// ストップビット長
        /// </summary>
        public StopBits StopBits { get; set; } = StopBits.One;

        /// <summary>
        /// 受信バッファサイズ(バイト)
        /// </summary>
        public Int32 ReadBufferSize { get; set; } = 8192;

        /// <summary>
        /// 送信バッファサイズ(バイト)
        /// </summary>
        public Int32 WriteBufferSize { get; set; } = 8192;

        /// <summary>
        /// 受信タイムアウト(ミリ秒)
        /// </summary>
        public Int32 ReadTimeout { get; set; } = 1000;

        /// <summary>
        /// 送信タイムアウト(ミリ秒)
        /// </summary>
        public Int32 WriteTimeout { get; set; } = 1000;

        /// <summary>
        /// 受信キューサイズ コレクションに保持するデータ数(単位：個数、未使用時は0)
        /// </summary>
        [DefaultValue(0)]
        public Int32 ReadQueueLimit { get; set; }

        /// <summary>
        /// 送信キューサイズ コレクションに保持するデータ数(単位：個数、未使用時は0)
        /// </summary>
        [DefaultValue(0)]
        public Int32 WriteQueueLimit { get; set; }
    }
}
