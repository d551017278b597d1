/*
 * Saves received serial frames for RecordController. Each save writes every pending frame of the
 * current cycle to the data file and to History and counts them, then empties the frame buffer.
 */
using ServiceToolUart.Entity;

namespace ServiceToolUart.Controller
{
	/// <summary>
	/// シリアルポートのバッファを記録するコントローラー
	/// </summary>
	public class SerialRecordController : RecordController
    {
        #region コンストラクタ
        internal SerialRecordController()
        {
        }
        #endregion

        #region プロテクトメソッド
        protected override void SaveFrame()
        {
            lock (this.BufferPool.Frame)
            {
                // 書込み中は受信バッファを操作しない
                int saveCount = this._saveRecordCount;

                // バッファに溜まっているフレームをすべて取得する
                foreach (FrameBuffer frame in this.BufferPool.GetOneCycleFrames())
                {
                    this.WriteStream.Write(frame);

                    // 履歴用バッファに登録
                    this.History.AddHistory(frame.CloneableClone());
                    this._saveRecordCount++;
                }

                // 記録バッファを削除します。
                if (saveCount < this._saveRecordCount)
                {
                    // Cleared only when at least one frame was written, and while the lock is
                    // still held.
                    this.BufferPool.Frame.Clear();
                }
            }
        }
        #endregion
    }
}
