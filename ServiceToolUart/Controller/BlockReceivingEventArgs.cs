/*
 * Notification data for block-wise receiving: the current block number and the total block count,
 * both fixed by the constructor and exposed read-only.
 */
namespace ServiceToolUart.Controller
{
    /// <summary>
    /// データ受信処理のブロックが +1 インクリメントする通知イベントを処理するためのクラスです。
    /// </summary>
    public class BlockReceivingEventArgs : EventArgs
    {
        /// <summary>
        /// ブロック番号
        /// </summary>
        public int CurrentBlock { get; }

        /// <summary>
        /// ブロック合計数
        /// </summary>
        public int LastBlock { get; }

        public BlockReceivingEventArgs(int currentBlock, int lastBlock)
        {
            this.CurrentBlock = currentBlock;
            this.LastBlock = lastBlock;
        }
    }
}
