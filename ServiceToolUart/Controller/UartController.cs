/*
 * Serial port controller built on QueuingController. Start and Stop add nothing to the base
 * behaviour, and IsConnectable probes the port.
 */
using ServiceToolUart.Entity;
using System;
using System.IO.Ports;

namespace ServiceToolUart.Controller
{
	public class UartController : QueuingController
    {
        #region コンストラクター

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public UartController() : this(new SerialSetting()) { }

        /// <summary>
        /// 設定値を指定するコンストラクタ
        /// </summary>
        public UartController(SerialSetting setting) : base(setting) { }
        #endregion

        #region パブリックメソッド
        public override void Start()
        {
            // 実際の処理
            base.Start();

        }

        public override void Stop()
        {
            // 実際の処理
            base.Stop();
        }

        /// <summary>
        /// 指定シリアルポートが接続可能かどうか
        /// </summary>
        /// <returns>接続可能ならTrue/それ以外はFalse</returns>
        public bool IsConnectable
        {
            get
            {
                try
                {
                    // Reading the property performs a real open and close of the port; any
                    // exception from either step makes it return false.
                    this.Open();
                    this.Close();
                    return true;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }
        #endregion
    }
}
