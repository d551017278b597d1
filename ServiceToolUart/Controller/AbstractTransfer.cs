namespace ServiceToolUart.Controller
{
    /// <summary>
    /// 将軍キット転送処理の抽象クラスです。
    /// </summary>
    /// <remarks>直接インスタンスして使用しないでください。</remarks>
    public abstract class AbstractTransfer
    {
        /// <summary>
        /// 送信オプションを設定します
        /// </summary>
        /// <param name="buffer"></param>
        protected abstract void SetBuffer(byte[] buffer);
        
        /// <summary>
        /// 送信フレームを送信バッファに設定します。
        /// </summary>
        /// <param name="buffer">送信データ</param>
        public void TransferData(byte[] buffer)
        {
            // The buffer is passed straight to the derived class without being checked.
            this.SetBuffer(buffer);
        }
    }
}
